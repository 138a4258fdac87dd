using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.ReadFile))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Reads an asset of the app as text.
    /// </summary>
    public class ReadFile : IReadFile
    {
        public string Read(string file)
        {
            using (var reader = new StreamReader(MainActivity.am.Open(file)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
