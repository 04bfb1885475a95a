/*
 * Empties a TextBox given as the command parameter. CanExecuteChanged is tied to
 * CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own input and focus
 * changes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Commands
{
    /// <summary>
    /// TextBoxテキスト削除Command
    /// </summary>
    public class TextBoxClearCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // Exact type match: a class derived from TextBox makes this false, though Execute
            // would still clear it.
            if (parameter != null && parameter.GetType() == typeof(TextBox))
            {
                return true;
            }
            return false;
        }

        public void Execute(object parameter)
        {
            var textBox = parameter as TextBox;
            if (textBox != null)
            {
                textBox.Text = string.Empty;
            }
        }
    }
}
