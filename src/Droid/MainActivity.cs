/*
 * The Android activity that hosts the Forms app and returns results from other activities. Before
 * the app loads it keeps the asset manager and display metrics in static fields. Request codes tie
 * each returning activity to its handling. Phone and email returns raise events, and image pick
 * and camera returns complete a task source with a stream or null.
 */
using System;
using System.Threading.Tasks;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.OS;
using Android.Graphics;
using Android.Util;
using Android.Content.Res;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;


namespace ToothScout.Droid
{
    [Activity(Label = "ToothScout", ScreenOrientation = ScreenOrientation.SensorLandscape, MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, Theme = "@style/MyTheme")]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Whoever starts a pick or camera activity must set a fresh source first, because
        /// SetResult on an already completed source throws.
        /// </summary>
        public TaskCompletionSource<Stream> PickImageTaskCompletionSource { set; get; }

        /// <summary>
        /// These request codes identify which activity is returning and pick the branch in
        /// OnActivityResult.
        /// </summary>
        public static readonly int PickImageId = 1000;
        public static readonly int TakeImageId = 2000;
        public static readonly int EmailId = 3000;
        public static readonly int PhoneId = 4000;
        public static Java.IO.File dir;
        /// <summary>
        /// The camera branch reads this file, so it must point to the capture target before the
        /// camera result arrives.
        /// </summary>
        public static Java.IO.File file;
        public static Bitmap bitmap;
        public static AssetManager am;

        public static DisplayMetrics metrics;
        public event EventHandler<MailEventArgs> MailSent;

        public event EventHandler PhoneCalled;

        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            // The assets and metrics are stored before the Forms app loads, so static callers can
            // use them.
            am = Assets;
            metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new ToothScout.App());




        }
        public static Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            // First we get the the dimensions of the file on disk
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            // With InJustDecodeBounds set, DecodeFile only fills OutWidth and OutHeight and
            // allocates no pixels.
            BitmapFactory.DecodeFile(fileName, options);

            // Next we calculate the ratio that we need to resize the image by
            // in order to fit the requested dimensions.
            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
            {
                // Integer division sets the sample size. For example, a 4000×3000 file requested
                // at 1000×750 is wider than tall, so the size is 3000/750 = 4.
                inSampleSize = outWidth > outHeight
                                   ? outHeight / height
                                   : outWidth / width;
            }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            // The flag is cleared so the second decode actually loads the subsampled pixels.
            options.InJustDecodeBounds = false;
            Bitmap resizedBitmap = BitmapFactory.DecodeFile(fileName, options);
            return resizedBitmap;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode,
                                                 Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            // Notify when returning from a phone call
            if (requestCode == PhoneId)
            {
                // Check if event handler is defined
                if (PhoneCalled != null)
                    PhoneCalled(this, EventArgs.Empty);
            }

            if (requestCode == EmailId)
            {
                MailEventArgs e = new MailEventArgs();

                // Check if event handler is defined
                if (MailSent != null)
                {
                    // StatusSentMail is set to true whenever the email activity returns and a
                    // handler exists, without checking the result code.
                    e.StatusSentMail = true;

                    MailSent(this, e);
                }
            }

            if (requestCode == PickImageId)
            {
                // Only an Ok result with an intent yields a stream from the returned content URI.
                // Otherwise the awaiting caller resumes with null.
                if ((resultCode == Result.Ok) && (intent != null))
                {
                    var uri = intent.Data;
                    Stream stream = ContentResolver.OpenInputStream(uri);
                    PickImageTaskCompletionSource.SetResult(stream);
                }
                else
                {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }

            if (requestCode == TakeImageId)
            {
                if (resultCode == Result.Ok)
                {
                    // When the camera returns Ok but the file is missing, the task source is
                    // completed with null, as for a cancelled capture.
                    if (file.Exists())
                    {
                        // The file is turned into a file URI so ContentResolver can open it like
                        // picked content.
                        Stream stream = ContentResolver.OpenInputStream(Android.Net.Uri.FromFile(file));
                        PickImageTaskCompletionSource.SetResult(stream);
                    }
                    else
                    {
                        PickImageTaskCompletionSource.SetResult(null);
                    }
                }
                else
                {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }
        }
    }
}
