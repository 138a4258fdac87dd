namespace ToothScout
{
    public interface IImageInfo
    {
        /// <summary>Width and height of a picture shown at the given height.</summary>
        float[] GetImageSize(string image, float height);
    }
}
