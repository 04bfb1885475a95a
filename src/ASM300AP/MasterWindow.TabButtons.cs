/*
 * Handles the master window's menu buttons for logout, the live monitor, map and search tabs, and
 * relays camera-icon events from the map to the operation tab. Logout shows a confirmation dialog
 * scaled to the window's view model. In high-security mode with unsent or failed DB sync, it
 * offers three choices and may poll until a master save finishes. Each tab button either rebuilds
 * its tab from stored window-state backup info, creates a new tab and wires its events, or selects
 * the existing tab when it is not fullscreen. If the click came from the flyout menu, the handler
 * then queues the flyout's close. The handlers share the tab-item fields, Tab_Dragablez.Items and
 * _researchInfo, which carries search conditions between the search tab and the operation tab's
 * search list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Dragablz;
using MahApps.Metro.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts.SearchCommonControl;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using ImageAreaUC = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    // MasterWindow.xaml の相互作用ロジック
    public partial class MasterWindow :
        MetroWindow, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// The DB sync check timer is stopped first whenever HSMode is 1. Every path that does not
        /// close the window ends in dbSyncCheckTimerStartStop(), so cancelling either dialog
        /// resumes the check. HSMode is read once for the timer and again for the branch, so both
        /// reads must agree for the stop and the three-way dialog to pair up.
        /// </summary>
        private void LogoutButton_Click(object sender, RoutedEventArgs e)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "LogoutButton_Click");

            //DB同期動作確認タイマー停止
            if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            { 
                // Stopped before any dialog is shown, so the timer does not run its check while
                // the modal confirmation is open.
                _DBSyncCheckTimer.Stop();
            }

            // The window itself is the owner of both dialogs and the source of their DataContext
            // and scale factors.
            var owner = this as Window;
            // 高セキュリティモードが有効の場合
            if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            {
                // 高セキュリティモードかつ未送信ログが存在する場合、不可送信ログの扱いを確認する
                if (_dbUnsyncFlg || _dbsyncErr)
                {

                    //ログアウトメッセージボックス表示
                    var dlg = new ASMFreeMessageBox(SettingResource.USER_SETTING_PART_0017
                                        , MainAPResource.MF_MSG_CONFIRMATION_TITLE
                                        , SettingResource.USER_SETTING_PART_0018
                                        , SettingResource.USER_SETTING_PART_0019
                                        , SettingResource.USER_SETTING_PART_0013
                                        , MessageBoxImage.Question
                                        , ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                    //ウィンドウの大きさを合わせる
                    dlg.Loaded += Window_Loaded;
                    // Owner plus CenterOwner below centres the dialog on this window rather than
                    // on the screen.
                    dlg.Owner = owner;
                    // Giving the dialog the window's DataContext lets its bindings use the same
                    // view model as the master window.
                    dlg.DataContext = owner.DataContext;
                    // The scaling is applied only when the DataContext is an AsmWindowViewModel;
                    // otherwise the dialog keeps its designed size.
                    var vm = owner.DataContext as AsmWindowViewModel;
                    if (vm != null)
                    {
                        // Scales the dialog like the rest of the window, e.g. a 400-wide dialog
                        // with ScaleX 1.5 becomes 600 wide.
                        dlg.Width *= vm.ScaleX;
                        dlg.Height *= vm.ScaleY;
                    }
                    
                    dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    dlg.ShowActivated = true;

                    // ShowDialog blocks until the dialog closes; only Button1 and Button2 log out,
                    // and any other Result, including the Button3 passed to the constructor, goes
                    // to the else branch that restarts the timer.
                    dlg.ShowDialog();
                    
                    // Button1 logs out after syncing: it writes the logout operation log, starts
                    // the master save and waits for it before closing.
                    if (dlg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button1)
                    {
                        //"同期した後にログアウトします"がおされたら…

                        //ログアウトログ登録
                        Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_LOG_OUT", 0, 0, false, false, false);

                        // masterSave() starts the save; the loop below then polls _masterSaving
                        // until it turns false, and logout waits as long as it stays true.
                        masterSave();

                        // DoEvents pumps the message queue on each pass, so the UI thread can
                        // still run other queued work while this handler waits; the 1-second sleep
                        // sets the polling interval.
                        while (_masterSaving == true)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            //500ms送らずな理由
                            //▼動作確認ケーススタディ
                            //長時間オペレーション操作を行った状態でログアウトにより、狭間取る場合に
                            //マスター保存の同期タイマーが交互に動作するため意図した間隔と異なる
                            //現象が発生することから500ms送らずとした。
                            //出力などは特に大きなデータを扱うため1秒に正規化
                            Thread.Sleep(1000);
                        }

                        // After a completed save, nothing is left unsent, so the unsaved state is
                        // recorded as false; the Button2 branch records true instead.
                        masterUnsavedStateReg(false);

                        // The sync error flag is cleared because the save has just completed.
                        _dbsyncErr = false;

                        // _frmClosingFlg is set before Close(), so it is already true when the
                        // window starts closing.
                        _frmClosingFlg = true;

                        // Setting DialogResult works only on a window shown with ShowDialog; it
                        // hands true back to the caller that opened this window.
                        this.DialogResult = true;
                        Close();
                    }
                    else if (dlg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button2)
                    {
                        //"同期しないでログアウトします"が押されたら…

                        //ログアウトログ登録
                        Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_LOG_OUT", 0, 0, false, false, false);

                        //DBの未送信状態のまま次ログインまで待機する状態とする
                        masterUnsavedStateReg(true);
                        // Same closing sequence as Button1, but without saving;
                        // masterUnsavedStateReg(true) above keeps the unsent state for the next
                        // login.
                        _frmClosingFlg = true;

                        // As in the other logout paths, the caller of ShowDialog receives true.
                        this.DialogResult = true;
                        Close();
                    }
                    else
                    {
                        //DB同期動作確認タイマー動作開始
                        dbSyncCheckTimerStartStop();
                    }

                    // The Loaded handler is detached once the dialog has closed, so the window's
                    // Window_Loaded is no longer referenced from this dialog.
                    dlg.Loaded -= Window_Loaded;
                    dlg = null;

                    // Returning here skips the ordinary OK/Cancel confirmation, so only one dialog
                    // is shown per click in this case.
                    return;
                }
            }
            // ログアウトメッセージボックス表示
            {
                // The plain confirmation is reached when high-security mode is off, or when it is
                // on but there is no unsynced data and no sync error; Cancel is the default
                // result.
                var dlg = new ASMMessageBox(MainAPResource.MF_MSG_LOGOFF, MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                // ウィンドウの大きさを合わせる
                dlg.Loaded += Window_Loaded;
                // Owner, DataContext, scaling and centring are set up the same way as for the
                // three-way dialog above.
                dlg.Owner = owner;
                dlg.DataContext = owner.DataContext;
                // As above, the size is scaled only when the DataContext is an AsmWindowViewModel.
                var vm = owner.DataContext as AsmWindowViewModel;
                if (vm != null)
                {
                    // Width and height are multiplied by the view model's X and Y scale factors.
                    dlg.Width *= vm.ScaleX;
                    dlg.Height *= vm.ScaleY;
                }
                // The dialog opens centred on this window and takes focus when shown.
                dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                dlg.ShowActivated = true;
                // ShowDialog blocks until the user answers; Result then holds OK or Cancel.
                dlg.ShowDialog();

                // Only OK logs out; Cancel or closing the dialog falls to the else branch and
                // restarts the sync check timer.
                if (dlg.Result == MessageBoxResult.OK)
                {
                    //ログアウトログ登録
                    Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_LOG_OUT", 0, 0, false, false, false);

                    // マスターの保存の完了を待つ必要はない
                    masterUnsavedStateReg(false);
                    // The closing flag is set before DialogResult and Close(), in the same order
                    // as the high-security paths.
                    _frmClosingFlg = true;

                    // Returns true to whoever opened this window with ShowDialog.
                    this.DialogResult = true;
                    Close();
                }
                else
                {
                    //DB同期動作確認タイマー動作開始
                    dbSyncCheckTimerStartStop();
                }

                // The handler is detached and the reference dropped after the dialog has closed,
                // matching the high-security branch.
                dlg.Loaded -= Window_Loaded;
                dlg = null;
            }
        }

        /// <summary>
        /// Shows the live monitor tab. With face recognition licensed and LiveMonitorMax above 0,
        /// it reads per-monitor clone counts and scans monitors 1 to 4 in order. It stops at the
        /// first monitor that has a count but whose LiveIpIndex entry is false. That monitor's tab
        /// is then rebuilt or created. Otherwise the last monitor with a nonzero count is focused.
        /// The operation is logged at the end.
        /// </summary>
        public void LiveTabButton_Click(object sender, RoutedEventArgs e)
        {
            // needBackupTab marks that a configured monitor has no active tab; tabCount becomes
            // the 1-based number of the last monitor examined; targetTabIndex is the last monitor
            // number with a count above 0.
            bool needBackupTab = false;
            int tabCount = 0;
            int targetTabIndex = 0;
            if (RegistryAssistant.Instance.SystemSettingData.LiveMonitorMax > 0
                && ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.FaceRecognition))
            {
                MaxMonitorSettingModel settingData = new MaxMonitorSettingModel();

                Logic.DataModel.OperationDataModel.UserDataModel userData = null;
                // userData is filled by reference and used directly on the next line; AdminFlag 1
                // selects the system-wide setting.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                if (userData.AdminFlag == 1)
                {
                    // 自分が管理者の場合は自分のデータを参照する
                    ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref settingData);
                }
                else if (ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.SetMaximumMonitoringCount))
                {
                    // ユーザーのデータを参照する
                    settingData = userData.MaxMonitorInfo;
                }
                else
                {
                    // システムを参照する
                    ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref settingData);
                }

                // Example: counts 2, 0, 1, 0 with LiveIpIndex(0) true and LiveIpIndex(2) false. At
                // i=0 tabCount is 1 and the target is 1; at i=1 tabCount is 2; at i=2 tabCount is
                // 3, the target is 3 and the loop breaks with needBackupTab true. Without a break,
                // tabCount ends at 4.
                for (int i = 0; i < 4; i++)
                {
                    tabCount++;

                    int cloneCount = 0;
                    switch (i)
                    {
                        // ライブモニター1
                        case 0:
                            cloneCount = settingData.LiveMonitorMax;
                            if (cloneCount > 0)
                            {
                                targetTabIndex = 1;
                            }
                            break;
                        // ライブモニター2
                        case 1:
                            cloneCount = settingData.Live1MonitorMax;
                            if (cloneCount > 0)
                            {
                                targetTabIndex = 2;
                            }
                            break;
                        // ライブモニター3
                        case 2:
                            cloneCount = settingData.Live2MonitorMax;
                            if (cloneCount > 0)
                            {
                                targetTabIndex = 3;
                            }
                            break;
                        // ライブモニター4
                        case 3:
                            cloneCount = settingData.Live3MonitorMax;
                            if (cloneCount > 0)
                            {
                                targetTabIndex = 4;
                            }
                            break;
                    }

                    // The loop stops at the first monitor that needs a tab, so at most one missing
                    // tab is handled per click.
                    if (cloneCount > 0
                        && TabItems.ItemContents.OperationContent.LiveIpIndex.Get(i) == false)
                    {
                        // ライブモニターiが指定クローン数だけ有効となっていないため、
                        // 不足分のタブを生成する
                        needBackupTab = true;
                        break;
                    }
                }
            }

            // When the face-recognition block was skipped, tabCount stays 0 and this branch is
            // taken with needBackupTab false and targetTabIndex 0, which matches no case below, so
            // no tab is selected. The else branch, taken without ForReference and with tabCount
            // above 1, only selects monitor 1's tab.
            if (ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.ForReference)
                || tabCount <= 1)
            {
                if (needBackupTab == true)
                {
                    // 無効元ウィンドウ情報取得
                    BackupTabType backupTabType;
                    // tabCount here is the number of the monitor where the loop broke, so it maps
                    // directly to that monitor's backup type; BackupTabTypeMax marks an
                    // out-of-range count and skips regeneration.
                    switch (tabCount)
                    {
                        case 1:
                            backupTabType = BackupTabType.LiveMonitor1;
                            break;
                        case 2:
                            backupTabType = BackupTabType.LiveMonitor2;
                            break;
                        case 3:
                            backupTabType = BackupTabType.LiveMonitor3;
                            break;
                        case 4:
                            backupTabType = BackupTabType.LiveMonitor4;
                            break;
                        default:
                            backupTabType = BackupTabType.BackupTabTypeMax;
                            break;
                    }

                    if (backupTabType != BackupTabType.BackupTabTypeMax)
                    {
                        // The backup info is the stored state of that monitor's window; null means
                        // nothing is stored, and a fresh tab is created instead.
                        WindowStateBackupInfo backupTabInfo = WindowStateBackupAssistant.ReadWindowStateBackupInfo(backupTabType);

                        // 無効元ウィンドウを再生成
                        if (backupTabInfo != null)
                        {
                            // After TabRegenerate, the _liveNTabItem field matching the monitor
                            // number is selected.
                            TabRegenerate(backupTabType, backupTabInfo);

                            // 生成したタブにフォーカス
                            switch (tabCount)
                            {
                                case 1:
                                    _live1TabItem.IsSelected = true;
                                    break;
                                case 2:
                                    _live2TabItem.IsSelected = true;
                                    break;
                                case 3:
                                    _live3TabItem.IsSelected = true;
                                    break;
                                case 4:
                                    _live4TabItem.IsSelected = true;
                                    break;
                            }
                        }
                        else
                        {
                            switch (tabCount)
                            {
                                case 1:
                                    // A new tab is created with -1, and its header gets the
                                    // monitor number appended, e.g. " 1"; the same pattern repeats
                                    // for monitors 2 to 4.
                                    _live1TabItem = new LiveTabItem(_isTabWindowable, -1);
                                    _live1TabItem.TabHeaderText.Text += " " + tabCount;
                                    Tab_Dragablez.Items.Add(_live1TabItem);
                                    _live1TabItem.IsSelected = true;
                                    break;
                                case 2:
                                    _live2TabItem = new LiveTabItem(_isTabWindowable, -1);
                                    _live2TabItem.TabHeaderText.Text += " " + tabCount;
                                    Tab_Dragablez.Items.Add(_live2TabItem);
                                    _live2TabItem.IsSelected = true;
                                    break;
                                case 3:
                                    _live3TabItem = new LiveTabItem(_isTabWindowable, -1);
                                    _live3TabItem.TabHeaderText.Text += " " + tabCount;
                                    Tab_Dragablez.Items.Add(_live3TabItem);
                                    _live3TabItem.IsSelected = true;
                                    break;
                                case 4:
                                    _live4TabItem = new LiveTabItem(_isTabWindowable, -1);
                                    _live4TabItem.TabHeaderText.Text += " " + tabCount;
                                    Tab_Dragablez.Items.Add(_live4TabItem);
                                    _live4TabItem.IsSelected = true;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // No tab is missing, so the last configured monitor is focused, unless its tab
                    // sits in a fullscreen host, where selecting it is skipped.
                    switch (targetTabIndex)
                    {
                        case 1:
                            if (CheckScreenMode(_live1TabItem) == false)
                            {
                                _live1TabItem.IsSelected = true;
                            }
                            break;
                        case 2:
                            if (CheckScreenMode(_live2TabItem) == false)
                            {
                                _live2TabItem.IsSelected = true;
                            }
                            break;
                        case 3:
                            if (CheckScreenMode(_live3TabItem) == false)
                            {
                                _live3TabItem.IsSelected = true;
                            }
                            break;
                        case 4:
                            if (CheckScreenMode(_live4TabItem) == false)
                            {
                                _live4TabItem.IsSelected = true;
                            }
                            break;
                    }
                }
            }
            else
            {
                // １度でも生成された後かつフル画面表示されていない状態の場合にライブモニターがフォーカスされているタブを表示する
                if (_live1TabItem != null && false == CheckScreenMode(_live1TabItem))
                {
                    // Selection happens only when monitor 1's tab exists and its host window is
                    // not fullscreen.
                    _live1TabItem.IsSelected = true;
                }
            }

            // sender is cast to Button without a null check, so this handler expects to be raised
            // by a Button.
            if ((sender as Button).Name == _menuFlyout.LiveWindowButton.Name)
            {
                // The flyout close is queued at Loaded priority, so the dispatcher runs it after
                // pending Normal, DataBind and Render work, including the tab selection made
                // above.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _menuFlyout.Close();
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            // ログ出力
            Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_DISP_LIVE_MONITOR", 0, 0, false, false, false);
        }

        /// <summary>
        /// Shows the map tab. If the map is not shown, it rebuilds the tab from stored state or
        /// creates a new one, hooks its camera events, gives the alarm control the tab, and merges
        /// device error state into the map tree. If the map is already shown, the tab is only
        /// selected when its host is not fullscreen.
        /// </summary>
        public void MapTabButton_Click(object sender, RoutedEventArgs e)
        {
            if (TabItems.ItemContents.MapContent.IsMapShown == false)
            {
                // The stored map window state decides between rebuilding the tab and creating it
                // from scratch.
                WindowStateBackupInfo backupTabInfo = WindowStateBackupAssistant.ReadWindowStateBackupInfo(BackupTabType.MapMonitor);

                if (backupTabInfo != null)
                {
                    TabRegenerate(BackupTabType.MapMonitor, backupTabInfo);

                    _mapTabItem.IsSelected = true;
                }
                else
                {
                    _mapTabItem = new MapTabItem(_isTabWindowable);

                    // The content gets a reference back to this window.
                    _mapTabItem.MapTabItemContent.Master = this;
                    Tab_Dragablez.Items.Add(_mapTabItem);
                    // The mouse-down event is subscribed through a delegate type named
                    // MapCameraMouseUpEvent; it routes camera clicks to MapCamera_MouseDownEvent.
                    _mapTabItem.MapTabItemContent.MapCameraMouseDown += new MapContent.MapCameraMouseUpEvent(MapCamera_MouseDownEvent);

                    // Aux operations and icon resets raised on the map are forwarded to the
                    // operation tab by the handlers below.
                    _mapTabItem.MapTabItemContent.CameraIconOperateAux += new MainApEquipmentAuxEventHandler(CameraIconOperateAuxEvent);
                    _mapTabItem.MapTabItemContent.CameraIconReset += new MainApEquipmentIconResetEventHandler(CameraIconResetEvent);

                    _mapTabItem.IsSelected = true;


                    // Called only for a newly created map tab; this ties the alarm control's
                    // camera icon handling to it.
                    _alarmEventControl.SetCameraIconDelegate(_mapTabItem);
                    // Device errors are merged using the map tree's items and the operation tab's
                    // device tree items, both cast to IEnumerable<AsmTreeViewModel>.
                    MergeTreeDeviceError(_mapTabItem.MapTabItemContent, _mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>);
                }
            }
            else
            {
                // The map is already shown, so it is only selected when its host is not
                // fullscreen.
                if (CheckScreenMode(_mapTabItem) == false)
                {
                    _mapTabItem.IsSelected = true;
                }
            }

            // Unlike the live and search handlers, this one tolerates a sender that is not a
            // Button.
            var button = sender as Button;
            if (button != null && button.Name == _menuFlyout.MapWindowButton.Name)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _menuFlyout.Close();
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            // ログ出力
            Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_DISP_MAP_MONITOR", 0, 0, false, false, false);
        }

        /// <summary>
        /// Resets the icon for one camera in every view that shows it: the operation tab's
        /// equipment tree, the download tree, the map tab and the search tab.
        /// </summary>
        private void CameraIconResetEvent(int cameraId)
        {
            this.opeItem.OperationTabItemContent.EquipmentContextMenuControl.ResetEquipmentTreeCameraIcon(cameraId);

            //中国語バリエーションはVideoDownload無しのためnullチェック
            if (this.opeItem.OperationTabItemContent.DownloadCommonControl != null)
            {
                // DownloadCommonControl can be null, so the download tree is reset only when that
                // control exists.
                this.opeItem.OperationTabItemContent.DownloadCommonControl.ResetDownloadTreeCameraIcon(cameraId);
            }

            // MapTabItem and SearchTabItem are null-checked, so a reset with either tab not
            // created still updates the remaining views.
            if (MapTabItem != null)
            {
                // ErrorReset is the reset type used for the map icon.
                MapTabItem.MapTabItemContent.ResetCameraIcon(cameraId, MapContent.CamreIconResetType.ErrorReset);
            }
            if (SearchTabItem != null)
            {
                SearchTabItem.SearchContent.ResetCameraIcon(cameraId);
            }
        }

        /// <summary>
        /// Runs an aux operation requested from a map camera icon. It starts live video on the
        /// first operation tab in Tab_Dragablez and selects that tab. It then sends an On/Off or
        /// ExternalOut notification for the current image area.
        /// </summary>
        private void CameraIconOperateAuxEvent(object sender, MainApEquipmentAuxEventArgs e)
        {
            APLog.Print("MainForm", APLog.LogLevel.Info, "MapCameraIconOperateAuxHandler()");
            try
            {
                // Only the first OperationTabItem found is used; the break after the notification
                // ends the search.
                foreach (object span in Tab_Dragablez.Items)
                {
                    //オペレーションタブのみ実施
                    var opeTabItem = span as OperationTabItem;
                    if (opeTabItem != null)
                    {
                        int cnt = 0;
                        // StartLive is called with Master as the calling control, whereas the map
                        // click handler passes Map.
                        opeTabItem.OperationTabItemContent.StartLive(e.EquipmentId, e.CameraId, ConstantManager.CallControls.Master);
                        opeTabItem.IsSelected = true;      //ちらつくため一時対処
                        // The area mode and selected area are read from opeItem, while StartLive
                        // and the notification go through the tab found in the loop.
                        if (opeItem.OperationTabItemContent._commonData._areaMode == ImageAreaUC.AreaModeType.Single)
                        {
                            //シングルエリア
                            cnt = 0;
                        }
                        else
                        {
                            //マルチエリア
                            cnt = opeItem.OperationTabItemContent._commonData._selectArea;
                        }
                        //補助操作
                        if (e.AuxOperationType == true)
                        {
                            //オン／オフ
                            opeTabItem.OperationTabItemContent.LiveIPAssist.WcfCtl.CamAuxNty(
                              SvCamAuxNtyData.AuxType.Onoff,
                              (int)opeItem.OperationTabItemContent._commonData._areaMode,
                              cnt,
                              e.AuxNo);
                        }
                        else
                        {
                            //外部出力
                            opeTabItem.OperationTabItemContent.LiveIPAssist.WcfCtl.CamAuxNty(
                              SvCamAuxNtyData.AuxType.ExternalOut,
                              (int)opeItem.OperationTabItemContent._commonData._areaMode,
                              cnt,
                              e.AuxNo);
                        }
                        //補助操作ここまで
                        break;
                    }
                }
            }
            catch
            {
                // The catch rethrows unchanged, so any exception still reaches the code that
                // raised the event.
                throw;
            }
        }

        /// <summary>
        /// A camera click on the map starts live video for that equipment and camera on the first
        /// operation tab, selects that tab and logs the click with both IDs.
        /// </summary>
        private void MapCamera_MouseDownEvent(int equipmentID, int cameraID)
        {
            // The first OperationTabItem in Tab_Dragablez receives the request; the break stops
            // the loop there.
            foreach (object span in Tab_Dragablez.Items)
            {
                //オペレーションタブのみ実施
                var opeTabItem = span as OperationTabItem;
                if (opeTabItem != null)
                {
                    //詳細表示
                    opeTabItem.OperationTabItemContent.StartLive(equipmentID, cameraID, ConstantManager.CallControls.Map);
                    // Selecting the operation tab brings the live view to the front after the map
                    // click.
                    opeTabItem.IsSelected = true;
                    // The operation log records the equipment and camera IDs of the clicked icon.
                    Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_MAP_CLICK_CAM_ICON", equipmentID, cameraID, false, true, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the search tab. It is created or rebuilt only when search is not shown and the
        /// user has the "play" command category. The else branch runs both when search is already
        /// shown and when that permission check fails.
        /// </summary>
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {            
            if (TabItems.ItemContents.SearchContent.IsSearchShown == false && PermissionController.Instance.QueryCommandCategory("play") == true)
            {
                // The stored search window state decides between rebuilding the tab and creating
                // it new.
                WindowStateBackupInfo backupTabInfo = WindowStateBackupAssistant.ReadWindowStateBackupInfo(BackupTabType.SearchScreen);

                if (backupTabInfo != null)
                {
                    TabRegenerate(BackupTabType.SearchScreen, backupTabInfo);

                    _searchTabItem.IsSelected = true;
                }
                else
                {
                    _searchTabItem = new SearchTabItem(_isTabWindowable);
                    // All three search controls receive the saved _researchInfo, so a new search
                    // tab starts from the last saved conditions.
                    _searchTabItem.SearchContent.RECEventSearch.recEventSearchControl.SearchInfo = _researchInfo;
                    _searchTabItem.SearchContent.VMDSearch.vmdSearchControl.SearchInfo = _researchInfo;
                    _searchTabItem.SearchContent.ThumbnailSearch.thumbnailSearchControl.SearchInfo = _researchInfo;

                    // Researchする機能に応じて最初に表示するタブを変更する
                    if (_researchInfo.searchType == KindOfSearch.Event)
                    {
                        // Sub-tab indexes are 0 for event, 1 for VMD and 2 for thumbnail, the same
                        // mapping SearchList_MouseLeftButtonDown reads back; any other search type
                        // leaves the default selection.
                        _searchTabItem.SearchContent.SearchTabControl.SelectedIndex = 0;
                    }
                    else if (_researchInfo.searchType == KindOfSearch.Vmd)
                    {
                        _searchTabItem.SearchContent.SearchTabControl.SelectedIndex = 1;
                    }
                    else if (_researchInfo.searchType == KindOfSearch.Thum)
                    {
                        _searchTabItem.SearchContent.SearchTabControl.SelectedIndex = 2;
                    }

                    // The tab is added to Tab_Dragablez before its events are wired and before it
                    // is selected.
                    Tab_Dragablez.Items.Add(_searchTabItem);

                    // Each search kind's play, stop and tab-view events are routed to shared
                    // handlers, so the three sub-tabs drive playback the same way.
                    _searchTabItem.SearchContent.RECEventSearch.StartPlay += new StartPlayEvent(Search_OneStrokePlayForSearchEvent);
                    _searchTabItem.SearchContent.RECEventSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                    _searchTabItem.SearchContent.RECEventSearch.StopPlay += Search_StopPlayEvent;
                    // The handler named MouseLeftButtonDown is subscribed to MouseLeftButtonUp, so
                    // it runs when the button is released.
                    _searchTabItem.SearchContent.RECEventSearch.SearchListDataGrid.MouseLeftButtonUp += SearchList_MouseLeftButtonDown;
                    _searchTabItem.SearchContent.RECEventSearch.TabView += RECEventSearch_TabView;

                    _searchTabItem.SearchContent.VMDSearch.SearchListDataGrid.MouseLeftButtonUp += SearchList_MouseLeftButtonDown;
                    _searchTabItem.SearchContent.VMDSearch.ClearOperationMonitorImageArea += Search_ClearImageAreaEvent;

                    _searchTabItem.SearchContent.VMDSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                    _searchTabItem.SearchContent.VMDSearch.StartPlay += new StartPlayEvent(Search_OneStrokePlayForSearchEvent);
                    _searchTabItem.SearchContent.VMDSearch.StopPlay += Search_StopPlayEvent;
                    _searchTabItem.SearchContent.VMDSearch.TabView += VMDSearch_TabView;

                    _searchTabItem.SearchContent.ThumbnailSearch.ClearOperationMonitorImageArea += Search_ClearImageAreaEvent;
                    _searchTabItem.SearchContent.ThumbnailSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                    _searchTabItem.SearchContent.ThumbnailSearch.StartPlay += new StartPlayEvent(Search_OneStrokePlayForSearchEvent);
                    _searchTabItem.SearchContent.ThumbnailSearch.StopPlay += Search_StopPlayEvent;
                    _searchTabItem.SearchContent.ThumbnailSearch.TabView += ThumbnailSearch_TabView;
                    // Double-clicking a thumbnail saves the thumbnail search conditions into
                    // _researchInfo.
                    _searchTabItem.SearchContent.ThumbnailSearch.ThumbnailListBox.MouseDoubleClick += (s, a) => SaveResearchInfoForThumbnail();

                    // Selecting the new tab brings it to the front.
                    _searchTabItem.IsSelected = true;
                }
            }
            else
            {
                // Search is already shown or the permission check failed, so the existing search
                // tab is only selected when its host is not fullscreen.
                if (CheckScreenMode(_searchTabItem) == false)
                {
                    _searchTabItem.IsSelected = true;
                }
            }

            // The flyout close is queued at Loaded priority, the same way as in the live and map
            // handlers.
            if ((sender as Button).Name == _menuFlyout.SearchButton.Name)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _menuFlyout.Close();
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// Walks the tab's Parent chain from TabablzControl to Grid to its host window and returns
        /// that host's IsFullscreenMode. The host can be a ChildWindow or a MasterWindow. Callers
        /// select a tab only when this returns false.
        /// </summary>
        private bool CheckScreenMode(TabItems.AsmTabItem asmTabItem)
        {
            var tabControl = asmTabItem.Parent as TabablzControl;
            if (tabControl != null)
            {
                var grid = tabControl.Parent as System.Windows.Controls.Grid;
                if (grid != null)
                {
                    var childWindow = grid.Parent as ChildWindow;
                    if (childWindow != null)
                    {
                        return childWindow.IsFullscreenMode;
                    }
                    else
                    {
                        var master = grid.Parent as MasterWindow;
                        if (master != null)
                        {
                            return master.IsFullscreenMode;
                        }
                    }
                }
            }
            // Any break in the expected parent chain counts as not fullscreen.
            return false;
        }

        ////// Search機能共通

        /// <summary>
        /// Research情報を保存(EVENT:ThumbnailControlExitことで発生)
        /// </summary>
        public void SaveResearchInfoForThumbnail()
        {
            // Researchするために情報残しておく
            _researchInfo = _searchTabItem.SearchContent.ThumbnailSearch.thumbnailSearchControl.SearchInfo;
        }

        /// <summary>
        /// 静止画検索リストReSearchのため
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchList_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The direct cast throws if the event is raised by anything other than a DataGrid.
            DataGrid dataGrid = (DataGrid)sender;
            if (dataGrid.SelectedItem == null)
            {
                // A release with no selected row changes nothing, so clicks on empty grid space
                // keep the previous research info and list.
                return;
            }

            // Saves the conditions of the active search kind, using the same index mapping as when
            // the tab was created.
            if (_searchTabItem.SearchContent.SearchTabControl.SelectedIndex == 0)
            {
                _researchInfo = _searchTabItem.SearchContent.RECEventSearch.recEventSearchControl.SearchInfo;
            }
            else if (_searchTabItem.SearchContent.SearchTabControl.SelectedIndex == 1)
            {
                _researchInfo = _searchTabItem.SearchContent.VMDSearch.vmdSearchControl.SearchInfo;
            }
            else if (_searchTabItem.SearchContent.SearchTabControl.SelectedIndex == 2)
            {
                _researchInfo = _searchTabItem.SearchContent.ThumbnailSearch.thumbnailSearchControl.SearchInfo;
            }

            // The grid's rows are copied into the search list of the first operation tab, and the
            // method returns after that tab.
            foreach (var span in Tab_Dragablez.Items)
            {
                if (span is OperationTabItem)
                {
                    OperationTabItem item = (OperationTabItem)span;
                    // The list is cleared and the button reset to the default label first; the
                    // research label replaces it only when rows are copied.
                    item.OperationTabItemContent.SearchListView.ItemsSource = null;

                    item.OperationTabItemContent.SearchButton.Content = Properties.Resources.TAB_OPE_0002_0005_0002;

                    item.OperationTabItemContent.SearchExpander.IsExpanded = true;

                    // クローンを生成
                    ObservableCollection<SearchListViewItemViewModel> list = new ObservableCollection<SearchListViewItemViewModel>();
                    // A new collection is built, so the operation tab's list does not share the
                    // DataGrid's Items collection.
                    foreach (SearchListViewItemViewModel searchView in dataGrid.Items)
                    {
                        list.Add(searchView);
                    }

                    item.OperationTabItemContent.SearchListView.ItemsSource = list;

                    if (list.Count > 0)
                    {
                        // With one or more rows, the operation tab's search button shows the
                        // research label instead of the default one.
                        item.OperationTabItemContent.SearchButton.Content = MainAPResource.LABEL_RESEARCH_TEXT;
                    }

                    // Only the first operation tab is updated.
                    return;
                }
            }
        }
    }
}
