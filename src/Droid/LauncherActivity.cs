using Android.App;
using Android.OS;

namespace ToothScout.Droid
{
    /// <summary>
    /// The app's start: Android launches this activity, which starts MainActivity.
    /// </summary>
    [Activity(Label = "ToothScout", MainLauncher = true, NoHistory = true, Theme = "@style/MyTheme")]
    public class LauncherActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
