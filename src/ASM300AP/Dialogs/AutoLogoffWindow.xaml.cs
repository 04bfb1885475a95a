using System.ComponentModel;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Counts down the seconds before the automatic log-off; moving the mouse makes the main window close it.
    /// The user cannot close it.
    /// </summary>
    public partial class AutoLogoffWindow : Window
    {
        private bool _forcedClose;

        public AutoLogoffWindow()
        {
            InitializeComponent();
        }

        /// <summary>Closes the window (the countdown was stopped).</summary>
        public void ForcedClose()
        {
            _forcedClose = true;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = !_forcedClose;
            base.OnClosing(e);
        }
    }
}
