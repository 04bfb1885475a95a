using System.Windows;

namespace Lorvolin.Bus.Asx.FW.WPFUtilities.Services
{
    /// <summary>Shows messages for a view model, which knows no window.</summary>
    public interface IDialogService
    {
        /// <summary>Shows a message box and gives the button the user chose.</summary>
        MessageBoxResult ShowMessage(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon,
            MessageBoxResult defaultResult, MessageBoxOptions options);
    }
}
