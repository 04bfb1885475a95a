using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// A box for a secret (a password or an encryption key) that hides what is typed and gives it as Text.
    /// </summary>
    public class PasswordTextBox : UserControl
    {
        private readonly PasswordBox _box = new PasswordBox();

        public PasswordTextBox()
        {
            _box.SetBinding(System.Windows.Controls.Control.BackgroundProperty, new Binding(nameof(Background)) { Source = this });
            Content = _box;
            GotFocus += (sender, e) =>
            {
                if (!_box.IsKeyboardFocusWithin)
                {
                    _box.Focus();
                }
            };
        }

        /// <summary>The text typed.</summary>
        public string Text
        {
            get { return _box.Password; }
            set { _box.Password = value ?? string.Empty; }
        }
    }
}
