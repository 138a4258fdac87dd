/*
 * xUnit facts that drive the app as a user would, through Device's helpers for launching, finding
 * views, tapping and moving forward. They check the page on screen and the values left in
 * App.SelectedTooth. Each fact starts with Device.LaunchNew. The first fact walks the whole order:
 * the gauge on the teeth page, a tooth's detail page, the three suitability steps, then the
 * patient page.
 */
using Xamarin.Forms;
using Xunit;

namespace ToothScout.Tests
{
    public class ChoiceTests
    {
        [Fact]
        public void ToothFromTheGaugeThroughDetailAndTheThreeStepsEndsInTheSelection()
        {
            Device.LaunchNew();
            var teeth = Device.Shown;
            // Right after launch, before any scroll, the gauge's title reads "33,0".
            Assert.Equal("33,0", teeth.Title);
            var rl1 = Device.Find<View>(teeth, "rl1");
            var scroll = (IScrollViewController)Device.Find<ScrollView>(teeth, "scrollPusher");
            var pusher2 = Device.Find<Image>(teeth, "imagePusher2");
            var pusher4 = Device.Find<Image>(teeth, "imagePusher4");
            // Scrolling to pusher2.X less half of rl1's width puts pusher2's left edge half a rl1
            // width in from the left, and the title reads the low end, 25,0. Doing the same with
            // pusher4's right edge gives the high end, 52,1.
            scroll.SetScrolledPosition(pusher2.X - rl1.Width / 2, 0);
            Assert.Equal("25,0", teeth.Title);
            scroll.SetScrolledPosition(pusher4.X + pusher4.Width - rl1.Width / 2, 0);
            Assert.Equal("52,1", teeth.Title);
            // 27.1 is 52.1 − 25.0, so this offset lies 3.5/27.1 of the way from the 25,0 end to
            // the 52,1 end. That reads 25,0 + 3,5 = 28,5, the AlinasalWidth asserted after the
            // tap.
            scroll.SetScrolledPosition(pusher2.X - rl1.Width / 2 + 3.5 * (pusher4.X + pusher4.Width - pusher2.X) / 27.1, 0);

            Device.TapTooth("660");
            Assert.IsType<DetailPage>(Device.Shown);
            Assert.Equal("28,5", App.SelectedTooth.AlinasalWidth);
            var shades = Device.Find<Picker>(Device.Shown, "pickerColor");
            // The shade picker offers 30 entries and starts at A1. B2 is chosen by its index in
            // Items and becomes the tooth's Color.
            Assert.Equal(30, shades.Items.Count);
            Assert.Equal("A1", App.SelectedTooth.Color);
            shades.SelectedIndex = shades.Items.IndexOf("B2");

            Device.Forward();
            Assert.IsType<Suitable1Page>(Device.Shown);
            Device.Tap(Device.Find<Image>(Device.Shown, "imageCheckLower"));
            Device.Forward();
            Assert.IsType<Suitable2Page>(Device.Shown);
            Device.Tap(Device.Find<Image>(Device.Shown, "imageCheckUpper"));
            Device.Tap(Device.Find<Image>(Device.Shown, "imageCheckLower"));
            Device.Tap(Device.Find<Image>(Device.Shown, "imageCheckLower"));
            Device.Forward();
            Assert.IsType<Suitable3Page>(Device.Shown);
            Device.Tap(Device.Find<Image>(Device.Shown, "imageCheckLower"));
            Device.Forward();
            Assert.IsType<PatientPage>(Device.Shown);

            var tooth = App.SelectedTooth;
            // xUnit compares the arrays element by element, so "" for CondyloformLower and null
            // for BonarticUpper must each match exactly.
            Assert.Equal(new[] { "660", "B2", "660", "992", "34", "", null, "02" },
                new[] { tooth.Number, tooth.Color, tooth.UpperJaw, tooth.LowerJaw, tooth.CondyloformUpper, tooth.CondyloformLower, tooth.BonarticUpper, tooth.BonarticLower });
        }

        [Fact]
        public void LensOpensTheToothZoomedAndATapGoesBack()
        {
            Device.LaunchNew();

            Device.TapTooth("770", "imageLens");
            var zoom = Device.Shown;
            Assert.IsType<ZoomPage>(zoom);
            Assert.Equal("t770.jpg", ((FileImageSource)Device.Find<Image>(zoom, "imageTooth").Source).File);
            Assert.Equal("770", Device.Find<Label>(zoom, "labelTooth").Text);

            Device.Tap(Device.Find<View>(zoom, "rl1"));
            Assert.IsType<TeethPage>(Device.Shown);
        }

        [Fact]
        public void FirstStepStaysWithAnAlertWhileNoJawIsTicked()
        {
            Device.LaunchNew();
            // Alerts are answered with true, and what they show is collected in alerts for the
            // check below.
            var alerts = Device.AnswerAlerts(true);
            Device.TapTooth("550");
            Device.Forward();
            var step = Device.Shown;
            // The first step starts with the upper jaw ticked (checked.jpg), so one tap leaves no
            // jaw ticked.
            Assert.Equal("checked.jpg", ((FileImageSource)Device.Find<Image>(step, "imageCheckUpper").Source).File);

            Device.Tap(Device.Find<Image>(step, "imageCheckUpper"));
            Device.Forward();
            // The same page instance is still shown: Forward was refused and one alert was raised
            // instead.
            Assert.Same(step, Device.Shown);
            Assert.Equal(new[] { "Suitable tooth shapes" }, alerts);

            Device.Tap(Device.Find<Image>(step, "imageCheckLower"));
            Device.Forward();
            Assert.IsType<Suitable2Page>(Device.Shown);
        }

        [Fact]
        public void DescriptionShowsTheSectionOfTheSelectedToothAndNoOther()
        {
            Device.LaunchNew();

            Device.TapTooth("884");
            var source = (HtmlWebViewSource)Device.Find<WebView>(Device.Shown, "webviewTooth").Source;
            // Relative links in the HTML resolve against the asset folder that BaseUrl returns.
            Assert.Equal("file:///android_asset/", source.BaseUrl);
            Assert.Contains("<h1>884</h1>\n<p>994, 38, 06</p>", source.Html);
            // No ### marker is left and only one <h1> heading appears, so only the 884 section of
            // the text was kept.
            Assert.DoesNotContain("###", source.Html);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(source.Html, "<h1>"));
        }
    }
}
