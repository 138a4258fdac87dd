/*
 * Checks the first launch and the text lookup. Launching shows the gauge with the choice row
 * highlighted, and it writes the default recipients to the Forms property store in the device
 * storage. A key resolves to its localized text, and an unknown key comes back unchanged.
 */
using System.IO;
using Android;
using ToothScout.Droid;
using ToothScout.Localized;
using Xamarin.Forms;
using Xunit;

namespace ToothScout.Tests
{
    public class StartTests
    {
        [Fact]
        public void LauncherShowsTheGaugeWithChoiceHighlightedAndStoresTheDefaultRecipients()
        {
            Assert.IsType<MainActivity>(Device.LaunchNew());

            Assert.IsType<TeethPage>(Device.Shown);
            Assert.Equal(FormsHelper.ColorActive, Device.Find<Label>(Device.Main, "labelChoice").TextColor);
            Assert.Equal(Color.Default, Device.Find<Label>(Device.Main, "labelConfig").TextColor);
            // The property store file lies under "files" in the temporary storage created by
            // LaunchNew.
            var stored = File.ReadAllText(Path.Combine(StandInDevice.Storage, "files", "PropertyStore.forms"));
            Assert.Contains("orders@example.com", stored);
            Assert.Contains("555-0100", stored);
        }

        [Fact]
        public void KeyResolvesToItsTextAndUnknownKeyToItself()
        {
            Device.LaunchNew();

            Assert.Equal("OK", LocalizedExtension.ProvideValue("Ok"));
            // An unknown key falls back to the key itself, not to an empty string or null.
            Assert.Equal("NoSuchText", LocalizedExtension.ProvideValue("NoSuchText"));
            Assert.Equal("Choose a tooth", Device.Find<Label>(Device.Main, "labelChoice").Text);
        }
    }
}
