/*
 * Handles session-level chores for the main window: the idle auto-logoff timer, concurrent license
 * checks against the CAL server, resuming area images and alarm dialogs, and shutting everything
 * down on a reboot request. In HS mode it also tracks whether the master DB matches the edited
 * settings. It does this through static flags that the tab selection handler reads and that the
 * error-message helpers and a confirmed save change. The same handler and
 * dbSyncCheckTimerStartStop pause the DB sync check timer while the settings or search screen is
 * shown. On a reboot, CloseAllTabsForReboot stops the helper processes and closes the tabs, and
 * ShowRebootMessage saves the window state and blocks input until the user answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;

using MahApps.Metro.Controls;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// MasterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : MetroWindow, System.Windows.Forms.IWin32Window
    {
        #region 定数

        /// <summary>
        /// フルスクリーン表示かどうかを取得・設定するDependencyPropertyです。
        /// </summary>
        public static readonly DependencyProperty IsFullscreenModeProperty = DependencyProperty.Register(
            "IsFullscreenMode",
            typeof(bool),
            typeof(MasterWindow),
            new PropertyMetadata(false));

        //範囲指定の警告機能について
        private static int ProgressCount = 0;   //プログレスバー表示状態制御用
        #endregion

        #region フィールド

        //HSモード用、マスタDB同期チェックタイマー
        private static System.Timers.Timer _DBSyncCheckTimer = null;

        // ●16.08.11 キャッシュ用のマスタDBパス
        private static string _masterDBpath = ConstantManager.Instance.GetAsString("CSVFilePath") + "\\masterDB.bak";

        /// <summary>
        /// Set to true when the user cancels the save prompt on leaving the settings tab. While it
        /// is true that prompt is not shown again, and nothing in this part sets it back to false.
        /// </summary>
        public static bool _updateCancel = false;   //マスタDB処理キャンセルフラグ
        public static bool _masterSaving = false;   //マスタDB保存中フラグ
        /// <summary>
        /// When true in HS mode, leaving the settings tab asks whether to save, and entering it
        /// shows the warning style. A confirmed save sets it back to false.
        /// </summary>
        public static bool _dbUnsyncFlg = false;    //マスタDB参照・設定不一致フラグ
        /// <summary>
        /// Set by dispProcErrorMessage and dispProcErrorMessageAny when mode is 1. Entering the
        /// settings tab while it is true gives the maintenance tab the warning style.
        /// </summary>
        public static bool _dbsyncErr = false;    //マスタDB同期エラーフラグ

        private static bool _checkSearchEquipment = false;  // 検索対象の機器有無
        private static bool _checkEquipment = false;        // 設定(OP)対象の機器有無
        private static bool _checkMapEquipment = false;     // マップ対象の機器有無

        #endregion

        #region メソッド   

        /// <summary>
        /// Timerのセットを行います
        /// </summary>
        public void SetAutoLogoff()
        {
            APLog.PrintEx("ASM300", Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug, "Start");

            // Stopping first lets each call restart the idle measurement. An AutoLogoff value of 0
            // leaves the timer stopped.
            if (_autoLogoffTimer != null)
            {
                _autoLogoffTimer.Stop();
            }

            // 0にて、AutoLogoff無効
            if (RegistryAssistant.Instance.AutoLogoff != 0)
            {
                // イベント処理
                // マウスの位置情報取得
                _prevMousePoint = System.Windows.Forms.Cursor.Position;
                // 日時取得
                _prevDateTime = DateTime.Now;

                // The timer is created once and then reused. The Tick handler is attached only at
                // creation, so repeated calls never subscribe AutoLogoffTimer_Tick twice.
                if (_autoLogoffTimer == null)
                {
                    _autoLogoffTimer = new System.Windows.Threading.DispatcherTimer();
                    // Ticks once a second on the UI thread's dispatcher.
                    _autoLogoffTimer.Interval = new System.TimeSpan(0, 0, 1);
                    _autoLogoffTimer.Tick += this.AutoLogoffTimer_Tick;
                }
                // The cursor position and time were captured just before this, so the idle period
                // counts from this call.
                _autoLogoffTimer.Start();
            }
        }

        /// <summary>
        /// コンカレントライセンス確認処理
        /// </summary>
        /// <param name="retryCount">リトライ回数</param>
        /// <param name="userRetrySleep">サーバーがBusy中の場合リトライするかどうか</param>
        /// <param name="isLicenseUse">使用ライセンスを確認するかどうか</param>
        /// <param name="isIdentifier">識別子でチェックするかどうか</param>
        /// <returns></returns>
        public HttpStatusCode? ConnectionCalServer(int retryCount, bool userRetrySleep, bool isLicenseUse, bool isIdentifier)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            // Without a CAL login there is no server to ask, so the method returns null. An
            // exception below also yields null, so callers cannot tell these two cases apart from
            // the return value.
            if (this.CalLogin != CalLoginState.Login)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Not login.");
                return null;
            }
            
            // Stays null unless Send returns normally.
            var ret = default(HttpStatusCode?);

            try
            {
                HttpConnection httpConnection = null;

                // CALサーバー情報を取得
                var sysSetting = new SystemSettingModel();
                // The system settings supply the HTTP proxy address and port. Each CAL server
                // entry decides through IsProxy whether that proxy is used.
                ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref sysSetting);

                List<CalServerSettingModel> calSetting = null; 
                // The list is filled through the ref argument. The loop then picks the entry whose
                // ID equals the login CAL server ID held in the operation data; if no entry
                // matches, httpConnection is still null when it is handed to Send.
                ASDBRemoteObjectManager.Instance.ASDB.GetCalSetting(ref calSetting);
                foreach (var cal in calSetting)
                {
                    if (cal.CalServerID == RegistryAssistant.Instance.OpeData.LoginCalServerID)
                    {
                        // Uses Basic authentication with the server's user name. The password and
                        // a fixed key string are each passed through SecureStringConverter.Encode
                        // first.
                        httpConnection = new HttpConnection(
                            cal.IpAddress,
                            cal.PortNo,
                            sysSetting.HttpProxyAddress,
                            sysSetting.HttpProxyPortNo,
                            cal.IsProxy,
                            cal.UserName,
                            SecureStringConverter.Encode(cal.Password),
                            true,
                            true,
                            SecureStringConverter.Encode("ENCRYPT_KEY_PLACEHOLDER"),
                            HttpConnection.AuthenticationType.Basic);
                        // The first matching entry wins, and any later entry with the same ID is
                        // ignored.
                        break;
                    }
                }

                // CALサーバーに確認
                ret = ConcurrentAccessLicenseCgiSender.Send( httpConnection, retryCount, userRetrySleep, isLicenseUse, isIdentifier);
            }
            catch (Exception ex)
            {
                // Failures here, including those from the remote settings calls, are logged at
                // Debug level only, and the method returns whatever ret holds.
                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error:" + ex);
            }

            // The result is logged on every path past the login check, including after an
            // exception.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Result:" + ret);

            return ret;
        }

        /// <summary>
        /// 全タブのエリア画像通知を再開し、アラームダイアログを表示する
        /// </summary>
        private void ResumeAreaImages()
        {
            // Only operation tabs and live tabs own a LiveIP assistant; other tab types are
            // skipped. AreaImageNty(true) turns area image notification back on for each of them.
            foreach (object item in this.Tab_Dragablez.Items)
            {
                if (item is OperationTabItem)
                {
                    (item as OperationTabItem).OperationTabItemContent.LiveIPAssist.WcfCtl.AreaImageNty(true);
                }
                else if (item is LiveTabItem)
                {
                    (item as LiveTabItem).LiveTabItemContent.LiveIPAssist.WcfCtl.AreaImageNty(true);
                }
            }

            // Once notifications are resumed, every alarm dialog is made visible again.
            this.AlarmEventControl.SetAllAlarmDialogVisibility(Visibility.Visible);
        }

        /// <summary>
        /// ウィンドウをアクティブにしてフォーカスを設定するイベントハンドラ
        /// </summary>
        private void OnActivateWindowRequested(object sender, System.EventArgs e)
        {
            // Activate brings the window to the foreground, and Focus then gives it keyboard
            // focus.
            this.Activate();
            this.Focus();
        }

        /// <summary>
        /// 全タブのエリア画像通知を再開し、アラームダイアログを表示する
        /// </summary>
        private void ResumeAreaImagesOnRestore()
        {
            // Runs the same steps as ResumeAreaImages: area image notification is resumed for the
            // operation and live tabs only.
            foreach (object item in this.Tab_Dragablez.Items)
            {
                if (item is OperationTabItem)
                {
                    (item as OperationTabItem).OperationTabItemContent.LiveIPAssist.WcfCtl.AreaImageNty(true);
                }
                else if (item is LiveTabItem)
                {
                    (item as LiveTabItem).LiveTabItemContent.LiveIPAssist.WcfCtl.AreaImageNty(true);
                }
            }

            // The alarm dialogs are shown again only after all tabs have resumed.
            this.AlarmEventControl.SetAllAlarmDialogVisibility(Visibility.Visible);
        }

        /// <summary>
        /// フォームをアクティブにする
        /// </summary>
        private void ActivateAndFocus()
        {
            this.Activate();
            this.Focus();
        }

        /// <summary>
        /// 画面を復旧する
        /// </summary>
        private void RestoreWindowStyle()
        {
            // Restores the default resize mode and window style before the state change, so the
            // restored state is shown with normal chrome.
            this.ResizeMode = DEFAULT_RESIZE_MODE;
            this.WindowStyle = DEFAULT_WINDOW_STYLE;
            // Going through Normal makes the assignment of the saved state a real change.
            // Assigning _prevWindowState alone would do nothing if the window already held that
            // value, for example Maximized.
            this.WindowState = WindowState.Normal;
            this.WindowState = _prevWindowState;
        }

        /// <summary>
        /// コンカレントチェック
        /// </summary>
        private void CheckConcurrentLicense()
        {
            // Passes the configured retry count, retries while the server is busy, skips the
            // license-use check and checks by identifier. The returned status is discarded.
            ConnectionCalServer(ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
        }

        /// <summary>
        /// リブート時に子プロセスを停止し、全タブを閉じる
        /// </summary>
        private void CloseAllTabsForReboot()
        {
            APLog.Print("ASM300", APLog.LogLevel.Debug, "CalReboot() Sub process kill start.");
            // 子プロセスを強制停止
            StopExternalApplication("FileConversionName", "FileConversionWaitTime", true);
            // Both helper processes are stopped with directlyTerminate set to true, after the wait
            // time configured for each one.
            StopExternalApplication("HeatmapName", "HeatmapWaitTime", true);

            // タブを閉じる
            APLog.Print("ASM300", APLog.LogLevel.Debug, "CalReboot() Tab close start.");
            // Walks every open WPF window, not just this one, so tabs held in child windows are
            // closed too.
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                // The try is inside the loop, so a failure in one window is logged and the
                // remaining windows are still processed.
                try
                {
                    MasterWindow work = window as MasterWindow;
                    // Main windows and child windows are handled the same way, through their own
                    // Tab_Dragablez.
                    if (work != null)
                    {
                        foreach (object item in work.Tab_Dragablez.Items)
                        {
                            AsmTabItem tabitem = item as AsmTabItem;
                            if (tabitem != null)
                            {
                                // Each AsmTabItem runs ExecTabClosing(false) and then
                                // ExecParentClosing. Items of other types are left alone.
                                tabitem.ExecTabClosing(false);
                                tabitem.ExecParentClosing();
                            }
                        }
                    }
                    ChildWindow cwork = window as ChildWindow;
                    if (cwork != null)
                    {
                        foreach (object item in cwork.Tab_Dragablez.Items)
                        {
                            AsmTabItem tabitem = item as AsmTabItem;
                            if (tabitem != null)
                            {
                                tabitem.ExecTabClosing(false);
                                tabitem.ExecParentClosing();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    APLog.Print("ASM300", APLog.LogLevel.Error, "CalReboot() Error:" + ex);
                }
            }

        }

        /// <summary>
        /// リブート時のメッセージを表示する
        /// </summary>
        private void ShowRebootMessage()
        {
            // クライアント終了
            try
            {
                // Writes the window state first, so it is saved even if the message box below
                // fails.
                WindowStateAssistant.WriteWindowStateInfo();

                // ●17.07.03 ライセンスコンフリクト再発対応
                // 優先度低でアプリケーションが終了されていることがあるので
                // ウィンドウがなくなるのを確認する
                foreach (var win in System.Windows.Application.Current.Windows)
                {
                    (win as Window).IsHitTestVisible = false;
                }

                // Every window has just stopped taking mouse input, so this modal message owned by
                // this window is the only thing the user can act on.
                var dlgMsg = new ASMMessageBox(Properties.Resources.CAL_0009,
                                               string.Empty,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Exclamation,
                                               MessageBoxResult.OK,
                                               this);

                // Blocks until OK is pressed. This method itself does not close the application.
                dlgMsg.ShowDialog();

            }
            catch (System.Exception ex)
            {
                APLog.Print("ASM300", APLog.LogLevel.Error, "CalReboot() Error:" + ex);
            }

        }

        /// <summary>
        /// マスタDB保存処理キャンセル
        /// </summary>
        private void MasterSaveCancel()
        {
            // DB更新キャンセル
            SMRemoteObjectManager.Instance.DBMaintenance.SaveDBDataCancel();
            // The remote DB save is cancelled first, then _wpd.cancel() is called.
            _wpd.cancel();
        }

        #region UI制御関数


        #region Live IP制御関数

        /// <summary>
        /// 外部アプリケーションを停止します
        /// </summary>
        /// <param name="name"></param>
        /// <param name="waitTime"></param>
        /// <param name="directlyTerminate"></param>
        private void StopExternalApplication(string name, string waitTime, bool directlyTerminate)
        {
            try
            {
                // name and waitTime are keys into ConstantManager, not values. The first resolves
                // to an executable path and the second to a wait time.
                string externalApp         = ConstantManager.Instance.GetAsString(name);
                int externalAppWaitTime    = ConstantManager.Instance.GetAsInt(waitTime);
                // Strips the folder and extension, so a configured "Tools\Conv.exe" becomes the
                // process name "Conv".
                var processName            = Path.GetFileNameWithoutExtension(externalApp);
                //外部アプリケーションを終了するだけではなく、待つ様に変更
                LimitedProcess.Stop(processName, externalAppWaitTime, directlyTerminate);
            }
            catch (Exception ex)
            {
                // Lookup or stop errors are logged at Debug level and swallowed, so a reboot
                // shutdown goes on to its next step.
                APLog.Print("MainForm", APLog.LogLevel.Debug, "StopExternalApplication() ★ex=" + ex.ToString());
            }
        }

        /// <summary>
        /// Live IPのCreated状態をチェックします
        /// </summary>
        /// <returns></returns>
        private bool CheckLiveMonitorLiveIpState()
        {
            // Starts as true. Any of the four live tabs that exists and is shown but has no
            // created Live IP makes the result false. For example, Live1 shown and created with
            // Live3 shown but not created gives false. Null or hidden tabs are ignored, so with no
            // live tab shown the result is true.
            bool ret = true;

            if (Live1TabItem != null)
            {
                if (Live1TabItem.LiveTabItemContent.IsShown)
                {
                    if (!Live1TabItem.LiveTabItemContent.IsLiveIpCreated)
                    {
                        ret = false;
                    }
                }
            }

            if (Live2TabItem != null)
            {
                if (Live2TabItem.LiveTabItemContent.IsShown)
                {
                    if (!Live2TabItem.LiveTabItemContent.IsLiveIpCreated)
                    {
                        ret = false;
                    }
                }
            }

            if (Live3TabItem != null)
            {
                if (Live3TabItem.LiveTabItemContent.IsShown)
                {
                    if (!Live3TabItem.LiveTabItemContent.IsLiveIpCreated)
                    {
                        ret = false;
                    }
                }
            }

            if (Live4TabItem != null)
            {
                if (Live4TabItem.LiveTabItemContent.IsShown)
                {
                    if (!Live4TabItem.LiveTabItemContent.IsLiveIpCreated)
                    {
                        ret = false;
                    }
                }
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// 編集したマスタDB設定値が他の画面に反映されているか
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tab_Dragablez_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only with HSMode equal to 1 does a tab change check master DB sync. The timer call
            // at the end tests the same setting, so in other modes this handler does nothing.
            if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            {
                /*ここから 1:設定画面から別画面への遷移の場合
                /  マスタ更新状態の確認 */
                foreach (var wk1 in e.RemovedItems)
                {
                    // Matches the removed tab by its type name as a string. The prompt appears
                    // only when the settings differ from the DB and the user has not already
                    // cancelled once.
                    if (wk1.GetType().Name == "SettingTabItem" && _dbUnsyncFlg == true && _updateCancel == false)
                    {
                        // 更新
                        Window owner = this;
                        var dlgMsg = new ASMMessageBox(Properties.SettingResource.USER_SETTING_PART_0009,
                                                    Properties.SettingResource.USER_SETTING_PART_0007,
                                                    MessageBoxButton.OKCancel,
                                                    MessageBoxImage.Question,
                                                    MessageBoxResult.Cancel);
                        // Window_Loaded is attached only while the dialog is shown and is detached
                        // again after it closes.
                        dlgMsg.Loaded += Window_Loaded;
                        dlgMsg.Owner = owner;
                        dlgMsg.DataContext = owner.DataContext;
                        var viewModel = owner.DataContext as AsmWindowViewModel;
                        if (viewModel != null)
                        {
                            // Scales the dialog by the view model's factors, for example 400 by
                            // 200 at ScaleX 1.5 and ScaleY 1.25 becomes 600 by 250.
                            dlgMsg.Width = dlgMsg.Width * viewModel.ScaleX;
                            dlgMsg.Height = dlgMsg.Height * viewModel.ScaleY;
                        }
                        dlgMsg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        dlgMsg.ShowActivated = true;
                        dlgMsg.ShowDialog();
                        if (dlgMsg.Result == MessageBoxResult.OK)
                        {
                            // After the save the maintenance tab returns to its normal style, and
                            // only then is the unsynced flag cleared.
                            masterSave();
                            (wk1 as SettingTabItem).SettingContent.MaintenanceTabItem.Style = (System.Windows.Style)Application.Current.Resources["SettingTabItemContainerStyle"];

                            _dbUnsyncFlg = false;
                        }
                        else // キャンセル処理
                        {
                            // Records the refusal so later tab changes do not ask again, and marks
                            // the maintenance tab with the warning style.
                            _updateCancel = true;

                            // "SettingTabItemWrnContainerStyle"
                            (wk1 as SettingTabItem).SettingContent.MaintenanceTabItem.Style = (System.Windows.Style)Application.Current.Resources["SettingTabItemWrnContainerStyle"];

                            //表示更新
                            int tabchange = Tab_Dragablez.SelectedIndex;
                            // Clearing the selection and then setting it back forces a redraw. It
                            // also re-enters this handler twice, and because _updateCancel is now
                            // true the prompt is not shown again.
                            Tab_Dragablez.SelectedIndex = -1;
                            Tab_Dragablez.SelectedIndex = tabchange;
                        }
                        dlgMsg.Loaded -= Window_Loaded;
                        dlgMsg = null;
                    }
                }

                /*ここから 2:設定画面以外から設定画面への遷移の場合
                /  マスタ更新、保存状態の確認 */
                foreach (var wk2 in e.AddedItems)
                {
                    // Entering the settings tab picks the warning style when the DB is unsynced or
                    // a sync error was recorded, and the normal style otherwise.
                    // SettingUpdateCheck then runs only if the maintenance part exists.
                    if (wk2.GetType().Name == "SettingTabItem")
                    {
                        if (_dbUnsyncFlg == true || _dbsyncErr == true)
                        {
                            (wk2 as SettingTabItem).SettingContent.MaintenanceTabItem.Style = (System.Windows.Style)Application.Current.Resources["SettingTabItemWrnContainerStyle"];
                        }
                        else
                        {
                            (wk2 as SettingTabItem).SettingContent.MaintenanceTabItem.Style = (System.Windows.Style)Application.Current.Resources["SettingTabItemContainerStyle"];
                        }
                        (wk2 as SettingTabItem).SettingContent._MaintenanceSettingPart?.SettingUpdateCheck();
                    }
                }
            }

            // 2016/05/04 DB状態監視タイマー処理を描きかえ
            dbSyncCheckTimerStartStop();

        }

        /// <summary>
        /// 操作画面のアクティブタイマー確認
        /// </summary>
        /// <returns></returns>
        private bool opeMoniTabActiveCheck()
        {
            bool actchkflg = false;

            try
            {
                Type activeType = null;

                // Reads the selection synchronously on the UI thread through Dispatcher.Invoke, so
                // the check can run from a non-UI thread.
                this.Dispatcher.Invoke(
                    () =>
                    {
                        activeType = Tab_Dragablez?.SelectedItem.GetType();
                    });

                // Only an operation tab gives true. With no selected item, the exception raised
                // inside Invoke is caught below and gives false.
                if (activeType.Name == "OperationTabItem")
                {
                    actchkflg = true;
                }
            }
            catch (Exception)
            {
                actchkflg = false;
            }

            return actchkflg;
        }

        /// <summary>
        /// DB同期タイマーのストップスタート処理
        /// </summary>
        public static void dbSyncCheckTimerStartStop()
        {
            // Public and static, so it needs no window instance. The timer is paused while either
            // the settings or the search screen is shown and is started otherwise; in HS mode
            // _DBSyncCheckTimer must already exist.
            if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            {
                //◇ 要望＃３２７対応
                //    設定画面で操作していたら警告チェック画面を上書きしない。
                //    サーチ画面から設定を変更すると、戻る際正常に復帰しない様に見える件については、影響は無いので対応しない方向とする。
                if (SettingContent.IsSettingShown || SearchContent.IsSearchShown)
                {
                    _DBSyncCheckTimer.Stop();
                }
                else
                {
                    _DBSyncCheckTimer.Start();
                }
            }
        }

        /// <summary>
        /// 例外時にタブを再表示して人工的に再描画
        /// </summary>
        /// <param name="mode"></param>
        private void dispProcErrorMessage(int mode)
        {
            // The message box blocks before anything is logged.
            System.Windows.MessageBox.Show(Properties.Resources.COMMON_0013, Properties.Resources.COMMON_0014,
                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);

            // Mode 1 means a save failure: the sync error flag is set and a save error is logged.
            // The tabs are then redrawn so the settings tab picks up the warning style. Any other
            // mode logs a load error only.
            if (mode == 1)
            {
                _dbsyncErr = true;
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
                //表示更新
                int tabchange = Tab_Dragablez.SelectedIndex;
                Tab_Dragablez.SelectedIndex = -1;
                Tab_Dragablez.SelectedIndex = tabchange;
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }

        }

        /// <summary>
        /// メッセージ不定型
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        private void dispProcErrorMessageAny(string msg, string title, int mode)
        {
            // Same flow as dispProcErrorMessage, but with text and title supplied by the caller.
            System.Windows.MessageBox.Show(msg, title,
                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);

            // As in dispProcErrorMessage, mode 1 sets _dbsyncErr, logs a save error and redraws
            // the tabs, while any other mode logs a load error.
            if (mode == 1)
            {
                _dbsyncErr = true;
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
                //表示更新
                int tabchange = Tab_Dragablez.SelectedIndex;
                Tab_Dragablez.SelectedIndex = -1;
                Tab_Dragablez.SelectedIndex = tabchange;
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }

        }

        #endregion

        #endregion

        #region 内部クラス

        /// <summary>
        /// AUX操作用の機器イベント引数
        /// </summary>
        public class MainApEquipmentAuxEventArgs : MainApEquipmentEventArgs
        {
            /// <summary>AUX番号</summary>
            private int _auxNo;
            /// <summary>AUX操作種別</summary>
            private bool _auxOperationType;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public MainApEquipmentAuxEventArgs(string cameraName, int cameraId, int cameraCh, string equipmentName, int equipmentId, int equipmentType, int auxNo, bool auxOpretionType)
                : base(cameraName, cameraId, cameraCh, equipmentName, equipmentId, equipmentType)
            {
                // Both values are set only here and exposed through read-only properties, so they
                // cannot change after construction.
                _auxNo = auxNo;
                _auxOperationType = auxOpretionType;
            }

            /// <summary>
            /// AUX番号を取得します
            /// </summary>
            public int AuxNo
            {
                get
                {
                    return _auxNo;
                }
            }

            /// <summary>
            /// AUX操作種別を取得します
            /// </summary>
            public bool AuxOperationType
            {
                get
                {
                    return _auxOperationType;
                }
            }
        }

        #endregion
    }
}
