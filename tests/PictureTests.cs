using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Graphics;
using ToothScout.Controls;
using ToothScout.Converter;
using ToothScout.Droid;
using Xamarin.Forms;
using Xunit;

namespace ToothScout.Tests
{
    /// <summary>On the device of the tests, the screen is 1920 x 1200 pixels at density 1.5.</summary>
    public class PictureTests
    {
        /// <summary>
        /// Blocks on the stream task and copies the whole stream into memory.
        /// </summary>
        internal static byte[] Bytes(ImageSource source)
        {
            var stream = new MemoryStream();
            ((StreamImageSource)source).Stream(CancellationToken.None).Result.CopyTo(stream);
            return stream.ToArray();
        }

        static (int, int) Size(byte[] picture)
        {
            var bitmap = BitmapFactory.DecodeByteArray(picture, 0, picture.Length);
            return (bitmap.Width, bitmap.Height);
        }

        [Fact]
        public void ResizedImageLoadsAnAssetAtItsHeightTimesTheDensityKeepingPngAndAspect()
        {
            Device.LaunchNew();

            var image = new ControlResizedImage { Image = "wide.png", ImageHeight = 40 };
            var picture = Bytes(image.Source);
            Assert.Equal("\u0089PNG", new string(picture.Take(4).Select(b => (char)b).ToArray()));
            // A height of 40 at density 1.5 gives 60 pixels, and the asset's 2:1 shape makes the
            // width 120. WidthRequest is 80, which is the 40 height scaled by the same ratio.
            Assert.Equal((120, 60), Size(picture));
            Assert.Equal(80, image.WidthRequest);

            // The markup's height keeps its decimal point on a tablet that writes a comma.
            OnAGermanTablet(() => image.SetValue(ControlResizedImage.ImageHeightProperty, "20.0"));
            // "20.0" has to be read as 20 under de-DE, giving 30 pixels high and 60 wide.
            Assert.Equal((60, 30), Size(Bytes(image.Source)));
        }

        /// <summary>
        /// Restores the previous culture in finally so that a failing job cannot leave de-DE in
        /// place.
        /// </summary>
        static void OnAGermanTablet(Action job)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { job(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void IconIsAJpegAtATenthOfTheScreensHeight()
        {
            Device.LaunchNew();

            var button = new ControlImageButton { Icon = "photo.jpg" };
            var picture = Bytes(Device.Find<Image>(button, "imageIcon").Source);
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Take(2));
            // A tenth of the 1200-pixel height is 120, and times 1.5 that makes 180. The 4:3
            // aspect then gives a width of 240.
            Assert.Equal((240, 180), Size(picture));
        }

        [Fact]
        public void LoadAndResizeBitmapDecodesAtTheSampleSizeOnlyWhenThePictureIsLarger()
        {
            var photo = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "photo.jpg");

            // This static loader is called without a launch and takes the file path directly.
            var sampled = MainActivity.LoadAndResizeBitmap(photo, 100, 75);
            Assert.Equal((100, 75), (sampled.Width, sampled.Height));
            var whole = MainActivity.LoadAndResizeBitmap(photo, 400, 300);
            Assert.Equal((400, 300), (whole.Width, whole.Height));
        }

        [Fact]
        public void ConvertersScaleTheHeightAndTheAssetPicture()
        {
            Device.LaunchNew();

            object height = null, source = null;
            OnAGermanTablet(() =>
            {
                // 200 × 0.5 = 100, and the parameter's decimal point holds even under de-DE.
                height = new HeightConverter().Convert(200, typeof(double), "0.5", CultureInfo.CurrentCulture);
                // The target height comes from the Image's StyleId "20.0", so the result is 30
                // pixels high and 60 wide, as in the control test.
                source = new Converter.ImageSourceConverter().Convert("wide.png", typeof(ImageSource), new Image { StyleId = "20.0" }, CultureInfo.CurrentCulture);
            });
            Assert.Equal(100.0, height);
            Assert.Equal((60, 30), Size(Bytes((ImageSource)source)));
        }
    }
}
