using System.Globalization;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.Localize))]
namespace ToothScout.Droid
{
    /// <summary>
    /// The device's language, as .NET names it (Android's de_DE is de-DE).
    /// </summary>
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return new CultureInfo(Java.Util.Locale.Default.ToString().Replace("_", "-"));
        }
    }
}
