/*
 * Platform service that hides the status bar for full-screen display.
 */
namespace ToothScout
{
    public interface IStatusBar
    {
        void HideStatusBar();
    }
}
