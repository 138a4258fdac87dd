using System.Collections.Generic;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Provider;
using Xamarin.Forms;
using Xunit;

// Forms keeps static state: the tests run one at a time, each from a fresh launch.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToothScout.Tests
{
    /// <summary>Launches the app on a new device, or again on the same one, and reads its screen.</summary>
    static class Device
    {
        public static Activity LaunchNew()
        {
            StandInDevice.Storage = Directory.CreateTempSubdirectory().FullName;
            StandInDevice.Apps = new HashSet<string> { Intent.ActionSend, Intent.ActionDial, Intent.ActionGetContent, MediaStore.ActionImageCapture };
            return Launcher.Launch();
        }

        public static ToothScoutPage Main => (ToothScoutPage)Application.Current.MainPage;

        public static Page Shown => ((NavigationPage)Main.Detail).CurrentPage;

        public static T Find<T>(Element page, string name) => (T)page.FindByName(name);
    }
}
