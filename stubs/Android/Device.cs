// Stand-in: the device that Android runs on (no Android here). Its settings are the stand-in's own:
// the screen, the folder that holds the app's storage, and the other apps that it has.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;

namespace Android
{
    public static class StandInDevice
    {
        /// <summary>A landscape tablet: 1920 x 1200 pixels at density 1.5.</summary>
        public static int WidthPixels = 1920, HeightPixels = 1200;
        public static float Density = 1.5f;

        /// <summary>The device's storage; a new launch on the same folder finds what was kept.</summary>
        public static string Storage = Path.Combine(AppContext.BaseDirectory, "device");

        /// <summary>The intent actions that the device's other apps answer.</summary>
        public static HashSet<string> Apps = AllApps();

        /// <summary>A new device's apps: mail, dialer, gallery and camera.</summary>
        public static HashSet<string> AllApps() => new HashSet<string> {
            Content.Intent.ActionSend, Content.Intent.ActionDial, Content.Intent.ActionGetContent, Provider.MediaStore.ActionImageCapture };

        /// <summary>The activity on screen.</summary>
        public static Activity Foreground { get; private set; }

        /// <summary>Starts an activity of this app, as Android does for an explicit intent.</summary>
        public static Activity Start(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            Foreground = activity;
            activity.PerformCreate(null);
            return activity;
        }
    }
}
