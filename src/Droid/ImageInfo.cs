using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.ImageInfo))]
namespace ToothScout.Droid
{
    /// <summary>
    /// An asset picture's width and height when it is shown at the given height.
    /// </summary>
    public class ImageInfo : IImageInfo
    {
        public float[] GetImageSize(string image, float height)
        {
            var size = ImageResizer.GetImageSize(DependencyService.Get<IFileHandler>().ReadFile(image));
            return new[] { (float)(size.Width * height / size.Height), height };
        }
    }
}
