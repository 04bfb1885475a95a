using System.Windows.Forms;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// The video control of the VMD search that shows a recorder image and lets the user mark the VMD areas on it.
    /// </summary>
    public interface IVideoActiveX
    {
        /// <summary>
        /// A mouse button was released over the image.
        /// </summary>
        event MouseEventHandler MouseUp;

        /// <summary>
        /// Clears the image shown.
        /// </summary>
        void ClearVideoImage();
    }
}
