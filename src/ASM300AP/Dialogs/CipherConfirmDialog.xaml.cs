using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Asks for the encryption key of a camera whose images are encrypted; the key is in Pass1 when the dialog
    /// returns true.
    /// </summary>
    public partial class CipherConfirmDialog : Window
    {
        public CipherConfirmDialog(Window owner)
        {
            InitializeComponent();
            if (owner != null)
            {
                Owner = owner;
                DataContext = owner.DataContext;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            Loaded += (sender, e) => Pass1.Focus();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (Pass1.Password.Length == 0)
            {
                Pass1.Focus();
                return;
            }
            DialogResult = true;
        }
    }
}
