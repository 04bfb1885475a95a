/*
 * Shows and saves the HTTP and FTP proxy addresses and ports of the database's network settings.
 * The constructor fills the four text boxes from GetNetworkInfoSetting and enables saving only for
 * an administrator. SaveBtn_Click checks the user again and validates all four boxes through
 * Check. It then writes the values over a freshly read NetworkSettingModel and tells other
 * settings code that the system settings changed. The save runs under NotifySettingsAssistant's
 * shared semaphore, so it does not overlap other database access that waits on the same semaphore.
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
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The network page of the communication settings: the HTTP and FTP proxies (the network settings of
    /// the database). An address may be left empty (no proxy); a port must be 1 to 65535.
    /// </summary>
    public partial class CommInnerBasic : UserControl
    {
        private const int ADDRESS_MAX_LENGTH = 255;
        /// <summary>
        /// Five characters hold the largest port number, 65535.
        /// </summary>
        private const int PORT_MAX_LENGTH = 5;

        /// <summary>Creates the page and reads the network settings; only an administrator can save.</summary>
        public CommInnerBasic()
        {
            InitializeComponent();

            NetworkSettingModel network = new NetworkSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetNetworkInfoSetting(ref network);
            textHttpProxyAddress.Text = network.HttpProxyAddress;
            textHttpProxyPort.Text = network.HttpProxyPortNo.ToString(CultureInfo.InvariantCulture);
            textFtpProxyAddress.Text = network.FtpProxyAddress;
            textFtpProxyPort.Text = network.FtpProxyPortNo.ToString(CultureInfo.InvariantCulture);

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            // Only the button's state is set here; the save handler checks the flag again.
            SaveBtn.IsEnabled = user.AdminFlag != 0;
        }

        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Awaited before the try, so the finally releases only a slot that was actually taken.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                UserDataModel user = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
                // Checked again at save time, because the user's rights in the database may differ
                // from when the page was built.
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    return;
                }

                bool valid = Check(textHttpProxyAddress, new CheckProxyAddress(textHttpProxyAddress.Text, 0, ADDRESS_MAX_LENGTH));
                // &= is used rather than &&, so every Check runs even after a failure and each bad
                // box is marked red in one pass.
                valid &= Check(textHttpProxyPort, new CheckHttpPortNo(textHttpProxyPort.Text, 1, PORT_MAX_LENGTH));
                valid &= Check(textFtpProxyAddress, new CheckProxyAddress(textFtpProxyAddress.Text, 0, ADDRESS_MAX_LENGTH));
                valid &= Check(textFtpProxyPort, new CheckHttpPortNo(textFtpProxyPort.Text, 1, PORT_MAX_LENGTH));
                if (!valid)
                {
                    MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return;
                }

                NetworkSettingModel network = new NetworkSettingModel();
                // The settings are read again and only the four proxy fields are replaced, so the
                // other network fields keep their stored values.
                ASDBRemoteObjectManager.Instance.ASDB.GetNetworkInfoSetting(ref network);
                network.HttpProxyAddress = textHttpProxyAddress.Text;
                network.HttpProxyPortNo = int.Parse(textHttpProxyPort.Text, CultureInfo.InvariantCulture);
                network.FtpProxyAddress = textFtpProxyAddress.Text;
                network.FtpProxyPortNo = int.Parse(textFtpProxyPort.Text, CultureInfo.InvariantCulture);
                ASDBRemoteObjectManager.Instance.ASDB.UpdateNetworkInfo(network);

                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, Window.GetWindow(this));
                dialog.ShowDialog();

                // Raised only after the user closes the confirmation dialog, while the semaphore
                // is still held.
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
                MasterWindow._dbUnsyncFlg = true;
            }
            finally
            {
                // Runs on every exit, including the early returns for a non-administrator or bad
                // input and any exception.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>Marks the box red when its text is refused.</summary>
        private static bool Check(TextBox box, CheckInputString check)
        {
            if (check.CheckInputData())
            {
                // ClearValue drops the red brush, so the box falls back to its styled background
                // instead of a fixed colour.
                box.ClearValue(BackgroundProperty);
                return true;
            }
            box.Background = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;
            return false;
        }
    }
}
