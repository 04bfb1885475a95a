namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Resolution of a cropped camera image.
    /// </summary>
    public class CroppingResolution
    {
    }
}
