using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Asks the name the downloaded recording is saved under (without extension).
    /// </summary>
    public partial class DownloadReNameWindow : Window
    {
        /// <summary>
        /// Creates the window.
        /// </summary>
        public DownloadReNameWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The name entered (the name shown at first).
        /// </summary>
        public string FileName
        {
            get { return FileNameTextBox.Text.Trim(); }
            set { FileNameTextBox.Text = value; }
        }

        /// <summary>
        /// True when a name can be a file name: not empty and without the characters a file name may not hold.
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private void FileNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool valid = IsValidFileName(FileName);
            OkButton.IsEnabled = valid;
            ErrorTextBlock.Text = valid ? string.Empty : Properties.MainAPResource.MF_MSG_DOWNLOAD_FILENAME_ERR;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidFileName(FileName))
            {
                DialogResult = true;
            }
        }
    }
}
