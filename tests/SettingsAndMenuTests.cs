/*
 * Covers the settings page and the side menu. Settings are typed, saved through a Yes on the
 * "Settings" alert and read back after a second launch on the same storage. Menu rows are tapped
 * on the master page, which closes the menu, marks one label with the active colour and brings
 * back the same page instance each time. It also checks that the main activity's window is
 * fullscreen.
 */
using System.Linq;
using Android.Views;
using Xamarin.Forms;
using Xunit;

namespace ToothScout.Tests
{
    public class SettingsAndMenuTests
    {
        /// <summary>
        /// The order here matches the expected array of shown values below.
        /// </summary>
        static readonly string[] Fields = { "entryName", "entryContactPerson", "entryStreet", "entryZip", "entryCity",
            "entryPhone", "entryCustomerId", "entryMailRecipient", "entryPhoneRecipient" };

        static string[] Shown(Page config) => Fields.Select(field => Device.Find<Entry>(config, field).Text).ToArray();

        [Fact]
        public void SavedSettingsAreShownAgainAfterARestart()
        {
            Device.LaunchNew();
            Device.Tap(Device.Find<View>(Device.Main, "rlConfig"));
            var config = Device.Shown;
            // On a fresh storage only the mail and phone recipients are filled, with their default
            // values.
            Assert.Equal(new string[] { null, null, null, null, null, null, null, "orders@example.com", "555-0100" }, Shown(config));
            var typed = Fields.Select(field => "typed " + field).ToArray();
            for (int i = 0; i < Fields.Length; i++)
                Device.Find<Entry>(config, Fields[i]).Text = typed[i];

            var alerts = Device.AnswerAlerts(true);
            ((IButtonController)config.Descendants().OfType<Button>().Single()).SendClicked();
            Assert.Equal(new[] { "Settings" }, alerts);
            Assert.IsType<TeethPage>(Device.Shown);

            // Launcher.Launch without LaunchNew keeps the same storage, so the saved properties
            // should load again.
            Launcher.Launch();
            Device.Tap(Device.Find<View>(Device.Main, "rlConfig"));
            Assert.Equal(typed, Shown(Device.Shown));
        }

        [Fact]
        public void MenuRowsSwitchTheDetailColourTheirLabelAndKeepEachPage()
        {
            Device.LaunchNew();
            var main = Device.Main;
            var teeth = Device.Shown;
            ((IScrollViewController)Device.Find<ScrollView>(teeth, "scrollPusher")).SetScrolledPosition(600, 0);
            var title = teeth.Title;

            // Single makes sure exactly one label has the active colour at a time.
            string Active() => new[] { "labelChoice", "labelConfig", "labelInfo" }
                .Single(label => Device.Find<Label>(main, label).TextColor == FormsHelper.ColorActive);
            // Opening the menu first lets the next assertion see that a row tap closes it.
            main.IsPresented = true;
            Device.Tap(Device.Find<View>(main, "rlConfig"));
            Assert.Equal(("labelConfig", false), (Active(), main.IsPresented));
            var config = Device.Shown;
            Assert.IsType<ConfigPage>(config);

            Device.Tap(Device.Find<View>(main, "rlInfo"));
            Assert.Equal("labelInfo", Active());
            Assert.StartsWith("ToothScout finds the denture teeth", Device.Shown.Descendants().OfType<Label>().Single().Text);

            Device.Tap(Device.Find<View>(main, "rlChoice"));
            Assert.Equal("labelChoice", Active());
            Assert.Same(teeth, Device.Shown);
            Assert.Equal(title, teeth.Title);
            Device.Tap(Device.Find<View>(main, "rlConfig"));
            // The config page built on the first tap is brought back, not replaced.
            Assert.Same(config, Device.Shown);
        }

        [Fact]
        public void StatusBarIsHiddenOnTheMainActivitysWindow()
        {
            var activity = Device.LaunchNew();

            Assert.True(activity.Window.Attributes.Flags.HasFlag(WindowManagerFlags.Fullscreen));
        }
    }
}
