using System;
using System.Media;
using System.Windows;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// An alarm or error shown over the main window until the user acknowledges it.
    /// </summary>
    public partial class AlarmDialog : Window
    {
        private const int REPEAT_SECONDS = 3;

        /// <param name="sound">True to sound when the dialog opens.</param>
        /// <param name="repeat">True to sound again every few seconds until the dialog is closed.</param>
        public AlarmDialog(string title, string message, string date, string bottomMessage, bool sound, bool repeat = false)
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
            if (repeat)
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(REPEAT_SECONDS) };
                timer.Tick += (sender, e) => SystemSounds.Exclamation.Play();
                Loaded += (sender, e) => timer.Start();
                Closed += (sender, e) => timer.Stop();
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
