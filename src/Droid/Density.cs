using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.Density))]
namespace ToothScout.Droid
{
    /// <summary>
    /// The screen's density and its size in pixels, from MainActivity.metrics.
    /// </summary>
    public class Density : IDensity
    {
        public float GetDensity()
        {
            return MainActivity.metrics.Density;
        }

        public int[] GetScreenSize()
        {
            return new[] { MainActivity.metrics.WidthPixels, MainActivity.metrics.HeightPixels };
        }
    }
}
