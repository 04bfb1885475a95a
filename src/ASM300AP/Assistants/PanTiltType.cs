/*
 * Names the numeric camera types so code can test CameraModel.PanTiltType by name; the numbering
 * has gaps, so a stored value may match no member.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Camera types (CameraModel.PanTiltType); the numbers are those of the resource keys
    /// EQP_CTL_PANTILTTYPE_n.
    /// </summary>
    public enum PanTiltType
    {
        Normal = 0,
        /// <summary>
        /// An alias of Normal with the same value 0, so either name matches a type 0 camera, and
        /// ToString of 0 may give either name.
        /// </summary>
        FIXED = Normal,
        Full180 = 1,
        FIXED2 = 2,
        Ceil180 = 3,
        Wall180 = 4,
        FullView = 5,
        Focus = 7,
        Top = 8,
        DeskTop = 9,
        DuctTop = 10,
        Dome = 11,
        Wall = 12,
        Ceil = 16,
        HalfDome = 17,
        VZoom = 19,
        CompactDuctTop = 23,
        DuctTopFullView = 24,
        CeilFullView = 25,
        WallHalfDome = 30,
        WallFullView = 31,
        CeilHalfDome = 32,
        VZoomCoax = 199,
        VZoomRs485 = 200,
    }
}
