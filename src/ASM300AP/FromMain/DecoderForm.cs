using System.Windows.Forms;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain
{
    /// <summary>
    /// Window of the decoder outputs of the operation tab.
    /// </summary>
    public class DecoderForm : Form
    {
        /// <summary>
        /// Creates the window.
        /// </summary>
        public DecoderForm()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }
    }
}
