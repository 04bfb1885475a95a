/*
 * Displays nine on/off switches for operator-screen options, loads them from the "ASM300_Setting"
 * registry section through the remote registry object, and writes them back when Save is clicked.
 * On construction, InitializeSetting hides rows by lineup and edition, sets each switch from its
 * stored integer, and KeepInitValue records those states as a baseline. CheckInitValue compares
 * the current switches with the baseline, bolds the label of each changed option, sets bInitValue
 * when any differ, and raises a SystemUpdateCheck notification so other code can ask
 * SettingUpdateCheck whether there are unsaved edits. Saving holds a shared database semaphore,
 * re-checks admin rights, writes every switch as 1 or 0, saves the section, notifies listeners and
 * takes a fresh baseline.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    public partial class SystemInnerGUI : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Baseline of each switch's checked state, taken by KeepInitValue; CheckInitValue compares
        /// the live switches against these nine values.
        /// </summary>
        private bool swBtnOpeMonitorIsChecked;
        private bool swBtnLogoIsChecked;
        private bool swBtnPanelIsChecked;
        private bool swBtnAlarmIsChecked;
        private bool swBtnEquipmentIsChecked;
        private bool swBtnNetworkIsChecked;
        private bool swBtnCameraNameIsChecked;
        private bool swBtnMapPreviewIsChecked;
        private bool swBtnCameraBorderIsChecked;
        /// <summary>
        /// True when at least one switch differs from its baseline as of the last CheckInitValue;
        /// cleared by KeepInitValue and SettingUpdateCheckClear.
        /// </summary>
        private bool bInitValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SystemInnerGUI()
        {
            // InitializeComponent must run first, because InitializeSetting reads and writes the
            // named controls it creates.
            InitializeComponent();
            this.InitializeSetting();

            // ユーザ情報を取得
            UserDataModel user = null;
            // GetUserInfo fills user through the ref argument, and the AdminFlag test reads it.
            // Only an AdminFlag of exactly 0 disables saving; any other value leaves the button
            // enabled.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            // 管理者権限を持っていないユーザーだったら編集ボタンを押せなくする
            if (user.AdminFlag == 0)
            {
                // Only the button is disabled here; SaveBtn_Click repeats the rights check before
                // writing anything.
                this.SaveBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Saveクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // セマフォでDBアクセスをロック
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // The try starts after WaitAsync completes, so the finally releases only a semaphore
            // this handler holds, on every exit, including the non-admin return and any exception
            // from the registry calls.
            try
            {
                // ユーザ情報を取得
                UserDataModel user = null;
                // Rights are read again at click time, so a change to the user's admin flag since
                // the panel was built is honoured.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
                // 管理者権限を持っていないユーザーだったらメッセージを表示して保存しない
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008,
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    // Returning here skips every registry write; the finally block still releases
                    // the semaphore.
                    return;
                }

                // オペレーター画面の環境設定(動体検知監視起動)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "OpeStartMonitor", SwitchButtonCheck(swBtnOpeMonitor));
                // オペレーター画面の環境設定(Logo表示)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "Logo", SwitchButtonCheck(swBtnLogo));
                // オペレーター画面の環境設定(操作パネルバー表示)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "PanelBar", SwitchButtonCheck(swBtnPanel));
                // When the panel bar is switched off, the close flags are set on the in-memory
                // operator and live-view data as well. Live2Data to Live4Data may be null and are
                // skipped then. Switching the bar on does not clear these flags here.
                if (!this.swBtnPanel.IsChecked)
                {
                    RegistryAssistant.Instance.OpeData.ControlPanelCloseFlag = true;
                    RegistryAssistant.Instance.Live1Data.LiveCtrlPanelCloseFlag = true;
                    if (null != RegistryAssistant.Instance.Live2Data)
                    {
                        RegistryAssistant.Instance.Live2Data.LiveCtrlPanelCloseFlag = true;
                    }
                    if (null != RegistryAssistant.Instance.Live3Data)
                    {
                        RegistryAssistant.Instance.Live3Data.LiveCtrlPanelCloseFlag = true;
                    }
                    if (null != RegistryAssistant.Instance.Live4Data)
                    {
                        RegistryAssistant.Instance.Live4Data.LiveCtrlPanelCloseFlag = true;
                    }
                }
                // オペレーター画面の環境設定(アラームが発生したら、ログを自動的閲覧する)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "AlarmLog", SwitchButtonCheck(swBtnAlarm));
                // オペレーター画面の環境設定(機器の障害が発生したら、ログを自動的閲覧する)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "EquipmentErrorLog", SwitchButtonCheck(swBtnEquipment));
                // オペレーター画面の環境設定(ネットワークの障害が発生したら、ログを自動的閲覧する)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "NetworkErrorLog", SwitchButtonCheck(swBtnNetwork));
                // オペレーター画面の環境設定(カメラ名称表示)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "CameraNameDisplay", SwitchButtonCheck(swBtnCameraName));
                // オペレーター画面の環境設定(地図のサムネイルプレビュー)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "MapPreview", SwitchButtonCheck(swBtnMapPreview));
                // オペレーター画面の環境設定(カメラ表示枠)
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "CameraBorder", SwitchButtonCheck(swBtnCameraBorder));

                // 保存
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");

                // 保存完了のダイアログを表示する
                Window window = Window.GetWindow(this);
                // The dialog is given the hosting window, and ShowDialog blocks until the user
                // closes it, so the notification, the sync flag and the baseline reset happen only
                // afterwards, while the semaphore is still held.
                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, window);
                dialog.ShowDialog();

                // 設定変更を通知
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
                //I/F4 DB未同期データ連携
                MasterWindow._dbUnsyncFlg = true;
                // Clearing and then taking a new baseline makes the saved values the reference:
                // CheckInitValue then finds no difference and sets bInitValue to false.
                this.SettingUpdateCheckClear();
                this.KeepInitValue();
            }
            finally
            {
                // Released in finally so that a failure while saving cannot leave other database
                // users waiting on the semaphore.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 環境設定画面の初期化
        /// </summary>
        private void InitializeSetting()
        {
            // AlarmSLの場合
            if (Lorvolin.Bus.Asx.FW.Common.ConstantManager.LineupValue.AlarmSL == ConstantManager.Lineup)
            {
                // 監視起動/Logo表示/操作パネルバーを非表示
                textOpeMonitor.Visibility = Visibility.Collapsed;
                // Collapsing only hides these rows; the hidden switches are still loaded below and
                // still written on save.
                textLogo.Visibility = Visibility.Collapsed;
                textPanel.Visibility = Visibility.Collapsed;
                swBtnOpeMonitor.Visibility = Visibility.Collapsed;
                swBtnLogo.Visibility = Visibility.Collapsed;
                swBtnPanel.Visibility = Visibility.Collapsed;
            }

            // PRJ and SP share one branch that hides the panel-bar row; Japan hides the
            // camera-name, map-preview and camera-border grids; any other edition shows every row.
            // Visibility changes only, so the values are loaded and saved in every edition.
            switch (ConstantManager.Edition)
            {
                // PRJ
                case ConstantManager.EditionType.PRJ:
                // SP
                case ConstantManager.EditionType.SP:
                    // 操作パネルバー文字列、スイッチを非表示
                    textPanel.Visibility = Visibility.Collapsed;
                    swBtnPanel.Visibility = Visibility.Collapsed;
                    break;
                //Japan
                case ConstantManager.EditionType.Japan:
                    //カメラ名称/地図プレビュー/カメラ枠線ボタン非表示
                    gridCameraName.Visibility = Visibility.Collapsed;
                    gridMapPreview.Visibility = Visibility.Collapsed;
                    gridMapBorder.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }

            // 操作画面の監視起動設定
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "OpeStartMonitor"))
            {
                // Only a stored 0 means off. Any other value, such as 2 or -1, turns the switch
                // on, and a later save writes it back as 1.
                this.swBtnOpeMonitor.IsChecked = false;
            }
            else
            {
                this.swBtnOpeMonitor.IsChecked = true;
            }
            // Logo表示設定
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "Logo"))
            {
                this.swBtnLogo.IsChecked = false;
            }
            else
            {
                this.swBtnLogo.IsChecked = true;
            }
            // 操作画面の操作パネルバー表示設定
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "PanelBar"))
            {
                this.swBtnPanel.IsChecked = false;
            }
            else
            {
                this.swBtnPanel.IsChecked = true;
            }
            // 警告が発生したら、ログを自動的閲覧
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "AlarmLog"))
            {
                this.swBtnAlarm.IsChecked = false;
            }
            else
            {
                this.swBtnAlarm.IsChecked = true;
            }
            // 機器の障害が発生したら、ログを自動的閲覧
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "EquipmentErrorLog"))
            {
                this.swBtnEquipment.IsChecked = false;
            }
            else
            {
                this.swBtnEquipment.IsChecked = true;
            }
            // ネットワークが障害が発生したら、ログを自動的閲覧
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "NetworkErrorLog"))
            {
                this.swBtnNetwork.IsChecked = false;
            }
            else
            {
                this.swBtnNetwork.IsChecked = true;
            }
            // カメラ名称表示
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "CameraNameDisplay"))
            {
                this.swBtnCameraName.IsChecked = false;
            }
            else
            {
                this.swBtnCameraName.IsChecked = true;
            }
            // 地図のサムネイルプレビュー
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "MapPreview"))
            {
                this.swBtnMapPreview.IsChecked = false;
            }
            else
            {
                this.swBtnMapPreview.IsChecked = true;
            }
            // オペレーター画面の環境設定(カメラ表示枠)
            if (0 == RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "CameraBorder"))
            {
                this.swBtnCameraBorder.IsChecked = false;
            }
            else
            {
                this.swBtnCameraBorder.IsChecked = true;
            }
            // The baseline is taken after all switches are loaded, so the stored state counts as
            // unchanged: every label starts normal weight, bInitValue is false, and a
            // SystemUpdateCheck notification is raised.
            this.KeepInitValue();
        }

        /// <summary>
        /// スイッチボタンチェック時の値取得
        /// </summary>
        /// <param name="switchButton"></param>
        /// <returns></returns>
        private int SwitchButtonCheck(SwitchButton switchButton)
        {
            // Converts the switch to the integer form the registry holds: 1 when checked, 0
            // otherwise, matching the zero test InitializeSetting uses when reading.
            int ret = 0;
            if (true == switchButton.IsChecked)
            {
                ret = 1;
            }
            return ret;
        }
        /// <summary>
        /// Reports whether unsaved changes were found by the most recent CheckInitValue; it does
        /// not compare the switches itself.
        /// </summary>
        public bool SettingUpdateCheck()
        {
            return this.bInitValue;
        }
        /// <summary>
        /// Resets the flag and all nine labels without taking a new baseline or sending a
        /// notification, so switches that still differ from the old baseline are bolded again at
        /// the next CheckInitValue.
        /// </summary>
        public void SettingUpdateCheckClear()
        {
            this.bInitValue = false;
            this.textOpeMonitor.FontWeight = FontWeights.Normal;
            this.textLogo.FontWeight = FontWeights.Normal;
            this.textPanel.FontWeight = FontWeights.Normal;
            this.textBtnAlarm.FontWeight = FontWeights.Normal;
            this.textBtnEquipment.FontWeight = FontWeights.Normal;
            this.textBtnNetwork.FontWeight = FontWeights.Normal;
            this.textBtnCameraName.FontWeight = FontWeights.Normal;
            this.textBtnMapPreview.FontWeight = FontWeights.Normal;
            // オペレーター画面の環境設定(カメラ表示枠)
            this.textBtnCameraBorder.FontWeight = FontWeights.Normal;
        }
        /// <summary>
        /// Records the current switch states as the new reference point for change detection.
        /// </summary>
        private void KeepInitValue()
        {
            this.swBtnOpeMonitorIsChecked = this.swBtnOpeMonitor.IsChecked;
            this.swBtnLogoIsChecked = this.swBtnLogo.IsChecked;
            this.swBtnPanelIsChecked = this.swBtnPanel.IsChecked;
            this.swBtnAlarmIsChecked = this.swBtnAlarm.IsChecked;
            this.swBtnEquipmentIsChecked = this.swBtnEquipment.IsChecked;
            this.swBtnNetworkIsChecked = this.swBtnNetwork.IsChecked;
            this.swBtnCameraNameIsChecked = this.swBtnCameraName.IsChecked;
            this.swBtnMapPreviewIsChecked = this.swBtnMapPreview.IsChecked;
            this.swBtnCameraBorderIsChecked = this.swBtnCameraBorder.IsChecked;
            // The flag is cleared and then recomputed by CheckInitValue, which also refreshes the
            // label weights and notifies listeners.
            this.bInitValue = false;
            this.CheckInitValue();
        }

        /// <summary>
        /// Each label becomes UltraBold when its switch differs from the baseline. Example: Logo is
        /// loaded as on, the user turns it off, so true differs from false and textLogo turns bold
        /// and bInitValue becomes true; turning it back on restores normal weight, and bInitValue
        /// is false again if no other switch differs.
        /// </summary>
        private void CheckInitValue()
        {
            this.textOpeMonitor.FontWeight = (this.swBtnOpeMonitorIsChecked == this.swBtnOpeMonitor.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textLogo.FontWeight = (this.swBtnLogoIsChecked == this.swBtnLogo.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textPanel.FontWeight = (this.swBtnPanelIsChecked == this.swBtnPanel.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textBtnAlarm.FontWeight = (this.swBtnAlarmIsChecked == this.swBtnAlarm.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textBtnEquipment.FontWeight = (this.swBtnEquipmentIsChecked == this.swBtnEquipment.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textBtnNetwork.FontWeight = (this.swBtnNetworkIsChecked == this.swBtnNetwork.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textBtnCameraName.FontWeight = (this.swBtnCameraNameIsChecked == this.swBtnCameraName.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            this.textBtnMapPreview.FontWeight = (this.swBtnMapPreviewIsChecked == this.swBtnMapPreview.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            // オペレーター画面の環境設定(カメラ表示枠)
            this.textBtnCameraBorder.FontWeight = (this.swBtnCameraBorderIsChecked == this.swBtnCameraBorder.IsChecked) ? FontWeights.Normal : FontWeights.UltraBold;
            // The flag is derived from the label weights just set, which keeps the bold labels and
            // the reported state in step.
            if ((this.textOpeMonitor.FontWeight == FontWeights.UltraBold) ||
                (this.textLogo.FontWeight == FontWeights.UltraBold) ||
                (this.textPanel.FontWeight == FontWeights.UltraBold) ||
                (this.textBtnAlarm.FontWeight == FontWeights.UltraBold) ||
                (this.textBtnEquipment.FontWeight == FontWeights.UltraBold) ||
                (this.textBtnNetwork.FontWeight == FontWeights.UltraBold) ||
                (this.textBtnCameraName.FontWeight == FontWeights.UltraBold) ||
                (this.textBtnMapPreview.FontWeight == FontWeights.UltraBold) ||
                // オペレーター画面の環境設定(カメラ表示枠)
                (this.textBtnCameraBorder.FontWeight == FontWeights.UltraBold)
                )
            {
                this.bInitValue = true;
            }
            else
            {
                this.bInitValue = false;
            }
            // The notification is raised on every check, whether or not anything changed, so
            // listeners must read SettingUpdateCheck rather than treat the event itself as a
            // change.
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.SystemUpdateCheck);

        }

        /// <summary>
        /// Overload with the routed-event signature so it can be attached as a handler to switch
        /// events; it just runs the parameterless comparison.
        /// </summary>
        private void CheckInitValue(object sender, RoutedEventArgs e)
        {
            this.CheckInitValue();
        }
    }
}
