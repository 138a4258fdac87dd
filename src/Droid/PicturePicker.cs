/*
 * Gets a picture stream from the gallery or the camera app. It starts the matching intent for a
 * result and returns the task of a fresh completion source left on MainActivity for that result.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Provider;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.PicturePicker))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Takes the patient's picture from the device's gallery or camera app; MainActivity.OnActivityResult
    /// completes the task when that app returns.
    /// </summary>
    public class PicturePicker : IPicturePicker
    {
        public bool IsSourceTypeAvailable(bool camera)
        {
            return CreateIntent(camera).ResolveActivity(((Activity)Forms.Context).PackageManager) != null;
        }

        public Task<Stream> GetImageStreamAsync(bool camera)
        {
            var activity = (MainActivity)Forms.Context;
            // Each call replaces the activity's completion source, so only the latest request's
            // task is held there.
            activity.PickImageTaskCompletionSource = new TaskCompletionSource<Stream>();
            var intent = CreateIntent(camera);
            if (camera)
            {
                // The camera writes the photo to this file.
                MainActivity.dir = activity.GetExternalFilesDir(null);
                // These are kept in MainActivity's static fields so the file can still be found
                // after this call returns. Each photo overwrites patient.jpg.
                MainActivity.file = new Java.IO.File(MainActivity.dir, "patient.jpg");
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(MainActivity.file));
            }
            // The two request codes tell the result handler whether a camera file or a gallery
            // choice comes back.
            activity.StartActivityForResult(intent, camera ? MainActivity.TakeImageId : MainActivity.PickImageId);
            return activity.PickImageTaskCompletionSource.Task;
        }

        static Intent CreateIntent(bool camera)
        {
            return camera ? new Intent(MediaStore.ActionImageCapture) : new Intent(Intent.ActionGetContent).SetType("image/*");
        }
    }
}
