// Stand-in for the small parts of Mono.Android that the app touches: Android.OS, Android.Util,
// Android.Views, Android.Net, Android.Runtime, Java.IO and Java.Util.
using System;
using System.Globalization;

namespace Android.OS
{
    /// <summary>
    /// Empty here, whereas Android's Bundle holds keyed values.
    /// </summary>
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400 }

    public class WindowManagerLayoutParams
    {
        public WindowManagerFlags Flags { get; set; }
    }

    public class Window
    {
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
    }

    public class Display
    {
        /// <summary>Fills in the device's screen.</summary>
        public void GetMetrics(Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = StandInDevice.WidthPixels;
            outMetrics.HeightPixels = StandInDevice.HeightPixels;
            outMetrics.Density = StandInDevice.Density;
        }
    }

    public class IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uriString;
        Uri(string uriString) { this.uriString = uriString; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Path => System.Uri.UnescapeDataString(new System.Uri(uriString).AbsolutePath);
        public override string ToString() => uriString;
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { }
        public bool IsApplication { get; set; }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File dir, string name) : this(System.IO.Path.Combine(dir.AbsolutePath, name)) { }

        public string AbsolutePath { get; }
        /// <summary>
        /// Returns the absolute path here, whereas Java's getPath returns the path as it was given,
        /// even a relative one.
        /// </summary>
        public string Path => AbsolutePath;
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        /// <summary>
        /// Gives true here even for a folder that already existed, whereas Java's mkdirs returns
        /// true only when it created the directory.
        /// </summary>
        public bool Mkdirs() => System.IO.Directory.CreateDirectory(AbsolutePath) != null;
    }
}

namespace Java.Util
{
    public class Locale
    {
        readonly string name;
        Locale(string name) { this.name = name; }

        /// <summary>The device's language setting, as Android writes it (de_DE).</summary>
        public static Locale Default => new Locale(CultureInfo.CurrentUICulture.Name.Replace('-', '_'));
        public override string ToString() => name;
    }
}
