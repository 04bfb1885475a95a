using System.Media;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// An alarm or error shown over the main window until the user acknowledges it.
    /// </summary>
    public partial class AlarmDialog : Window
    {
        public AlarmDialog(string title, string message, string date, string bottomMessage, bool sound)
        {
            InitializeComponent();
            Title = title ?? string.Empty;
            MessageText.Text = message ?? string.Empty;
            DateText.Text = date ?? string.Empty;
            BottomText.Text = bottomMessage ?? string.Empty;
            if (sound)
            {
                Loaded += (sender, e) => SystemSounds.Exclamation.Play();
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
