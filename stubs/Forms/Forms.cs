// Stand-in for Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init sets up what
// Xamarin.Forms needs of a platform, and no more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Util;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Android.Content.Context Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            var metrics = new DisplayMetrics();
            activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            Device.PlatformServices = new PlatformServices();
            Device.Info = new ScreenInfo(metrics);
            Device.SetIdiom(Device.Info.ScaledScreenSize.Height >= 600 ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, Deserializer>();
        }

        class ScreenInfo : DeviceInfo
        {
            public ScreenInfo(DisplayMetrics metrics)
            {
                ScalingFactor = metrics.Density;
                PixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
                ScaledScreenSize = new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
            }

            public override Size PixelScreenSize { get; }
            public override Size ScaledScreenSize { get; }
            public override double ScalingFactor { get; }
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Keeps Application.Properties in a file of the app's own storage.</summary>
        class Deserializer : IDeserializer
        {
            static string StoreFile => Path.Combine(((Activity)Context).FilesDir.AbsolutePath, "PropertyStore.forms");
            static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!File.Exists(StoreFile))
                    return Task.FromResult<IDictionary<string, object>>(null);
                using (var stream = File.OpenRead(StoreFile))
                    return Task.FromResult((IDictionary<string, object>)Serializer.ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                using (var stream = File.Create(StoreFile))
                    Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            /// <summary>
            /// Always Light here, whereas Android's Forms follows the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Runs the action at once on the caller's thread, whereas Android's Forms posts it to
            /// the UI thread to run later.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
                => size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, _ => 18 };
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// Gives every native view an empty size request, whereas Android's renderers measure
            /// the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                // The callback runs on a thread-pool timer thread here, not on the UI thread as in
                // Android's Forms.
                timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
            }

            // Nothing of the app needs these, and a device without a network can't do them.
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}
