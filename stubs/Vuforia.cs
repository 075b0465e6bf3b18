// Stand-in for Vuforia's camera device, which can't be had here: it keeps the focus mode last set.
namespace Vuforia
{
    public class CameraDevice
    {
        public enum FocusMode
        {
            FOCUS_MODE_CONTINUOUSAUTO
        }

        public static CameraDevice Instance { get; } = new CameraDevice();
        public FocusMode? focusMode;

        public void SetFocusMode(FocusMode mode)
        {
            focusMode = mode;
        }
    }
}
