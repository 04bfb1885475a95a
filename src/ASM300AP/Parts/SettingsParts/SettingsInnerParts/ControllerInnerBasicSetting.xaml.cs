/*
 * Lets an administrator switch an outer interface on or off and set its port, storing both as
 * integer registry values under "ASM300_Setting". The constructor loads the stored values into the
 * switch and port box through Initialization, and disables the set button for a user whose
 * AdminFlag is 0. The set button's handler holds NotifySettingsAssistant's shared database
 * semaphore from start to end. While holding it, the handler checks the admin flag again,
 * validates the port and colours the box, writes and saves the registry values, notifies listeners
 * of a Controller change and shows a saved-and-restart message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.GuiLib;

#pragma warning disable 1591

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// ControllerInnerBasicSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ControllerInnerBasicSetting : UserControl
    {
        /// <summary>
        /// Normal background of the port box, read once here so CheckOuterInterfaceTextInfo can put
        /// it back after an earlier failure had set the error brush.
        /// </summary>
        Brush _baseBackgroundBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ControllerInnerBasicSetting()
        {
            InitializeComponent();

            // 初期化
            Initialization();
            
            // 管理者以外の場合ボタン操作不可
            UserDataModel userInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            // Only a flag of exactly 0 disables the button; any other value leaves it enabled.
            if (userInfo.AdminFlag == 0)
            {
                btnSet.IsEnabled = false;
            }
        }

        #region イベントハンドラ

        /// <summary>
        /// The semaphore is awaited before any database or registry access, so this save does not
        /// overlap other code that uses the same semaphore.
        /// </summary>
        private async void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // Semaphore取得（解放はfinallyで実施）
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            
            try
            {
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
                // The flag is read again at click time, and a user whose flag is 0 is stopped
                // before any registry value is written.
                if (userInfo.AdminFlag == 0)
                {
                    System.Windows.MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008,
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006,
                              MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                // Becomes 1 only when the switch is on and the port passes validation; it is
                // stored as the OuterInterface value.
                int value = 0;

                if (this.swBtnUseOutSideIF.IsChecked == true)
                {
                    // A failed check returns before any write, so neither the stored switch state
                    // nor the port changes.
                    if (!CheckOuterInterfaceTextInfo())
                    {
                        System.Windows.MessageBox.Show(MainAPResource.COM_MSG_TEXT_OUTOFUSE, "",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    value = 1;
                    int port;
                    // The port is written only while the switch is on, so turning the interface
                    // off keeps the previously stored port.
                    int.TryParse(portNumber.Text, out port);
                    RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "OuterInterfacePort", port);
                }
                else
                {
                    value = 0;
                }

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "OuterInterface", value);
                // One save after both Set calls persists the switch value and the port together.
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");

                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Controller);

                var owner = Window.GetWindow(this);
                var msgBox = new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_SAVED_AND_RESTART, SettingMessageResource.COM_MSG_TITLE_SAVED_AND_RESTART, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, owner);
                msgBox.ShowDialog();
            }
            finally
            {
                // Released in finally so the early returns and any exception still free the
                // semaphore for other waiters.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// Uses only the switch state and ignores its arguments, so Initialization can call it with
        /// null.
        /// </summary>
        private void swBtnUseOutSideIF_CheckChanged(object sender, RoutedEventArgs e)
        {
            if (this.swBtnUseOutSideIF.IsChecked == true)
            {
                portNumber.IsEnabled = true;
            }
            else
            {
                portNumber.IsEnabled = false;
            }
        }

        private void PortNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool ret = false;
            // Tests the text as it would be with the typed characters appended, e.g. "8080" + "1"
            // gives "80801", five digits, so it is accepted; a further "2" makes six characters
            // and is blocked, and "80a" fails the parse and is blocked.
            string input = portNumber.Text + e.Text;
            int res;
            // 5文字まで数値
            if (int.TryParse(input, out res))
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
            // Five digits cover ports up to 65535, and larger five-digit numbers such as 99999
            // also get past this filter.
            if (input.Length > 5)
            {
                ret = true;
            }
            // Setting Handled to true stops the typed text from reaching the box.
            e.Handled = ret;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Copies the stored registry values into the controls; a stored OuterInterface of 1 turns
        /// the switch on, and any other value turns it off.
        /// </summary>
        private void Initialization()
        {
            // 保存されている情報を設定
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "OuterInterface") == 1)
            {
                swBtnUseOutSideIF.IsChecked = true;
            }
            else
            {
                swBtnUseOutSideIF.IsChecked = false;
            }
            // Called directly so the port box's enabled state matches the switch value just
            // loaded.
            swBtnUseOutSideIF_CheckChanged(null, null);

            int port = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "OuterInterfacePort");
            // A stored port of 0 is shown as an empty box instead of "0".
            if (port.Equals(0))
            {
                portNumber.Text = "";
            }
            else
            {

                portNumber.Text = port.ToString("d");
            }
        }

        /// <summary>
        /// Inputチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckOuterInterfaceTextInfo()
        {
            bool flg = true;
            Brush errorBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;
            // The current text is checked by CheckOuterInterfaceHttpPortNo, created with the
            // arguments 1 and 5.
            CheckInputString checkString = new CheckOuterInterfaceHttpPortNo(portNumber.Text, 1, 5);
            if (!checkString.CheckInputData())
            {
                flg = false;
                // The error colour stays until a later check passes.
                portNumber.Background = errorBrush;
            }
            else
            {
                portNumber.Background = _baseBackgroundBrush;
            }

            return flg;
        }

        #endregion
    }
}
