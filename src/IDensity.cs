namespace ToothScout
{
    public interface IDensity
    {
        float GetDensity();
        /// <summary>Width and height of the screen in pixels.</summary>
        int[] GetScreenSize();
    }
}
