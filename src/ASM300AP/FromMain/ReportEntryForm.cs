using System.Windows.Forms;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain
{
    /// <summary>
    /// Window where an alarm is reported while its scene is played.
    /// </summary>
    public class ReportEntryForm : Form
    {
        private readonly ImageAreaUC2 _imageArea = new ImageAreaUC2();

        /// <summary>
        /// Creates the window with its player.
        /// </summary>
        public ReportEntryForm()
        {
            _imageArea.Dock = DockStyle.Fill;
            Controls.Add(_imageArea);
        }

        /// <summary>
        /// Stops the scene being played.
        /// </summary>
        public void StopImageArea()
        {
            _imageArea.Clear();
        }
    }
}
