namespace Spoke.Native.iOS
{
    /// <summary>
    /// iOS native bridge. The iOS screenshot plugin talks to CaptureScreenshot through messages,
    /// so nothing here is called on the desktop player.
    /// </summary>
    public class Application
    {
    }
}
