/*
 * Rebuilds the master window after a successful logon and runs queued reboot actions behind a
 * progress dialog. RestorationWindowState starts logic and failover services, creates the menu
 * controls and the operation tab, and wires that tab's handlers into the singleton event managers.
 * It then replays the saved `_state` by building tabs into this window and into new child windows,
 * and reopening the face-monitor and reporting windows. Finally it hooks the flyout menu buttons
 * and starts the logoff, reboot and license timers. Most later steps reuse `opeItem`,
 * `_menuFlyout` and `_state`, which are set earlier in the same method.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Dragablz;
using MahApps.Metro.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Timer;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    public partial class MasterWindow : MetroWindow
    {
        #region イベント

        /// <summary>
        /// 再起動プログレスバー表示制御
        /// </summary>
        private void ProgressDialog_DoWork(object sender, DoWorkEventArgs e)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "Start");
            // Without a progress dialog the method returns before any queued reboot action runs,
            // so nothing in `_rebootList` executes.
            if (RestartProgress._progress == null)
            {

                return;
            }
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Actions run in list order, and each one must finish before its progress is reported.
            // Each adds 25 to ProgressCount, so four actions move the bar by 100 in total.
            foreach (Action item in _rebootList)
            {
                item.Invoke();
                ProgressCount += 25;
                RestartProgress.ReportProgress(ProgressCount);
            }

            // Holds the worker for half a second after the last report before DoWork completes.
            Thread.Sleep(500);
            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "End");
        }

        /// <summary>
        /// Buildup win
        /// </summary>
        private void RestorationWindowState() 
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "Start");
            // Detaches the left-button handler from this window before the logged-on layout is
            // built.
            this.MouseLeftButtonDown -= MetroWindow_MouseLeftButtonDown;

            // Drops the references to the logon and password-change dialogs, since the logged-on
            // UI replaces them.
            this._loginDialog = null;
            this._chPasswordDialog = null;

            //遅延ロード（コントロール）
            if (this._asLogic != null)
            {
                // ログイン成功時（LiveMenuControlのインスタンスがDetectionArea.xamlの呼び出しより後にあるとスナップショットの画像が表示されないため追加）
                this._asLogic.AfterLogOn();
                // Failover monitoring starts only when `_asLogic` exists, right after its
                // post-logon step.
                FailOverManager.Instance.Start();
            }

            // コントロール生成
            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "コントロール生成");
            this._menuFlyout = new MenuFlyoutWindow(this, false);
            this._systemMenuControl = new SystemMenuControl(this, this._menuFlyout);
            this._liveMenuControl = new LiveMenuControl(this, this._menuFlyout);
            this._liveMenuControl.Init();
            this._liveMonitorAlarmEventControl = new LiveMonitorAlarmEventControl(this, LiveWindowType.Master);
            this._liveMonitorAlarmEventControl.Init();
            this._mapMenuControl = new MapMenuControl(this, this._menuFlyout);
            this._mapMenuControl.Init();


            // The operation tab is created, added and selected first. AlarmEventControl and
            // ExpirationTimer later share its content's `_commonData`.
            opeItem = new OperationTabItem();
            this.Tab_Dragablez.Items.Add(opeItem);
            opeItem.IsSelected = true;
            opeItem.OperationTabItemContent.SearchButton.Click += new RoutedEventHandler(SearchButton_Click);
            opeItem.OperationTabItemContent.SearchListView.ItemMouseDown += new RoutedEventHandler(SearchListView_ItemMouseDown);
            DownloadCommonControl.StartupConnect();

            _alarmEventControl = new AlarmEventControl(this, this.opeItem.OperationTabItemContent._commonData);

            // マルチウィンドウ関数使用可能状態である場合
            this._isTabWindowable = (RegistryAssistant.Instance.TabFixedSetting == 0 ? false : true);
            // EventConnect and RemoteObjectConnect are called on the application's main window
            // cast to MasterWindow, with the health check started between them.
            MasterWindow master = (MasterWindow)Application.Current.MainWindow;
            master.EventConnect();
            HealthCheckManager.Instance.StartHealthCheck();
            master.RemoteObjectConnect();
            VisibilityEnhancementEventManager.Instance.ConnectImageEnhancemnetEventHandler(VisibilityEnhancementControl.Instance.VisibilityEnhancementEventHandler);
            // The operation tab's handlers are registered with the alarm-delete, face-track,
            // return and snapshot managers only when its common control exists.
            if (opeItem != null && opeItem.OperationTabItemContent != null && opeItem.OperationTabItemContent.commonControl != null)
            {
                AlarmDeleteEventManager.Instance.ConnectAlarmDeleteEventHandler(opeItem.OperationTabItemContent.commonControl.AlarmDeleteEventHandler);
                FaceTrackEventManager.Instance.ConnectFaceTrackEventHandler(opeItem.OperationTabItemContent.commonControl.FaceTrackEventHandler);

                ReturnEventManager.Instance.ConnectReturnEventHandler(opeItem.OperationTabItemContent.commonControl.ReturnEventHandler);

                PcMorRectEditEventManager.Instance.ConnectGetSnapShotEventHandler(opeItem.OperationTabItemContent.commonControl.GetSnapShotEventHandler);
            }
            // 期限監視タイマ
            _expirationTimer = new ExpirationTimer(this, this.opeItem.OperationTabItemContent._commonData);
            // The expiration watch is started from the current local time.
            _expirationTimer.ExpirationStart(DateTime.Now);

            // Queued at ApplicationIdle, so it runs after this method has added every restored
            // tab. The result is a hidden, disabled, zero-size item placed last and marked
            // selected.
            this.opeItem.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Tab_Dragablez.Items.Add(new DragablzItem() { Visibility = Visibility.Collapsed, IsEnabled = false, IsHitTestVisible = false, Width = 0, Height = 0, IsSelected = true });
            }), DispatcherPriority.ApplicationIdle);


            //ウィンドウ状態の設定
            if (_state != null)
            {
                // 常設時対応
                if (((int)ConstantManager.Lineup != 290) && !_isTabWindowable &&
                    _state.ChildWindows != null && _state.ChildWindows.Count > 0 )
                {
                    // 複数の子ウィンドウが保存された状態だが、プロファイルではマルチウィンドウ機能が使用しない状態のため全子ウィンドウをMasterWindowに統合する
                    _state = WindowStateAssistant.JoinChildWindowTabsToMasterWindow(_state);

                    //Tabの並びをデザイン修正前の（固定）状態に変更する。
                    _state.MasterWindowInfo.Tabs = WindowStateAssistant.ChangeTheOrderOfTabsToASM(_state.MasterWindowInfo.Tabs);
                }

                APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "マスター画面構築");
                // マルチウィンドウ機能が使用しない状態に変わり、子ウィンドウの情報が保存する可能性があるため保存されたマスターウィンドウの状態的よりタブを先に作成する
                if (_state.MasterWindowInfo != null)
                {
                // マスターウィンドウのタブ作成し、マスターウィンドウタブの再現
                    foreach (TabStateInfo masterWindowTabState in _state.MasterWindowInfo.Tabs)
                    {
                        // Master tabs are built in their saved order, using this window's current
                        // fullscreen mode rather than a saved one.
                        this.SetTabItems(this.Tab_Dragablez.Items, masterWindowTabState, this.IsFullscreenMode, false);
                    }
                }
                APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "子画面構築");

                // 子ウィンドウのタブ作成し、子ウィンドウ自体生成し、子ウィンドウタブの再現 
                foreach (WindowStateInfo stateInfo in _state.ChildWindows)
                {
                    // 子窓を仮TabControlに展開して、状全体のTabを生成可能
                    TabablzControl tempTabControl = new TabablzControl();
                    foreach (TabStateInfo tabState in stateInfo.Tabs)
                    {

                        this.SetTabItems(tempTabControl.Items, tabState, stateInfo.FullscreenMode, false);
                    }
                    // A child window is created only if at least one of its saved tabs produced an
                    // item; otherwise that saved window is skipped.
                    if (tempTabControl.Items.Count > 0)
                    {
                        //子ウィンドウ生成
                        ChildWindow win = new ChildWindow(stateInfo.Scale, stateInfo.Scale);
                        win.WindowStartupLocation = WindowStartupLocation.Manual;    //位置自動設定不可
                        win.ChangeScale(stateInfo.Scale);
                        win.Top = stateInfo.Top;
                        win.Left = stateInfo.Left;
                        win.Width = stateInfo.Width;
                        win.Height = stateInfo.Height;
                        // Each new child window takes the next `_tagCount` value, so tags grow in
                        // creation order across restorations.
                        win.Tag = this._tagCount++;
                        win.TempFullscreenMode = stateInfo.FullscreenMode;
                        // Items are moved by always taking index 0 until the temporary control is
                        // empty. Removing each one before adding it elsewhere avoids changing a
                        // collection while enumerating it, and keeps an item out of two item lists
                        // at once.
                        while (tempTabControl.Items.Count > 0)
                        {
                            // TabItem.Persistで置き換えしないとForeachが使用できなくなり
                            object tabitem = tempTabControl.Items[0];
                            tempTabControl.Items.RemoveAt(0);
                            win.Tab_Dragablez.Items.Add(tabitem);
                        }
                        win.Show();
                        // The saved window state is applied only after Show, on top of the bounds
                        // set above.
                        win.WindowState = (WindowState)(stateInfo.WindowStatus);
                    }
                }

                //顔検索モニター表示
                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.FaceSec) && PermissionController.Instance.QueryCommandCategory("faceOperation") && _state.FaceWindowInfo != null)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "顔検索モニター表示");
                    opeItem.OperationTabItemContent.FM_Show();
                    opeItem.OperationTabItemContent.FaceMonitor.WindowStartupLocation = WindowStartupLocation.Manual;    //位置自動設定不可

                    // The saved state is applied before the position and size are set.
                    opeItem.OperationTabItemContent.FaceMonitor.WindowState = (WindowState)_state.FaceWindowInfo.WindowStatus;
                    opeItem.OperationTabItemContent.FaceMonitor.Top = _state.FaceWindowInfo.Top;
                    opeItem.OperationTabItemContent.FaceMonitor.Left = _state.FaceWindowInfo.Left;
                    opeItem.OperationTabItemContent.FaceMonitor.Width = _state.FaceWindowInfo.Width;
                    opeItem.OperationTabItemContent.FaceMonitor.Height = _state.FaceWindowInfo.Height;

                }

                //レポーティング画面表示
                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.Reporting) && _state.ReportingWindowInfo != null)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "レポーティング表示");
                    // Reopens the reporting window by calling the button's click handler directly,
                    // with null sender and arguments.
                    opeItem.OperationTabItemContent.reportingButton_Click(null, null);
                    opeItem.OperationTabItemContent.ReportingWindow.WindowStartupLocation = WindowStartupLocation.Manual;    //位置自動設定不可
                    opeItem.OperationTabItemContent.ReportingWindow.Top = _state.ReportingWindowInfo.Top;
                    opeItem.OperationTabItemContent.ReportingWindow.Left = _state.ReportingWindowInfo.Left;

                    // Position is set immediately, but state and size are deferred at Render
                    // priority on the reporting window's own dispatcher, so they land after it has
                    // started rendering.
                    opeItem.OperationTabItemContent.ReportingWindow.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        opeItem.OperationTabItemContent.ReportingWindow.WindowState = (WindowState)_state.ReportingWindowInfo.WindowStatus;
                        opeItem.OperationTabItemContent.ReportingWindow.Width = _state.ReportingWindowInfo.Width;
                        opeItem.OperationTabItemContent.ReportingWindow.Height = _state.ReportingWindowInfo.Height;
                    }), DispatcherPriority.Render, null);
                }
            }

            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "イベント登録");
            //フライアウトウィンドウのイベント登録
            this._menuFlyout.IsVisibleChanged += new DependencyPropertyChangedEventHandler(MenuFlyout_IsVisibleChanged);
            //各ボタンの拡大率
            if (_state != null)
            {
                // The slider works in percent. For example, a saved scale of 1.25 sets it to 125.
                _menuFlyout.ScallingFlyout.ScaleSlider.Value = (double)_state.MasterWindowInfo.Scale * 100.0;
            }

            // The completion handler is attached only after the restored value has been written to
            // the slider.
            _menuFlyout.ScallingFlyout.ScaleSlider.ValueChangeCompleted += new RoutedEventHandler(ScaleSlider_ValueChangeCompleted);
            this._menuFlyout.SearchButton.Click += new RoutedEventHandler(SearchButton_Click);
            this._menuFlyout.LiveWindowButton.Click += new RoutedEventHandler(LiveTabButton_Click);
            this._menuFlyout.MapWindowButton.Click += new RoutedEventHandler(MapTabButton_Click);
            this._menuFlyout.FullScreenButton.Click += new RoutedEventHandler(FullScreenButton_Click);
            this._menuFlyout.LogoutButton.Click += new RoutedEventHandler(LogoutButton_Click);
            this._menuFlyout.SetupButton.Click += new RoutedEventHandler(SettingTabButton_Click);
            this._menuFlyout.HelpButton.Click += new RoutedEventHandler(HelpButton_Click);
            this.MenuButton.Click += new RoutedEventHandler(MenuButton_Click);

            // 自動でログオフする機能を使うなら以下
            SetAutoLogoff();

            // -遅延ロード//
            UserDataModel userInfo = null;
            // The user record is looked up by the logged-on user's sequence number and returned
            // through the ref argument.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            // When the user has a start-monitor status of 1 and a nonzero start sequence, the
            // operation tab is selected again.
            if (userInfo.StartMonitorStatus == 1 && userInfo.StartMonitorSequence != 0)
            {
                opeItem.IsSelected = true;
            }


            // A new auto-reboot timer is created on every restoration.
            _pcAutoRebootTimer = new PcAutoRebootTimer(this);
            //01052 add start
            if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 5)//常設ライセンス
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "CAL Timer start.");
                _calTimer = new System.Threading.Timer(CalTimer_Tick);
                // The CheckInterval setting is in seconds and serves as both the first delay and
                // the repeat period. For example, 60 becomes 60000 ms for each.
                _calTimer?.Change(ConcurrentAccessLicenseManager.Instance.GetValue("CheckInterval") * 1000, ConcurrentAccessLicenseManager.Instance.GetValue("CheckInterval") * 1000);
            }
            //01052 add end

            if (ConstantManager.Instance.CheckKey("LoginWindowFixedMode") && ConstantManager.Instance.GetAsInt("LoginWindowFixedMode") == 1)
            {
               // In fixed login-window mode, the master window's saved scale, bounds and state are
               // applied at Render priority, after the work already queued.
               this.Dispatcher.BeginInvoke(new Action(() =>
               {
                   this.ChangeScale(_state.MasterWindowInfo.Scale);
                   this.WindowStartupLocation = WindowStartupLocation.Manual;    //位置自動設定不可
                   this.Top = _state.MasterWindowInfo.Top;
                   this.Left = _state.MasterWindowInfo.Left;
                   this.Width = _state.MasterWindowInfo.Width;
                   this.Height = _state.MasterWindowInfo.Height;
                   // Forcing Normal first makes the saved Top, Left, Width and Height the window's
                   // normal bounds before the saved state, such as maximized, is applied.
                   this.WindowState = System.Windows.WindowState.Normal;
                   this.WindowState = (WindowState)_state.MasterWindowInfo.WindowStatus;
               }), DispatcherPriority.Render, null);
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.LOG_TRACE, "End");
        }

        #endregion
    }
}
