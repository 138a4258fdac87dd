using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.FileHandler))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Reads an asset of the app as bytes.
    /// </summary>
    public class FileHandler : IFileHandler
    {
        public byte[] ReadFile(string file)
        {
            using (var stream = MainActivity.am.Open(file))
            {
                return FormsHelper.StreamToByteArray(stream);
            }
        }
    }
}
