/*
 * Lets an administrator switch the settings screens' tooltips on or off, stored as the integer 1
 * or 0 through the remote registry object. The constructor reads the stored value into the switch,
 * and KeepInitValue records it as the baseline. CheckInitValue compares the switch with that
 * baseline, bolds the label when they differ and raises a SystemUpdateCheck notification;
 * SettingUpdateCheck returns the result. Saving holds the shared database semaphore, checks the
 * administrator flag again, then writes and saves the registry value and takes a new baseline, so
 * the page reads as unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The basic page of the system settings: whether the settings screens show their tooltips
    /// (ASM300_Setting\ToolTipDisplay, read by SystemSettingPart.SetToolTip).
    /// </summary>
    public partial class SystemInnerBasic : Grid
    {
        private const string REGISTRY_SECTION = "ASM300_Setting";
        private const string TOOLTIP_MODE_KEY_NAME = "ToolTipDisplay";

        /// <summary>
        /// The switch state last read or saved: the baseline that CheckInitValue compares against.
        /// </summary>
        private bool _toolTipIsChecked;
        private bool _isUpdated;

        /// <summary>Reads the setting; a user who is not an administrator can't save.</summary>
        public SystemInnerBasic()
        {
            InitializeComponent();
            // Any nonzero stored value shows as checked; only 0 shows unchecked.
            swBtnToolTip.IsChecked = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(REGISTRY_SECTION, TOOLTIP_MODE_KEY_NAME) != 0;
            // Must come after setting IsChecked, so the baseline equals the shown value and the
            // page starts unchanged.
            KeepInitValue();

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            // Only the button is disabled here; SaveBtn_Click reads the flag again from the
            // database at click time.
            if (user.AdminFlag == 0)
            {
                SaveBtn.IsEnabled = false;
            }
        }

        /// <summary>Whether the shown value differs from the stored one.</summary>
        public bool SettingUpdateCheck()
        {
            return _isUpdated;
        }

        /// <summary>Forgets the change mark.</summary>
        public void SettingUpdateCheckClear()
        {
            _isUpdated = false;
            textToolTip.FontWeight = FontWeights.Normal;
        }

        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The semaphore is shared through NotifySettingsAssistant with the other settings
            // pages' saves, so their database writes don't overlap; the finally block releases it
            // on every return and exception.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                UserDataModel user = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    return;
                }

                // Checked is written as 1 and unchecked as 0; the value is set first, then the
                // section is saved.
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(REGISTRY_SECTION, TOOLTIP_MODE_KEY_NAME, swBtnToolTip.IsChecked ? 1 : 0);
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry(REGISTRY_SECTION);

                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, Window.GetWindow(this));
                dialog.ShowDialog();

                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
                MasterWindow._dbUnsyncFlg = true;
                // Clearing first and then calling KeepInitValue makes the current switch state the
                // baseline, so _isUpdated ends false.
                SettingUpdateCheckClear();
                KeepInitValue();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        private void KeepInitValue()
        {
            _toolTipIsChecked = swBtnToolTip.IsChecked;
            // The method has a routed-event handler's signature but uses neither argument, so
            // nulls are passed.
            CheckInitValue(null, null);
        }

        private void CheckInitValue(object sender, RoutedEventArgs e)
        {
            // Example: baseline true and switch now false gives true, and the label turns
            // UltraBold; switching back to true makes it Normal again.
            _isUpdated = _toolTipIsChecked != swBtnToolTip.IsChecked;
            textToolTip.FontWeight = _isUpdated ? FontWeights.UltraBold : FontWeights.Normal;
            // Raised whether or not the value differs, each time the comparison runs.
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.SystemUpdateCheck);
        }
    }
}
