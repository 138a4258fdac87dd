/*
 * Platform service returning the device's current language as a .NET culture.
 */
using System.Globalization;

namespace ToothScout
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
