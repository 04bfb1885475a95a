using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A window in which the user writes a text. Closing the program cancels it.
    /// </summary>
    public partial class TextWindow : Window
    {
        public TextWindow()
        {
            InitializeComponent();
        }

        /// <summary>Closes the window without taking the text.</summary>
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
