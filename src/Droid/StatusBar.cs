using Android.App;
using Android.Views;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.StatusBar))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Full screen: the main activity's window hides the status bar.
    /// </summary>
    public class StatusBar : IStatusBar
    {
        public void HideStatusBar()
        {
            ((Activity)Forms.Context).Window.AddFlags(WindowManagerFlags.Fullscreen);
        }
    }
}
