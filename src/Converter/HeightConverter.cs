using System;
using Xamarin.Forms;
using System.Globalization;

namespace ToothScout.Converter
{
    public class HeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // The value is parsed with the current thread culture, the markup's parameter with the
            // invariant one; a value of 200 with parameter 0.5 gives 100.
            return (double.Parse(value.ToString()) *double.Parse(parameter.ToString(), CultureInfo.InvariantCulture));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
