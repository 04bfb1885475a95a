using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A window in which the user writes a text; Text holds it and Accepted is true when the window closed
    /// with OK. Closing the program cancels it.
    /// </summary>
    public partial class TextWindow : Window
    {
        public TextWindow()
        {
            InitializeComponent();
        }

        /// <summary>The text written.</summary>
        public string Text
        {
            get { return InputTextBox.Text; }
            set { InputTextBox.Text = value; }
        }

        /// <summary>Whether the window closed with OK.</summary>
        public bool Accepted { get; private set; }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Accepted = true;
            Close();
        }

        /// <summary>Closes the window without taking the text.</summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Accepted = false;
            Close();
        }
    }
}
