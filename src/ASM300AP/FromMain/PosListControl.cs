using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain
{
    /// <summary>
    /// POS monitoring panel: the POS list with the player of the scene of the chosen receipt.
    /// </summary>
    public class PosListControl : UserControl, IDisposable
    {
        private ImageAreaUC2 _imageArea = new ImageAreaUC2();

        /// <summary>
        /// Creates the panel with its player.
        /// </summary>
        public PosListControl()
        {
            Content = new WindowsFormsHost { Child = _imageArea };
        }

        /// <summary>
        /// Stops the scene being played.
        /// </summary>
        public void StopImageArea()
        {
            if (_imageArea != null)
            {
                _imageArea.Clear();
            }
        }

        /// <summary>
        /// Asked before the program closes: true when nothing written in the panel would be lost.
        /// The panel has no note of its own to save, so closing never loses anything.
        /// </summary>
        public bool CheckNoteUnsaved()
        {
            return true;
        }

        /// <summary>
        /// Releases the player.
        /// </summary>
        public void Dispose()
        {
            if (_imageArea != null)
            {
                _imageArea.Dispose();
                _imageArea = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
