namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// The direction a camera icon on a map points to (kept as a number with the camera's place on the map).
    /// </summary>
    public enum IconDerection
    {
        ICON_CAMERA_DOWN = 0,
        ICON_CAMERA_UP = 1,
        ICON_CAMERA_LEFT = 2,
        ICON_CAMERA_RIGHT = 3,
        ICON_CAMERA_UPPER_LEFT = 4,
        ICON_CAMERA_UPPER_RIGHT = 5,
        ICON_CAMERA_LOWER_LEFT = 6,
        ICON_CAMERA_LOWER_RIGHT = 7,
    }
}
