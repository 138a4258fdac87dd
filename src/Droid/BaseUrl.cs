using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.BaseUrl))]
namespace ToothScout.Droid
{
    /// <summary>
    /// The web view finds the app's assets under this address.
    /// </summary>
    public class BaseUrl : IBaseUrl
    {
        public string Get()
        {
            return "file:///android_asset/";
        }
    }
}
