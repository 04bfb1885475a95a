using System.ComponentModel;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A black window over the screen that hides the main window while it changes between full-screen and
    /// normal mode; the main window closes it when it has been laid out again.
    /// </summary>
    public partial class DummyWindow : Window
    {
        private bool _forcedClose;

        /// <summary>Builds the cover of the given window.</summary>
        public DummyWindow(Window owner)
        {
            InitializeComponent();
            if (owner != null && owner.IsLoaded)
            {
                Owner = owner;
            }
        }

        /// <summary>Closes the cover.</summary>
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
