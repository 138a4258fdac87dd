using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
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
            // The app's thread runs what an answered alert or app result goes on with at once.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(AlertAnswerer, Page.AlertSignalName);
            StandInDevice.Storage = Directory.CreateTempSubdirectory().FullName;
            StandInDevice.Apps = StandInDevice.AllApps();
            return Launcher.Launch();
        }

        public static ToothScoutPage Main => (ToothScoutPage)Application.Current.MainPage;

        public static Page Shown => ((NavigationPage)Main.Detail).CurrentPage;

        public static T Find<T>(Element page, string name) => (T)page.FindByName(name);

        public static void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);

        public static void Forward() => ((IMenuItemController)Shown.ToolbarItems[0]).Activate();

        static readonly object AlertAnswerer = new object();

        /// <summary>Answers the alerts from now on with the given button and lists their titles.</summary>
        public static List<string> AnswerAlerts(bool accept)
        {
            var titles = new List<string>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(AlertAnswerer, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertAnswerer, Page.AlertSignalName, (page, alert) =>
            {
                titles.Add(alert.Title);
                alert.SetResult(accept);
            });
            return titles;
        }

        /// <summary>Picks a tooth on the gauge and goes through the three steps to the patient's page.</summary>
        public static void ToPatient(string number)
        {
            TapTooth(number);
            for (int step = 0; step < 4; step++)
                Forward();
        }

        public static void Click(Element page, string name) => ((IButtonController)Find<Button>(page, name)).SendClicked();

        /// <summary>Taps the select mark (or the lens) of a tooth on the gauge page.</summary>
        public static void TapTooth(string number, string mark = "imageSelect")
            => Tap(Find<Image>(Shown.Descendants().OfType<Controls.ControlTooth>().Single(t => t.Number == number), mark));
    }
}
