// Stand-in for Android.Content (Mono.Android): intents, the content resolver, the package manager and
// the app's assets, with the members that the app calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Content
{
    public class Context
    {
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class ComponentName
    {
        public ComponentName(string className) { ClassName = className; }
        public string ClassName { get; }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public string Type { get; set; }

        public Intent SetType(string type) { Type = type; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, Net.Uri value) { extras[name] = value; return this; }

        public string GetStringExtra(string name) => extras.GetValueOrDefault(name) as string;
        public string[] GetStringArrayExtra(string name) => extras.GetValueOrDefault(name) as string[];
        public Net.Uri GetParcelableExtra(string name) => extras.GetValueOrDefault(name) as Net.Uri;

        /// <summary>The app of the device that answers this intent, or null when it has none.</summary>
        public ComponentName ResolveActivity(PM.PackageManager packageManager)
            => StandInDevice.Apps.Contains(Action) ? new ComponentName(Action) : null;
    }

    /// <summary>
    /// Unlike Android's ContentResolver, which asks the content provider behind a content Uri for
    /// the data, this stub opens any Uri's path directly as a local file.
    /// </summary>
    public class ContentResolver
    {
        /// <summary>A content or file Uri opens the file that its path names.</summary>
        public Stream OpenInputStream(Net.Uri uri) => File.OpenRead(uri.Path);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, SensorLandscape = 6 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    /// <summary>
    /// Empty in this stub: ResolveActivity ignores the package manager and checks only the intent's
    /// action against StandInDevice.Apps, whereas Android matches action, type and data against the
    /// installed apps.
    /// </summary>
    public class PackageManager
    {
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>Opens an asset of the app: src/Droid/Assets, copied to Assets beside the build.</summary>
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
