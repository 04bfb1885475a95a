/*
 * Shows and saves the database's log-on lockout settings: a flag, and a failed-attempt count from
 * 1 to 10. InitializeSetting reads the BasicSettingModel through GetSystemInfo into the switch and
 * text box and enables Save only for an administrator. Saving takes the shared database semaphore,
 * checks the administrator flag again and validates the count. It then re-reads the whole model,
 * changes just the two log-on fields and writes it back with UpdateSystemInfo, so the model's
 * other fields keep their stored values. A static class handler marks the Selector.Selected event
 * handled on this part.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The log-on page of the user settings: whether a user is locked out after failed log-ons and after
    /// how many (the basic settings of the database).
    /// </summary>
    public partial class UserInnerBasic : Grid
    {
        /// <summary>
        /// Inclusive bounds for the count, enforced only when saving.
        /// </summary>
        private const int MIN_AUTHENTICATION_COUNT = 1;
        private const int MAX_AUTHENTICATION_COUNT = 10;

        /// <summary>
        /// Runs once, before the first instance is made; the class handler then applies to every
        /// instance and marks each Selector.Selected event routed through it as handled.
        /// </summary>
        static UserInnerBasic()
        {
            // the selection of the part's own lists stays inside the part
            EventManager.RegisterClassHandler(typeof(UserInnerBasic), System.Windows.Controls.Primitives.Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the page and reads the setting.</summary>
        public UserInnerBasic()
        {
            InitializeComponent();
            // InitializeSetting is public, so the page can be reloaded later without being
            // rebuilt.
            InitializeSetting();
        }

        /// <summary>Reads the log-on settings again and shows them; only an administrator can save.</summary>
        public void InitializeSetting()
        {
            BasicSettingModel basicSetting = new BasicSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref basicSetting);
            swBtnAuthentication.IsChecked = basicSetting.LogOnAuthenticationFlag;
            // Written with the invariant culture, matching the invariant parse done when saving.
            textAuthenticationCount.Text = basicSetting.LogOnAuthenticationCount.ToString(CultureInfo.InvariantCulture);
            // Removes a locally set background, such as the error brush left by a failed save, so
            // the styled background shows again.
            textAuthenticationCount.ClearValue(BackgroundProperty);

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            // Any nonzero AdminFlag enables saving.
            SaveBtn.IsEnabled = user.AdminFlag != 0;
        }

        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The same semaphore the other settings pages use; the finally block releases it on
            // every path.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                UserDataModel user = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
                // Read fresh at click time, so the button's enabled state from InitializeSetting
                // isn't relied on.
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    return;
                }

                int count;
                // NumberStyles.None accepts digits only: "5" and "10" pass; " 5", "+5" and "-1"
                // fail to parse; "0" and "11" parse but fall outside 1 to 10.
                if (!int.TryParse(textAuthenticationCount.Text, NumberStyles.None, CultureInfo.InvariantCulture, out count)
                    || count < MIN_AUTHENTICATION_COUNT || count > MAX_AUTHENTICATION_COUNT)
                {
                    // The error brush stays until a valid save or InitializeSetting clears it.
                    textAuthenticationCount.Background = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;
                    MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The count is valid here, so any error background from an earlier attempt is
                // removed.
                textAuthenticationCount.ClearValue(BackgroundProperty);

                BasicSettingModel basicSetting = new BasicSettingModel();
                // The stored model is read first, so only the flag and count change when it is
                // written back.
                ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref basicSetting);
                basicSetting.LogOnAuthenticationFlag = swBtnAuthentication.IsChecked;
                basicSetting.LogOnAuthenticationCount = count;
                ASDBRemoteObjectManager.Instance.ASDB.UpdateSystemInfo(basicSetting);

                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, Window.GetWindow(this));
                dialog.ShowDialog();

                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.User);
                // Sets the master window's static _dbUnsyncFlg after the update.
                MasterWindow._dbUnsyncFlg = true;
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
    }
}
