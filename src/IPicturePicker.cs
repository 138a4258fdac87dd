using System.IO;
using System.Threading.Tasks;

namespace ToothScout
{
    public interface IPicturePicker
    {
        /// <summary>True asks for the camera, false for the gallery.</summary>
        bool IsSourceTypeAvailable(bool camera);
        /// <summary>Null when the user cancels.</summary>
        Task<Stream> GetImageStreamAsync(bool camera);
    }
}
