/*
 * A binding converter that turns a file path into a resized image source, with the scaling figure
 * taken from the target Image's StyleId.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace ToothScout.Converter
{
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            Image image = (Image)parameter;

            // The parameter must be an Image whose StyleId holds the figure as text, parsed with
            // the invariant culture.
            float percent = float.Parse(image.StyleId, CultureInfo.InvariantCulture);
       
            string filePathOrig = value.ToString();

            return (FormsHelper.GetImageSourceResized(filePathOrig, percent));

        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
