using System;
using System.Windows;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Changes the password of the logged-on user, asked for at log-on or when the password has expired.
    /// The database checks the current password; the dialog hands a ChangePasswordDialogResultState as its data.
    /// </summary>
    public partial class AsmChangePasswordDialog : CustomDialog
    {
        private readonly string _userId;

        /// <summary>Builds the dialog for the user; expired tells that the old password may not be kept.</summary>
        public AsmChangePasswordDialog(string userId, bool expired)
        {
            InitializeComponent();
            _userId = userId;
            IsExpired = expired;
            Title = userId;
            MessageText.Text = expired ? MainAPResource.PWD_MSG_EXPIRED : MainAPResource.PWD_MSG_ENTER;
            DataContext = new ChangePasswordDialogResultState(ChangePasswordResult.Cancel);
            Loaded += (sender, e) => CurrentPasswordBox.Focus();
        }

        /// <summary>Whether the dialog was opened because the password expired.</summary>
        public bool IsExpired { get; }

        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string current = CurrentPasswordBox.Password;
            string error = PasswordChange.CheckNewPassword(current, NewPasswordBox.Password, ConfirmPasswordBox.Password);
            if (error != null)
            {
                ErrorText.Text = error;
                return;
            }

            ChangePasswordResult result = PasswordChange.Change(_userId, current, NewPasswordBox.Password);
            if (result != ChangePasswordResult.OK)
            {
                ErrorText.Text = PasswordChange.MessageOf(result);
                if (result == ChangePasswordResult.Fail)
                {
                    CurrentPasswordBox.Clear();
                    CurrentPasswordBox.Focus();
                }
                return;
            }

            OperationLogWriter.Write("OPE_LOG_PASS_CLICK_OK", 0, 0, "OPE_LOG_FORMNAME_LOGIN");
            await Finish(ChangePasswordResult.OK);
        }

        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            await Finish(ChangePasswordResult.Cancel);
        }

        private System.Threading.Tasks.Task Finish(ChangePasswordResult result)
        {
            DataContext = new ChangePasswordDialogResultState(result);
            return DialogManager.HideMetroDialogAsync((MetroWindow)Application.Current.MainWindow, this);
        }
    }
}
