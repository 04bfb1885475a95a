using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A message box with up to three buttons whose texts the caller gives.
    /// </summary>
    public partial class ASMFreeMessageBox : Window
    {
        /// <summary>Which button closed the box.</summary>
        public enum FreeMessageBoxResult
        {
            /// <summary>No button (the box was closed otherwise and had no default).</summary>
            None = 0,
            Button1 = 1,
            Button2 = 2,
            Button3 = 3,
        }

        /// <summary>
        /// Builds the box. An empty button text leaves that button out; the default result is returned when the
        /// box is closed without a button, and its button takes Enter and Escape.
        /// </summary>
        public ASMFreeMessageBox(string message, string title, string button1Text, string button2Text, string button3Text,
            MessageBoxImage image, FreeMessageBoxResult defaultResult)
        {
            InitializeComponent();
            MessageText.Text = message;
            Title = title ?? string.Empty;
            Result = defaultResult;
            SetIcon(image);
            AddButton(button1Text, FreeMessageBoxResult.Button1, defaultResult);
            AddButton(button2Text, FreeMessageBoxResult.Button2, defaultResult);
            AddButton(button3Text, FreeMessageBoxResult.Button3, defaultResult);
        }

        /// <summary>The button the user pressed, or the default result.</summary>
        public FreeMessageBoxResult Result { get; private set; }

        private void AddButton(string text, FreeMessageBoxResult result, FreeMessageBoxResult defaultResult)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var button = new Button
            {
                Content = new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap },
                MinWidth = 80,
                MaxWidth = 200,
                Padding = new Thickness(8, 2, 8, 2),
                Margin = new Thickness(4, 0, 0, 0),
                IsDefault = result == defaultResult,
                IsCancel = result == defaultResult,
            };
            button.Click += (sender, e) =>
            {
                Result = result;
                Close();
            };
            ButtonPanel.Children.Add(button);
        }

        private void SetIcon(MessageBoxImage image)
        {
            ASMMessageBox.ShowIcon(MessageIcon, image);
        }
    }
}
