using System;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A moving bar shown while information is got from or sent to a device; the work that shows it closes it.
    /// </summary>
    public partial class SettingProgressBarWindow : Window, IDisposable
    {
        private bool _closed;

        public SettingProgressBarWindow()
        {
            InitializeComponent();
            Closed += (sender, e) => _closed = true;
        }

        /// <summary>Title of the window.</summary>
        public string ProgressBarTitle
        {
            get { return Title; }
            set { Title = value; }
        }

        /// <summary>What is being done.</summary>
        public string ContentText
        {
            get { return ContentTextBlock.Text; }
            set { ContentTextBlock.Text = value; }
        }

        /// <summary>Closes the window if it is still open.</summary>
        public void Dispose()
        {
            if (_closed)
            {
                return;
            }
            Dispatcher.Invoke(() =>
            {
                if (!_closed && (IsVisible || IsLoaded))
                {
                    Close();
                }
            });
        }
    }
}
