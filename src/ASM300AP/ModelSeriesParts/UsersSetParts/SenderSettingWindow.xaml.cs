/*
 * A dialog that adds a mail destination, or edits one when it is built with its id, name and
 * address. The OK handler runs its whole check-and-write sequence while holding
 * NotifySettingsAssistant.SemaphoreDataBaseAccess. It refuses users whose admin flag is 0, then
 * validates the name and the address. Next it calls AddMailSetting when _mailId is 0 and
 * UpdateMailSetting otherwise. On success it marks MasterWindow._dbUnsyncFlg and sets
 * DialogResult.
 */
using System;
using System.Net.Mail;
using System.Windows;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ModelSeriesParts.UsersSetParts
{
    /// <summary>
    /// Registers a new mail destination, or changes one, in the database. Only an administrator may;
    /// the name must be a valid name and the address a mail address not registered yet.
    /// </summary>
    public partial class SenderSettingWindow : Window
    {
        private const int NAME_MAX_LENGTH = 64;

        /// <summary>The destination changed; 0 for a new one.</summary>
        private readonly int _mailId;

        /// <summary>For a new mail destination.</summary>
        public SenderSettingWindow()
        {
            InitializeComponent();
            // WPF throws when Owner is set to a window that has not been shown, so the main window
            // becomes the owner only if it is visible.
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
            {
                Owner = Application.Current.MainWindow;
            }
        }

        /// <summary>For changing the mail destination.</summary>
        public SenderSettingWindow(int mailId, string name, string mailAddr)
            : this()
        {
            // A nonzero id here makes OkButton_Click call UpdateMailSetting instead of
            // AddMailSetting.
            _mailId = mailId;
            textName.Text = name;
            textMailAddress.Text = mailAddr;
        }

        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Every path below, including the early returns, releases this in the finally block. A
            // second click waits until the first write ends.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                UserDataModel logOnUser = null;
                // logOnUser is filled through the ref argument. The admin check reads it directly.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref logOnUser);
                if (logOnUser.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return;
                }

                string name = textName.Text;
                // Only the address is trimmed. The name is checked and stored as typed, with
                // length bounds 1 to NAME_MAX_LENGTH.
                string address = textMailAddress.Text.Trim();
                if (!new CheckStringName(name, 1, NAME_MAX_LENGTH).CheckInputData())
                {
                    ShowInputError();
                    textName.Focus();
                    return;
                }
                if (!IsMailAddress(address))
                {
                    ShowInputError();
                    textMailAddress.Focus();
                    return;
                }

                MailSettingData mail = new MailSettingData { MailID = _mailId, Name = name, MailAddr = address };
                int result = _mailId == 0
                    ? ASDBRemoteObjectManager.Instance.ASDB.AddMailSetting(mail)
                    : ASDBRemoteObjectManager.Instance.ASDB.UpdateMailSetting(mail);
                // Any nonzero result is reported as a duplicate address, and the dialog stays
                // open.
                if (result != 0)
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_DUPLICATION, SettingMessageResource.COM_MSG_CAPTION_DUPLICATION,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    textMailAddress.Focus();
                    return;
                }
                MasterWindow._dbUnsyncFlg = true;
                // In a window shown with ShowDialog, this closes it.
                DialogResult = true;
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>Whether the text is exactly one plain mail address (user@domain).</summary>
        private static bool IsMailAddress(string text)
        {
            // Spaces are rejected up front because MailAddress also parses forms that carry a
            // display name.
            if (string.IsNullOrEmpty(text) || text.IndexOf(' ') >= 0)
            {
                return false;
            }
            try
            {
                MailAddress address = new MailAddress(text);
                return address.Address == text && address.Host.IndexOf('.') > 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static void ShowInputError()
        {
            MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
        }
    }
}
