using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Progress of starting or stopping the timeline server service.
    /// </summary>
    public partial class TLServiceRebootWindow : Window
    {
        public TLServiceRebootWindow()
        {
            InitializeComponent();
        }

        /// <summary>Shows the progress; values over 100 show the bar full.</summary>
        public void ProgressChange(int percent)
        {
            ProgressBar.Value = percent < 0 ? 0 : percent > 100 ? 100 : percent;
        }

        /// <summary>Shows what is being done.</summary>
        public void ProgressStringChange(string text)
        {
            ProgressText.Text = text;
        }
    }
}
