using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// Editor of the PC MOR (motion object removal) rectangles of a camera, shown over the operation tab.
    /// </summary>
    public class MORDisplayPart : UserControl, IDisposable
    {
        /// <summary>
        /// Camera whose rectangles are edited (0: none).
        /// </summary>
        public int CameraId { get; set; }

        /// <summary>
        /// Closes the editor.
        /// </summary>
        /// <param name="save">True to keep the edited rectangles.</param>
        /// <returns>True when the editor closed.</returns>
        public bool PcMorRectEditForm_Close(bool save)
        {
            Visibility = Visibility.Collapsed;
            return true;
        }

        /// <summary>
        /// Goes back to the operation tab.
        /// </summary>
        public void ReturnMainForm()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Ends the editor.
        /// </summary>
        public void Dispose()
        {
            CameraId = 0;
            GC.SuppressFinalize(this);
        }
    }
}
