// Stand-in for Android.App (Mono.Android): an activity and what the app calls of it. The device's other
// apps are not rebuilt: an intent started for a result is kept, and the person at the device answers it
// with AnswerRequest, which reaches OnActivityResult as on Android.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        /// <summary>The intents started for a result that no one has answered yet, latest last.</summary>
        public List<(Intent Intent, int RequestCode)> PendingRequests { get; } = new List<(Intent, int)>();

        public AssetManager Assets { get; } = new AssetManager();
        public IWindowManager WindowManager { get; } = new IWindowManager();
        public Window Window { get; } = new Window();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public PackageManager PackageManager { get; } = new PackageManager();
        public bool IsFinishing { get; private set; }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public Java.IO.File FilesDir => Folder("files");

        public Java.IO.File GetExternalFilesDir(string type) => Folder(Path.Combine("external", type ?? ""));

        static Java.IO.File Folder(string name)
        {
            var dir = new Java.IO.File(Path.Combine(StandInDevice.Storage, name));
            dir.Mkdirs();
            return dir;
        }

        public void StartActivity(Type type) => StandInDevice.Start(type);

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent.ResolveActivity(PackageManager) == null)
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Action);
            PendingRequests.Add((intent, requestCode));
        }

        public void Finish() => IsFinishing = true;

        /// <summary>The person at the device closes the latest app started for a result.</summary>
        public void AnswerRequest(Result resultCode, Intent data = null)
        {
            var request = PendingRequests[PendingRequests.Count - 1];
            PendingRequests.RemoveAt(PendingRequests.Count - 1);
            OnActivityResult(request.RequestCode, resultCode, data);
        }
    }
}
