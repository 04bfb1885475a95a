using System;
using System.Windows;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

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
            MessageText.Text = expired
                ? "The password has expired. Enter a new password."
                : "Enter the current password and the new password.";
            DataContext = new ChangePasswordDialogResultState(ChangePasswordResult.Cancel);
            Loaded += (sender, e) => CurrentPasswordBox.Focus();
        }

        /// <summary>Whether the dialog was opened because the password expired.</summary>
        public bool IsExpired { get; }

        /// <summary>
        /// Checks a new password: it must be given, typed the same twice, and differ from the current one.
        /// Null when it may be used, otherwise what is wrong.
        /// </summary>
        public static string CheckNewPassword(string current, string newPassword, string confirmation)
        {
            if (string.IsNullOrEmpty(newPassword))
            {
                return "Enter the new password.";
            }
            if (newPassword != confirmation)
            {
                return "The new password and its repetition differ.";
            }
            if (newPassword == current)
            {
                return "The new password must differ from the current one.";
            }
            return null;
        }

        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string current = CurrentPasswordBox.Password;
            string error = CheckNewPassword(current, NewPasswordBox.Password, ConfirmPasswordBox.Password);
            if (error != null)
            {
                ErrorText.Text = error;
                return;
            }

            ChangePasswordResult result;
            try
            {
                int ret = ASDBRemoteObjectManager.Instance.ASDB.ChangePassword(_userId, current, NewPasswordBox.Password);
                result = ret == 0 ? ChangePasswordResult.OK : ret == 1 ? ChangePasswordResult.Fail : ChangePasswordResult.Error;
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Password change failed: " + ex.Message);
                result = ChangePasswordResult.Error;
            }

            if (result == ChangePasswordResult.Fail)
            {
                ErrorText.Text = "The current password is wrong.";
                CurrentPasswordBox.Clear();
                CurrentPasswordBox.Focus();
                return;
            }
            if (result == ChangePasswordResult.Error)
            {
                ErrorText.Text = "The database could not be reached.";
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
