using System.Windows;

namespace Lorvolin.Bus.Asx.FW.WPFUtilities.Services
{
    /// <summary>Shows a view model's messages over a window.</summary>
    public class DialogService : IDialogService
    {
        private readonly Window _owner;

        /// <param name="owner">the window the messages belong to; none for messages of their own</param>
        public DialogService(Window owner)
        {
            _owner = owner;
        }

        public MessageBoxResult ShowMessage(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon,
            MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return _owner == null
                ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options)
                : MessageBox.Show(_owner, messageBoxText, caption, button, icon, defaultResult, options);
        }
    }
}
