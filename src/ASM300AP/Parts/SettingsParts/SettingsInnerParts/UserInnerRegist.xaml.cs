/*
 * Lists the system's users in UserSeq order and lets an administrator add, change or delete them.
 * The list and an edit area take turns: StartEditing enables the edit area and locks the list,
 * EndEditing clears the fields and reverses this, and SetButtonEnabled derives the Add, Modify and
 * Delete buttons from IsEditing and the selection count. Add and Modify fill the edit area and set
 * _editUser, which is null for a new user. Save checks the user ID, the password, the confirmation
 * and ID uniqueness, then calls AddUserInfo or UpdateUserInfo. Delete and Save hold the shared
 * database semaphore, check administrator rights again and reload the list through
 * InitializeSetting after a successful change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The user page of the user settings: the users of the system, added, changed and deleted by an
    /// administrator, each with a password, the administrator right and an operation level.
    /// </summary>
    public partial class UserInnerRegist : Grid
    {
        /// <summary>
        /// Length limits passed to CheckUserId and CheckASMUserPassword as their minimum and
        /// maximum.
        /// </summary>
        private const int USER_ID_MIN_LENGTH = 4;
        private const int USER_ID_MAX_LENGTH = 32;
        private const int PASSWORD_MIN_LENGTH = 8;
        private const int PASSWORD_MAX_LENGTH = 32;
        /// <summary>
        /// Values written to AdminFlag; when reading, any nonzero value counts as administrator.
        /// </summary>
        private const int ADMIN_FLAG_ON = 1;
        private const int ADMIN_FLAG_OFF = 0;

        /// <summary>The user being changed; null while a new user is entered.</summary>
        private UserDataModel _editUser;

        /// <summary>
        /// Runs once for the type; every instance then marks Selector.Selected events routed
        /// through it as handled.
        /// </summary>
        static UserInnerRegist()
        {
            // the selection of the user list stays inside the part
            EventManager.RegisterClassHandler(typeof(UserInnerRegist), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the page and reads the users.</summary>
        public UserInnerRegist()
        {
            InitializeComponent();
            foreach (Level level in System.Enum.GetValues(typeof(Level)))
            {
                if (level != Level.LV0)
                {
                    // Items are boxed int values of every level but LV0, so LV0 can't be assigned
                    // here and Save can cast SelectedItem back to int. Enum.GetValues returns
                    // values in ascending order, so index 0 is the smallest level above LV0.
                    cmbLevel.Items.Add((int)level);
                }
            }
            InitializeSetting();
        }

        /// <summary>A user is being added or changed.</summary>
        public bool IsEditing { get; private set; }

        /// <summary>Reads the users again and leaves the editing.</summary>
        public void InitializeSetting()
        {
            Collection<UserDataModel> users = new Collection<UserDataModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetUserList(ref users);
            // Each model is wrapped in a UserRow; replacing ItemsSource drops the old selection.
            UserList.ItemsSource = users.OrderBy(u => u.UserSeq).Select(u => new UserRow(u)).ToList();
            // Also clears _editUser and the fields, so a reload always leaves the page outside
            // editing.
            EndEditing();
        }

        private void UserList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetButtonEnabled();
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // IsAdministrator shows its own message when the user is not an administrator.
            if (!IsAdministrator())
            {
                return;
            }
            // A null _editUser tells Save to add rather than update.
            _editUser = null;
            textUserId.Text = string.Empty;
            textPassword.Clear();
            textPasswordConfirm.Clear();
            chkAdmin.IsChecked = false;
            cmbLevel.SelectedIndex = 0;
            StartEditing();
        }

        private void ModBtn_Click(object sender, RoutedEventArgs e)
        {
            // Modify is enabled only with exactly one row selected, so SelectedItem is that row.
            UserRow row = UserList.SelectedItem as UserRow;
            if (row == null || !IsAdministrator())
            {
                return;
            }
            _editUser = row.User;
            textUserId.Text = row.User.UserId;
            // The stored password is never shown; if both fields are left empty, Save keeps it.
            textPassword.Clear();
            textPasswordConfirm.Clear();
            chkAdmin.IsChecked = row.IsAdministrator;
            // The cast to object gives both branches one type. A stored level not among the items,
            // such as 0 for LV0, falls back to the first item.
            cmbLevel.SelectedItem = cmbLevel.Items.Contains(row.User.OperateLevel) ? (object)row.User.OperateLevel : cmbLevel.Items[0];
            StartEditing();
        }

        private async void DelBtn_Click(object sender, RoutedEventArgs e)
        {
            // The selection is copied before the await, so the deleted rows are the ones selected
            // at click time.
            List<UserRow> rows = UserList.SelectedItems.Cast<UserRow>().ToList();
            if (rows.Count == 0)
            {
                return;
            }

            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                if (!IsAdministrator())
                {
                    return;
                }
                // the logged-on user can't delete himself
                if (rows.Any(r => r.User.UserSeq == PermissionController.Instance.LogOnUserInfo.UserSeq))
                {
                    MessageBox.Show(SettingMessageResource.USER_MSG_TEXT_DELETE_LOGON_USER, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return;
                }
                if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_DELETE, Properties.Resources.COMMON_0005,
                        MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) != MessageBoxResult.OK)
                {
                    return;
                }

                // All selected users are deleted in one call; a nonzero result counts as failure.
                Collection<int> userSeqList = new Collection<int>(rows.Select(r => r.User.UserSeq).ToList());
                if (ASDBRemoteObjectManager.Instance.ASDB.DeleteUserInfo(userSeqList) != 0)
                {
                    // at least one administrator must stay
                    MessageBox.Show(Properties.Resources.COMMON_0013, Properties.Resources.COMMON_0014,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }
                else
                {
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.User);
                    MasterWindow._dbUnsyncFlg = true;
                }
                // Reloads whether or not the deletion succeeded, so the list always shows what the
                // database holds.
                InitializeSetting();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                if (!IsAdministrator())
                {
                    return;
                }

                string userId = textUserId.Text;
                string password = textPassword.Password;
                // The ID is checked first; each check focuses its own field and stops at the first
                // failure.
                if (!new CheckUserId(userId, USER_ID_MIN_LENGTH, USER_ID_MAX_LENGTH).CheckInputData())
                {
                    ShowInputError(Properties.Resources.TAB_SET_0002_0005_001);
                    textUserId.Focus();
                    return;
                }
                // a new user needs a password; a changed user keeps his password when none is entered
                if ((_editUser == null || password.Length > 0)
                    && !new CheckASMUserPassword(password, PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH, CheckASMUserPassword.PolicyType.TypeA).CheckInputData())
                {
                    ShowInputError(Properties.Resources.TAB_SET_0002_0005_001);
                    textPassword.Focus();
                    return;
                }
                // Two empty fields match: for a changed user this keeps the password, while a new
                // user with an empty password has already failed the policy check.
                if (password != textPasswordConfirm.Password)
                {
                    ShowInputError(SettingMessageResource.USER_MSG_TEXT_PASSWORD_MISMATCH);
                    textPasswordConfirm.Focus();
                    return;
                }
                // a user ID is registered once
                int owner = ASDBRemoteObjectManager.Instance.ASDB.GetUserCheckInfo(userId);
                // A result of 0 counts as no owner. Example: editing user 5 without changing the
                // ID returns 5 and passes; a new user entering an ID held by user 3 gets 3 and is
                // rejected.
                if (owner != 0 && (_editUser == null || owner != _editUser.UserSeq))
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_DUPLICATION, SettingMessageResource.COM_MSG_CAPTION_DUPLICATION,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    textUserId.Focus();
                    return;
                }

                // In change mode this is the same model object the selected row wraps, so it is
                // changed in place before the update call.
                UserDataModel user = _editUser ?? new UserDataModel();
                user.UserId = userId;
                // IsChecked is a nullable bool; only true gives the administrator flag, while
                // false and null give 0.
                user.AdminFlag = chkAdmin.IsChecked == true ? ADMIN_FLAG_ON : ADMIN_FLAG_OFF;
                user.OperateLevel = (int)cmbLevel.SelectedItem;
                // In change mode an empty password is passed to UpdateUserInfo.
                int result = _editUser == null
                    ? ASDBRemoteObjectManager.Instance.ASDB.AddUserInfo(user, password)
                    : ASDBRemoteObjectManager.Instance.ASDB.UpdateUserInfo(user, password);
                // On failure the edit area stays open with the entered values, so the save can be
                // tried again.
                if (result != 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0013, Properties.Resources.COMMON_0014,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return;
                }

                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, Window.GetWindow(this));
                dialog.ShowDialog();

                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.User);
                MasterWindow._dbUnsyncFlg = true;
                // The reload also ends editing and clears the fields.
                InitializeSetting();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Discards the entered values; nothing is written.
            EndEditing();
        }

        /// <summary>Whether the logged-on user is an administrator; tells him when he is not.</summary>
        private bool IsAdministrator()
        {
            UserDataModel logOnUser = null;
            // Reads the logged-on user anew on each call, so a changed administrator flag counts
            // at once.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref logOnUser);
            if (logOnUser.AdminFlag == 0)
            {
                MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                return false;
            }
            return true;
        }

        private void ShowInputError(string message)
        {
            MessageBox.Show(message, SettingMessageResource.COM_MSG_CAPTION_INPUTERR, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
        }

        private void StartEditing()
        {
            IsEditing = true;
            EditArea.IsEnabled = true;
            // Locking the list keeps the selection, and so Modify's target, fixed while editing.
            UserList.IsEnabled = false;
            SetButtonEnabled();
            textUserId.Focus();
        }

        private void EndEditing()
        {
            IsEditing = false;
            // Clearing _editUser puts the next save back in add mode unless Modify sets it again.
            _editUser = null;
            textUserId.Text = string.Empty;
            textPassword.Clear();
            textPasswordConfirm.Clear();
            chkAdmin.IsChecked = false;
            EditArea.IsEnabled = false;
            UserList.IsEnabled = true;
            SetButtonEnabled();
        }

        private void SetButtonEnabled()
        {
            AddBtn.IsEnabled = !IsEditing;
            // Modify needs exactly one selected row, Delete at least one, and neither is enabled
            // while editing.
            ModBtn.IsEnabled = !IsEditing && UserList.SelectedItems.Count == 1;
            DelBtn.IsEnabled = !IsEditing && UserList.SelectedItems.Count > 0;
        }

        /// <summary>A row of the user list.</summary>
        private sealed class UserRow
        {
            public UserRow(UserDataModel user)
            {
                User = user;
            }

            /// <summary>
            /// The model passed in; the other properties read through it on each get, so changes to
            /// it show in the row.
            /// </summary>
            public UserDataModel User { get; }

            public string UserId
            {
                get { return User.UserId; }
            }

            public bool IsAdministrator
            {
                get { return User.AdminFlag != 0; }
            }

            public int OperateLevel
            {
                get { return User.OperateLevel; }
            }
        }
    }
}
