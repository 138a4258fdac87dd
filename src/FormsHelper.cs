/*
 * Holds shared static data and helpers for the pages. Suitable maps three-digit string keys to
 * arrays of three string codes. Colors supplies the picker entries, and ColorActive is a fixed
 * accent color. The helpers copy a stream into bytes, load and resize an image through
 * IFileHandler and ImageResizer, and cut one tooth's block out of an HTML file into a template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ToothScout
{
    public static class FormsHelper
    {
        /// <summary>
        /// Keys are strings, so lookups must use "550", not 550; every value has exactly three
        /// entries, and the indexer throws KeyNotFoundException for an absent key.
        /// </summary>
        public static Dictionary<string, string[]> Suitable = new Dictionary<string, string[]> { { "550", new string[] {"996", "34", "02" } },
                                                  { "552", new string[] {"990", "34", "02" } },
                                                  { "554", new string[] {"996", "34", "02" } },
                                                  { "556", new string[] {"996", "36", "04" } },
                                                  { "660", new string[] {"992", "34", "02" } },
                                                  { "662", new string[] {"994", "34", "02" } },
                                                  { "664", new string[] {"994", "34", "02" } },
                                                  { "666", new string[] {"996", "36", "04" } },
                                                  { "770", new string[] {"992", "34", "02" } },
                                                  { "772", new string[] {"994", "36", "04" } },
                                                  { "774", new string[] {"996", "36", "04" } },
                                                  { "776", new string[] {"996", "36", "04" } },
                                                  { "880", new string[] {"992", "36", "04" } },
                                                  { "882", new string[] {"996", "36", "04" } },
                                                  { "884", new string[] {"994", "38", "06" } },
                                                 };
        /// <summary>
        /// Order matters, because DetailPage treats index 0 ("A1") as the default; entries may
        /// contain a comma, as "A3,5" does.
        /// </summary>
        public static string[] Colors = { "A1","A2","A3","A3,5","A4","B1","B2","B3","B4","C1","C2","C3","C4","D2","D3","D4",
                                  "BL2","BL4","J0","J1","J2","J3","M1","M2","M3","M4","M5","S1","S2","S3"};
        public static Color ColorActive = Color.FromHex("007AFF");

        public static byte[] StreamToByteArray(Stream input)
        {
            // Reads in 16 KB chunks until Read returns 0 and returns everything from the current
            // position to the end; the input stream is left open.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public static ImageSource GetImageSourceResized(string file, float height)
        {
            byte[] resizedImage;
            // Only a lowercase "png" ending selects PNG, so "a.png" is PNG while "a.PNG" or
            // "a.jpg" become JPEG; a name under three characters makes Substring throw.
            if(file.Substring(file.Length-3,3) == "png"){
                resizedImage = ImageResizer.ResizeImage(DependencyService.Get<IFileHandler>().ReadFile(file), 0, height, "png");
            }
            else{
                // A width of 0 tells ResizeImage to scale to the given height and derive the
                // width.
                resizedImage = ImageResizer.ResizeImage(DependencyService.Get<IFileHandler>().ReadFile(file), 0, height);
            }

            // The factory creates a fresh MemoryStream on each call, so the source can be read
            // more than once.
            return ImageSource.FromStream(() => new MemoryStream(resizedImage));
        }

        public static string GetHtmlTooth(string html_template, string html_teeth, string search)
        {
            // For search "21" this matches from <!-- ###21### --> to <!-- ###/21### -->.
            // Singleline lets the dot cross newlines, and the greedy group runs to the last
            // closing marker.
            string pattern = @"<!-- ###" + search + @"### -->(.*)<!-- ###/" + search + @"### -->";
            Regex r = new Regex(pattern, RegexOptions.Singleline);
            Match m = r.Match(html_teeth);

            // Without a match the template is returned unchanged, with its ###HTML### placeholder
            // still in place.
            if (m.Success && (m.Groups.Count == 2))
            {
                html_template = html_template.Replace("###HTML###", m.Groups[1].ToString());
            }

            return html_template;
        }
    }
}
