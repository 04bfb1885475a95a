/*
 * Handles the main window's own events. On close, it writes the operation and live tab display
 * state to the registry-backed settings, or clears those settings, depending on the HSMode and
 * RemoteReset constants. It keeps tab items, flyouts and alarm controls in step when the window
 * moves or resizes, and switches the resize mode around title-bar drags. It also handles Escape
 * and full-screen toggling, and starts file monitoring or auto-import on a worker task after the
 * login or password dialogs close. The move and size handlers share _windowStateWriteTimer, which
 * restarts its countdown on every event, so it ticks only after a pause in changes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Dragablz;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// MainW.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : MetroWindow
    {
        /// <summary>
        /// Window閉じる時の処理
        ///   Intelli-HSモード有効・リモート再起動機能無効の場合は、データを退避(設定しない)
        ///   Intelli-HSモード有効・リモート再起動機能有効の場合は、データを退避(設定する)
        ///   リモート再起動機能有効はIntelli-HS再起動時に、現在の表示一部情報をリモート再起動機能のためにレジストリに
        ///      更新して終了するために必要
        ///      詳細仕様は外部仕様書4-64/87 を参照
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void MasterWindow_Closed(object sender, EventArgs e)
        {
            // Save or clear is chosen here: if either HSMode or RemoteReset reads as 1, the state
            // is saved, but only when opeItem exists and its _hsStopFlag is set. Otherwise every
            // saved value below is reset to 0, false or empty.
            APLog.Print("MainForm", APLog.LogLevel.Debug, "MainForm_FormClosed()");

            // 顔サムネイル取得スレッドを終了させる
            FaceThumbThreadManager.Instance.FinishFaceThumbThread();

            if (1 == ConstantManager.Instance.GetAsInt("HSMode") || 1 == ConstantManager.Instance.GetAsInt("RemoteReset"))
            {
                // Intelli-HSモードが有効になっている場合又はリモート再起動機能が有効にっている場合
                if (((opeItem != null) && opeItem.OperationTabItemContent._commonData._hsStopFlag))
                {
                    // 退避処理の対象となる情報は以下とする。ユーザID、ライセンス情報、
                    // 表示状態(エリアモード、シーケンス列番号、シーケンス表示秒数、エリア配置情報、フルスクリーンモードの状態、数字キー押された時の枠番)、
                    // シーケンス状態(PlayState)、選択中のエリア、NW設定情報

                    // ログオンユーザ情報をレジストリに保存する
                    var userInfo = PermissionController.Instance.LogOnUserInfo;
                    // A null LogOnUserInfo skips writing the user ID, and the other values are
                    // still saved.
                    if (userInfo != null)
                    {
                        // Only the user ID is passed, and ExceptionManager handles the registry
                        // write for it.
                        ExceptionManager.WriteLogOnInfoToRegistry(userInfo.UserId);
                    }

                    // リモート再起動を判定するフラグを退避
                    RegistryAssistant.Instance.OpeData.HsMode = 1;

                    // 表示状態（フルスクリーンモードの状態）を格納する。
                    RegistryAssistant.Instance.OpeData.HsOpeFullScreenState = IsFullscreenMode;

                    // A non-null _lastSearchRecorderKey is taken as search mode being active. The
                    // key is saved with a true flag; otherwise the flag is false and the key is
                    // empty, so an earlier stored key is overwritten.
                    if (opeItem.OperationTabItemContent._commonData._lastSearchRecorderKey != null)
                    {
                        // 検索モード時に保持したカメラキーを格納する
                        RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderExecute = true;
                        // Stored as is; the key's format is not checked here.
                        RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderKey = opeItem.OperationTabItemContent._commonData._lastSearchRecorderKey;
                    }
                    else
                    {
                        // 検索モードではない場合は、情報クリア
                        RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderExecute = false;
                        // Cleared together with the false flag so the pair stays consistent.
                        RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderKey = string.Empty;
                    }
                    // 表示状態(PlayStateをintに変換して退避)
                    RegistryAssistant.Instance.OpeData.HsOpePlayState = (int)opeItem.OperationTabItemContent._commonData.PlayState;
                    // エリアモード(1:1エリアモード、2:2エリアモード、3:3エリアモード、4:4エリアモード、6:6エリアモード、9:9エリアモード)
                    RegistryAssistant.Instance.OpeData.HsOpeAreaMode = (int)opeItem.OperationTabItemContent._commonData._areaMode;
                    // 表示状態(シーケンス列番号を退避)
                    RegistryAssistant.Instance.OpeData.HsOpeSequenceNumber = opeItem.OperationTabItemContent._commonData.SequenceSeq;
                    // 選択エリア番号
                    // 表示状態(選択エリア番号を退避)
                    RegistryAssistant.Instance.OpeData.HsOpeSelectAreaNumber = opeItem.OperationTabItemContent._commonData._selectArea;
                    // エリア配置情報（各エリアのカメラID表示情報）を格納する
                    RegistryAssistant.Instance.OpeData.HsOpeAreaInfo = string.Empty;

                    // HsOpeAreaInfo is emptied above and then built by appending one
                    // "<index,equipmentID,cameraID>" entry per area. Only areas with a positive
                    // cameraID are written, so indexes can have gaps. Example: area 0 with
                    // equipment 3 and camera 7, area 1 empty, and area 2 with equipment 3 and
                    // camera 9 give "<0,3,7><2,3,9>".
                    for (int i = 0; i < opeItem.OperationTabItemContent._commonData._areaInfo.Length; i++)
                    {
                        // The loop runs over the whole _areaInfo array, not only the areas used by
                        // the current _areaMode.
                        Gui.LiveMonitorIP.FromMain.ImageAreaUC.AreaInfo info = opeItem.OperationTabItemContent._commonData._areaInfo[i];
                        // A cameraID of 0 or less counts as an empty area and adds nothing.
                        if (info.imageInfo.cameraID > 0)
                        {
                            // Entries are joined with no separator; each one is delimited only by
                            // its angle brackets.
                            RegistryAssistant.Instance.OpeData.HsOpeAreaInfo += ("<" + i.ToString() + "," + info.imageInfo.equipmentID + "," + info.imageInfo.cameraID + ">");
                        }
                    }

                    // A play time is kept only when PlayState is START or PAUSE. It is converted
                    // to local time and formatted with SORT_DATE_FORMAT. Every other state stores
                    // an empty string.
                    if ((opeItem.OperationTabItemContent._commonData.PlayState == Gui.LiveMonitorIP.FromMain.ImageAreaUC.PlayStateType.START) ||
                        (opeItem.OperationTabItemContent._commonData.PlayState == Gui.LiveMonitorIP.FromMain.ImageAreaUC.PlayStateType.PAUSE))
                    {
                        // 現在再生している時刻を格納する
                        RegistryAssistant.Instance.OpeData.HsOpePlayTime = opeItem.OperationTabItemContent._commonData._playTime.LocalTime.ToString(SORT_DATE_FORMAT);
                    }
                    else
                    {
                        // Empty is written rather than skipped, so a time from an earlier close is
                        // replaced.
                        RegistryAssistant.Instance.OpeData.HsOpePlayTime = string.Empty;
                    }

                    // リモート再起動が発生したとき、実行中のグループとシーケンスタブの情報を記録する
                    if (Live1TabItem != null)
                    {
                        // Each existing live tab saves its GroupSeq and SequenceSeq into its own
                        // slot (Live1Data to Live4Data). A slot whose tab is null is left as it
                        // was.
                        RegistryAssistant.Instance.Live1Data.HsLiveGroupNumber = Live1TabItem.LiveTabItemContent._commonData.GroupSeq;
                        RegistryAssistant.Instance.Live1Data.HsLiveSequenceNumber = Live1TabItem.LiveTabItemContent._commonData.SequenceSeq;
                    }
                    // Same pattern for the second live tab.
                    if (Live2TabItem != null)
                    {
                        RegistryAssistant.Instance.Live2Data.HsLiveGroupNumber = Live2TabItem.LiveTabItemContent._commonData.GroupSeq;
                        RegistryAssistant.Instance.Live2Data.HsLiveSequenceNumber = Live2TabItem.LiveTabItemContent._commonData.SequenceSeq;
                    }
                    // Same pattern for the third live tab.
                    if (Live3TabItem != null)
                    {
                        RegistryAssistant.Instance.Live3Data.HsLiveGroupNumber = Live3TabItem.LiveTabItemContent._commonData.GroupSeq;
                        RegistryAssistant.Instance.Live3Data.HsLiveSequenceNumber = Live3TabItem.LiveTabItemContent._commonData.SequenceSeq;
                    }
                    // Same pattern for the fourth live tab.
                    if (Live4TabItem != null)
                    {
                        RegistryAssistant.Instance.Live4Data.HsLiveGroupNumber = Live4TabItem.LiveTabItemContent._commonData.GroupSeq;
                        RegistryAssistant.Instance.Live4Data.HsLiveSequenceNumber = Live4TabItem.LiveTabItemContent._commonData.SequenceSeq;
                    }
                }
            }
            else
            {
                // Intelli-HSモードが無効になっている場合
                RegistryAssistant.Instance.OpeData.HsMode = 0;

                // 表示状態（フルスクリーンモードの状態）を初期化する。
                RegistryAssistant.Instance.OpeData.HsOpeFullScreenState = false;

                // 検索モードする状態のフラグ
                RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderExecute = false;

                // 検索モードする状態のカメラキー
                RegistryAssistant.Instance.OpeData.HsOpeSearchRecorderKey = string.Empty;

                // 表示状態(playStateを整数に変換して退避)
                RegistryAssistant.Instance.OpeData.HsOpePlayState = 0;

                // エリアモード(1:1エリアモード、2:2エリアモード、3:3エリアモード、4:4エリアモード、6:6エリアモード、9:9エリアモード)
                RegistryAssistant.Instance.OpeData.HsOpeAreaMode = 0;

                // 表示状態(シーケンス列番号を退避)
                RegistryAssistant.Instance.OpeData.HsOpeSequenceNumber = 0;

                // 選択エリア番号
                // 表示状態(選択エリア番号を退避)
                RegistryAssistant.Instance.OpeData.HsOpeSelectAreaNumber = 0;

                // エリア配置情報
                RegistryAssistant.Instance.OpeData.HsOpeAreaInfo = string.Empty;

                // The play time is cleared in this branch as well, so no stored time survives when
                // the save branch is not taken.
                RegistryAssistant.Instance.OpeData.HsOpePlayTime = string.Empty;

                // Intelli-HSモードが有効になっていない場合 group、sequenceを初期化
                if (Live1TabItem != null)
                {
                    // Live slots are zeroed only for tabs that exist; a slot for a null tab keeps
                    // its earlier values.
                    RegistryAssistant.Instance.Live1Data.HsLiveGroupNumber = 0;
                    RegistryAssistant.Instance.Live1Data.HsLiveSequenceNumber = 0;
                }
                if (Live2TabItem != null)
                {
                    RegistryAssistant.Instance.Live2Data.HsLiveGroupNumber = 0;
                    RegistryAssistant.Instance.Live2Data.HsLiveSequenceNumber = 0;
                }
                if (Live3TabItem != null)
                {
                    RegistryAssistant.Instance.Live3Data.HsLiveGroupNumber = 0;
                    RegistryAssistant.Instance.Live3Data.HsLiveSequenceNumber = 0;
                }
                if (Live4TabItem != null)
                {
                    RegistryAssistant.Instance.Live4Data.HsLiveGroupNumber = 0;
                    RegistryAssistant.Instance.Live4Data.HsLiveSequenceNumber = 0;
                }
            }

            //EventStoredの場合エクスポートファイルをクリアする
            if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.EventStored) || ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.Dongle))
            {
                // 保存先に閉じるときに保存しているJPGファイルを全て削除する。
                DeleteImageFilesInSavePath();
            }

            // OSのスリープ抑止を解除
            NativeMethods.SetThreadExecutionState(
                EXECUTION_STATE.ES_CONTINUOUS
                );
        }

        /// <summary>
        /// Windowサイズ変更の制御
        ///   最大化する前のサイズを記憶
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void MasterWindow_StateChanged(object sender, EventArgs e)
        {
            // Only a change to Maximized records ActualHeight and ActualWidth into _beforeHeight
            // and _beforeWidth. Normal and Minimized leave the stored size untouched.
            if (WindowState == WindowState.Maximized)
            {
                // 最大化
                _beforeHeight = ActualHeight;
                // Both fields are set together, so they always describe the same moment.
                _beforeWidth = ActualWidth;
            }
        }

        /// <summary>
        /// MasterWindowの位置変更時に発生するイベントを受け取る
        /// MasterWindow上でWindowの移動した際の各構成Windowの移動処理を実施
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void MasterWindow_LocationChanged(object sender, EventArgs e)
        {
            // Each AsmTabItem in the tab control is told the parent moved through
            // ExecParentMoving; other item types are skipped.
            foreach (var item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tabItem)
                    tabItem.ExecParentMoving();
            }

            //設定フライアウトが表示されていたら連動する
            if (_menuFlyout != null && _menuFlyout.IsVisible)
            {
                // The menu flyout and any of its visible child flyouts are pinned to the window's
                // Top and Left. Hidden children are not moved here.
                _menuFlyout.Top = Top;
                _menuFlyout.Left = Left;
                if (_menuFlyout.ScallingFlyout.IsVisible)
                {
                    _menuFlyout.ScallingFlyout.Top  = Top;
                    _menuFlyout.ScallingFlyout.Left = Left;
                }
                if (_menuFlyout.OpeViewSettingFlyout.IsVisible)
                {
                    _menuFlyout.OpeViewSettingFlyout.Top = Top;
                    _menuFlyout.OpeViewSettingFlyout.Left = Left;
                }

                if (_menuFlyout.LiveViewSettingFlyout.IsVisible)
                {
                    _menuFlyout.LiveViewSettingFlyout.Top = Top;
                    _menuFlyout.LiveViewSettingFlyout.Left = Left;
                }

                if (_menuFlyout.MapViewSettingFlyout.IsVisible)
                {
                    _menuFlyout.MapViewSettingFlyout.Top = Top;
                    _menuFlyout.MapViewSettingFlyout.Left = Left;
                }
            }

            // The alarm event control repositions itself from the new window location.
            if (AlarmEventControl != null)
            {
                AlarmEventControl.SetLocation();
            }

            // The live monitor alarm control receives this move event as a Resize call, with the
            // same sender and args.
            if (_liveMonitorAlarmEventControl != null)
            {
                _liveMonitorAlarmEventControl.Resize(sender, e);
            }

            // Stop then Start restarts the timer's interval, so a burst of moves leads to a single
            // tick after the last one.
            _windowStateWriteTimer.Stop();
            _windowStateWriteTimer.Start();
        }

        /// <summary>
        /// MasterWindowの画面サイズ(ActualHeight、ActualWidth)が変更した場合に発生するイベントを受け取る
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void MasterWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each AsmTabItem gets ExecParentSizing, mirroring the move handler.
            foreach (var item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tabItem)
                    tabItem.ExecParentSizing();
            }

            //設定フライアウトが表示されていたら連動する
            if (_menuFlyout != null && _menuFlyout.IsVisible)
            {
                // DataContext is assumed to be an AsmWindowViewModel; its ScaleX is passed so the
                // flyout sizes to the scaled window.
                var vm = DataContext as AsmWindowViewModel;
                _menuFlyout.AdjustSize(ActualWidth, ActualHeight, vm.ScaleX);
            }

            // The alarm event control repositions after a size change as well.
            if (AlarmEventControl != null)
            {
                AlarmEventControl.SetLocation();
            }

            // Shares the restart pattern with the move handler, so moves and resizes together
            // reset one countdown.
            _windowStateWriteTimer.Stop();
            _windowStateWriteTimer.Start();
        }


        /// <summary>
        /// MasterWindow上でタイトルバーをマウス（左ボタン）押下時の処理
        /// MasterWindow（ウインドウ）上の移動を開始
        /// </summary>
        public void MetroWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // マウスの左ボタンの押下状態チェック
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // ResizeModeの状態チェック(NoResizeに設定していない場合)
                if (ResizeMode != ResizeMode.NoResize)
                {
                    // NoResize is applied and laid out before DragMove, so the drag does not start
                    // a resize. DragMove runs until the button is released, and MouseLeftButtonUp
                    // then restores CanResizeWithGrip.
                    ResizeMode = ResizeMode.NoResize;
                    UpdateLayout();
                }
                // MasterWindow（ウインドウ）上の移動を開始
                DragMove();
            }
        }


        /// <summary>
        /// MasterWindow上でタイトルバーのマウス左ボタンを離した時の処理
        /// MasterWindow（ウインドウ）上の移動を終了
        /// </summary>
        public void MetroWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ResizeModeの状態チェック
            if (ResizeMode == ResizeMode.NoResize)
            {
                // ResizeModeをNoResizeからCanResizeWithGripに変更
                ResizeMode = ResizeMode.CanResizeWithGrip;
                // UpdateLayout makes the restored resize mode take effect at once.
                UpdateLayout();
            }
        }

        /// <summary>
        /// MasterWindowをLoadした時に発生するイベントを受け取る
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A sender that is not a Window does nothing.
            var window = sender as Window;
            if (window != null)
            {
                // The window's HwndSource composition target is switched to software-only
                // rendering; this applies only to this window.
                var s = (PresentationSource.FromVisual(window) as HwndSource).CompositionTarget;

                // RanderMode を SoftwareOnly に設定
                if (s.RenderMode != RenderMode.SoftwareOnly)
                    s.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// MasterWindow上でキーボード操作(キーボードの押下時)した際に発生するイベントを受け取る
        /// </summary>
        /// <sender></sender>
        /// <e></e>
        private void MasterWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyがEscキーかチェック
            if (e.Key == Key.Escape)
            {
                // Fullscreen modeかチェック
                if (IsFullscreenMode)
                {
                    // Escape acts only in full-screen mode. It leaves full screen and then sends
                    // AreaImageNty(false) to every OperationTabItem; opeTabItem ends up as the
                    // last one found.
                    SetFullscreenMode(false, ConstantManager.CallControls.None);

                    // Stays null when no operation tab exists, and then the else log below is
                    // used.
                    OperationTabItem opeTabItem = null;
                    foreach (var anItem in Tab_Dragablez.Items)
                    {
                        if (anItem is OperationTabItem)
                        {
                            opeTabItem = (OperationTabItem)anItem;
                            opeTabItem.OperationTabItemContent.LiveIPAssist.WcfCtl.AreaImageNty(false);
                        }
                    }
                    // The operation log key depends on whether that tab's SequenceTimer exists and
                    // is running: a running sequence logs a sequence stop, otherwise a return from
                    // full screen is logged.
                    if (opeTabItem != null && opeTabItem.OperationTabItemContent.displayControl.SequenceTimer != null && opeTabItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
                    {
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_SEQ_CLICK_SEQ_STOP", 0, 0, true);
                    }
                    else
                    {
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_BACK_FULLSCREEN", 0, 0, false);
                    }


                }
            }
        }
        /// <summary>
        /// MasterWindow上でのマウスUpのイベントを受け取る
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            // The base handler runs first. If a Calendar or CalendarItem still holds mouse capture
            // after the button is released, the capture is dropped so later clicks reach other
            // controls.
            base.OnPreviewMouseUp(e);
            if (Mouse.Captured is System.Windows.Controls.Calendar || Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
                Mouse.Capture(null);
        }
        /// <summary>
        /// LoginDialogが閉じられた時に発生するイベントを受け取る
        /// </summary>
        private async void LoginDialog_DialogClosed(object sender, DialogStateChangedEventArgs e)
        {
            // Only the Closed dialog state is handled; any other state is ignored.
            switch (e.DialogState)
            {
                case DialogState.Closed:
                    // This only clears the local parameter and does not affect the caller.
                    sender = null;
                    // UpdateCheck画面起動相当の関数
                    UpdateCheck(); // リモート版があるかメッセージするだけ
                    // この後オートインポートするので、Highlightをかける
                    TreeSettingsParts.OnHighlight = true;

                    // External連携ファイルパスの監視を開始する
                    await Task.Run(() =>
                    {
                        // This runs on a worker task. With the ExternalInterface2 option, the
                        // auto-import timer is started. Otherwise the file scheduler is started
                        // only when it is null or not running, which avoids a second start, and
                        // then StartResetSetting is posted to it.
                        if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ExternalInterface2))
                        {
                            // With this option no file scheduler is started at all.
                            OperationAssistants._autoImportTimer.Start();
                        }
                        else
                        {
                            // スレッドによるファイルシステムの紐づけ
                            if (FileMonitoring.FileScheduler == null || !FileMonitoring.FileScheduler.IsRunning)
                            {
                                // StartScheduler must come before FileScheduler.Start, because
                                // FileScheduler can be null before it.
                                FileMonitoring.StartScheduler();
                                FileMonitoring.FileScheduler.Start();
                            }

                            // The parent view model is set before the task is posted, so the
                            // posted work can use this window.
                            FileMonitoring.InitParentVm(this);
                            // Posted on every dialog close, even when the scheduler was already
                            // running.
                            FileMonitoring.FileScheduler.PostTask(MonitoringProcess.StartResetSetting);
                        }
                    });

                    // リモート再起動機能の状態取得処理(全体が動作した後に開始したいがどこが最後状態化は不明なので、タイマーでクローズ後、規定時間経過後に開始)
                    // リモート再起動機能有効(機能無効でも良い場合)
                    if (1 == ConstantManager.Instance.GetAsInt("RemoteReset"))
                    {
                        // The remote reset timer is created only when RemoteReset is 1. A new
                        // timer is made and started on each pass through this branch.
                        DispatcherResetTimer = new DispatcherTimer();  // タイマー初期化
                        DispatcherResetTimer.Tick += DispatcherResetTimer_Tick; // イベントハンドラの登録
                        // A 650 ms interval; DispatcherResetTimer_Tick handles each tick on the UI
                        // thread.
                        DispatcherResetTimer.Interval = new TimeSpan(0, 0, 0, 0, 650);      // 前回値との比較した間隔
                        DispatcherResetTimer.Start();                      // タイマースタート
                    }

                    // The await above completes before this point, so the remote reset timer
                    // starts only after file monitoring has been set up.
                    break;
            }
        }

        /// <summary>
        /// AutoLoginDialogが閉じられた時に発生するイベントを受け取る
        /// </summary>
        private void AutoLoginDialog_DialogClosed(object sender, DialogStateChangedEventArgs e)
        {
            // The handler unsubscribes itself first, so it runs for a single dialog close.
            DialogManager.DialogClosed -= AutoLoginDialog_DialogClosed;
            //ウィンドウ情報を復元する
            RestorationWindowState();

            //HS有効の場合、
            if (1 == ConstantManager.Instance.GetAsInt("HSMode"))
            {
                //チェック用フラグの初期化
                initCheck = true;
                // Both flags are cleared before masterUnsavedStateDisp, which can only set them to
                // true.
                _updateCancel = false;
                // With this reset, a false value after the checks below means neither the sync
                // check nor the registry reported an unsaved state.
                _dbUnsyncFlg = false;

                //設定画面及び検索が開いていないなら
                if (!SettingContent.IsSettingShown && !SearchContent.IsSearchShown)
                {
                    // The sync check tick is called directly with null args, and only when neither
                    // the settings screen nor the search screen is shown.
                    DBSyncCheckTimer_Tick(this, null);
                }

                // A positive stored masterUnsaved value sets both _dbUnsyncFlg and _updateCancel.
                masterUnsavedStateDisp();

                foreach (var anItem in Tab_Dragablez.Items)
                {
                    // Matched by type name string; the result selects the warning or normal style
                    // for the maintenance tab.
                    if (anItem.GetType().Name == "SettingTabItem")
                    {
                        if (_dbUnsyncFlg)
                        {
                            ((SettingTabItem)anItem).SettingContent.MaintenanceTabItem.Style =
                                (Style)App.Current.Resources["SettingTabItemWrnContainerStyle"];
                        }
                        else
                        {
                            ((SettingTabItem)anItem).SettingContent.MaintenanceTabItem.Style =
                                (Style)App.Current.Resources["SettingTabItemContainerStyle"];
                        }

                        // メンテナンスの更新ボタンの状態を更新
                        var maint = ((SettingTabItem)anItem).SettingContent._MaintenanceSettingPart;
                        // The method returns after the first SettingTabItem, whether or not its
                        // maintenance part exists.
                        if (maint == null) return;
                        // Refreshes the maintenance update button state.
                        maint.SettingUpdateCheck();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ChangePasswordDialog が閉じられた時に発生するイベントを受け取る
        /// </summary>
        private async void ChangePasswordDialog_DialogClosed(object sender, DialogStateChangedEventArgs e)
        {
            // Same flow as the login close, but without UpdateCheck or the remote reset timer.
            switch (e.DialogState)
            {
                case DialogState.Closed:
                    // この後オートインポートするので、Highlightをかける
                    TreeSettingsParts.OnHighlight = true;
                    // External連携ファイルパスの監視を開始する
                    await Task.Run(() =>
                    {
                        // The same branch as in the login handler: auto-import timer with
                        // ExternalInterface2, otherwise the file scheduler.
                        if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ExternalInterface2))
                        {
                            OperationAssistants._autoImportTimer.Start();
                        }
                        else
                        {
                            // スレッドによるファイルシステムの紐づけ
                            if (FileMonitoring.FileScheduler == null || !FileMonitoring.FileScheduler.IsRunning)
                            {
                                // Started only when the scheduler is null or not running.
                                FileMonitoring.StartScheduler();
                                FileMonitoring.FileScheduler.Start();
                            }

                            // The view model is set before the reset task is posted.
                            FileMonitoring.InitParentVm(this);
                            // StartResetSetting is posted on each password dialog close.
                            FileMonitoring.FileScheduler.PostTask(MonitoringProcess.StartResetSetting);
                        }
                    });
                    // Control returns here after the worker task finishes.
                    break;
            }
        }

        /// <summary>
        /// 非設定時設定を登録する
        /// </summary>
        private void masterUnsavedStateReg(bool state)
        {
            // true is stored as 1 and false as 0.
            int hsDiv = 0;
            if (state)
                hsDiv = 1;
            // Any exception from the write or the save is caught and ignored, so the caller gets
            // no sign of a failure.
            try
            {
                // Sets masterUnsaved in the ASM300_Setting section; SaveRegistry then stores that
                // section.
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "masterUnsaved", hsDiv);
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 非設定状態を確認してフラグを設定する
        /// </summary>
        private void masterUnsavedStateDisp()
        {
            // Defaults to 0, so a failed read leaves the flags unchanged.
            int state = 0;
            try
            {
                // A read exception is ignored and the state stays 0.
                state = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "masterUnsaved");
            }
            catch (Exception)
            {
            }

            // Any positive value counts as unsaved; 0 or a negative value changes nothing. The
            // flags are never set to false here.
            if (state > 0)
            {
                // Both flags are set together.
                _dbUnsyncFlg = true;
                _updateCancel = true;
            }
        }

        #region その他コントロール

        private void ItemDragStarted(object sender, DragablzDragStartedEventArgs e)
        {
            // Each AsmTabItem is told a tab drag started.
            foreach (var item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tabItem)
                    tabItem.ExecDragStarted();
            }
        }

        private void ItemDragCompleted(object sender, DragablzDragCompletedEventArgs e)
        {
            // Each AsmTabItem is told the tab drag finished.
            foreach (var item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tabItem)
                    tabItem.ExecDragCompleted();
            }
        }

        /// <summary>
        /// The full-screen button's visibility is refreshed before the flyout is shown, so it
        /// matches the tab selected now.
        /// </summary>
        private void MenuButton_Click(object sender, RoutedEventArgs e)
        {
            // ボタンの表示を変更する
            SetVisibilityButton();

            // メニュー表示
            _menuFlyout.Show();
        }

        /// <summary>
        /// Public so other code can refresh the button as the selected tab changes.
        /// </summary>
        public void SetVisibilityButton()
        {
            // フルスクリーンボタンの表示にする
            if (Tab_Dragablez.SelectedItem is OperationTabItem || Tab_Dragablez.SelectedItem is LiveTabItem)
            {
                // The button shows only when an operation or live tab is selected.
                _menuFlyout.FullScreenButton.Visibility = Visibility.Visible;
            }
            else
            {
                // Collapsed rather than hidden, so it takes no layout space.
                _menuFlyout.FullScreenButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fires both when the menu flyout opens and when it closes.
        /// </summary>
        private void MenuFlyout_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // While the flyout is visible, the window ignores hit tests (unless _isWindowClosed is
            // set) and cannot be resized. On close, hit testing returns and the resize mode
            // becomes CanResize.
            if (_menuFlyout.IsVisible)
            {
                // 開いた場合
                if (!_isWindowClosed)
                {
                    // Skipped once _isWindowClosed is set.
                    this.IsHitTestVisible = false;
                }
                // Applied even after the window is closed.
                ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                // 閉じた場合
                if (!_isWindowClosed)
                {
                    // Skipped once _isWindowClosed is set.
                    this.IsHitTestVisible = true;
                }
                // CanResize here, which differs from the CanResizeWithGrip set after a title-bar
                // drag.
                ResizeMode = ResizeMode.CanResize;
            }

            // アクティブにする
            this.Activate();
        }

        private void ScaleSlider_ValueChangeCompleted(object sender, RoutedEventArgs e)
        {
            // The slider value is read as a percentage: 150 gives a scale of 1.5.
            var slider = sender as Slider;
            // The sender must be a Slider.
            ChangeScale(slider.Value / 100d);
        }

        public void FullScreenButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender is compared by Name with the flyout's full-screen button.
            var senderButton = sender as Button;
            // When the click came from the flyout's button, closing the flyout is queued at Loaded
            // priority rather than done right away.
            if (sender != null && senderButton.Name == _menuFlyout.FullScreenButton.Name)
            {
                // Loaded priority lets the current input handling finish before the flyout closes.
                Dispatcher.BeginInvoke((new Action(()=>{ _menuFlyout.Close(); })), System.Windows.Threading.DispatcherPriority.Loaded);
            }

            // Stays null unless the selected tab is a LiveTabItem.
            LiveTabItem liveTab=null;
            if(Tab_Dragablez.SelectedItem is LiveTabItem)
            {
                // The selected live tab's data is used for the log and for the deferred
                // notification.
                liveTab = (LiveTabItem)Tab_Dragablez.SelectedItem;
            }

            // フルスクリーンモード切り替え
            if(liveTab==null)
            {
                // 運用
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_DISP_FULL_SCREEN", false, false, false, opeItem.OperationTabItemContent._commonData);
            }
            else
            {
                // Live
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_DISP_FULL_SCREEN", false, false, false, liveTab.LiveTabItemContent._commonData);
            }
            // Toggles full-screen mode; the log above is written before the change.
            SetFullscreenMode(!IsFullscreenMode, ConstantManager.CallControls.None);

            // なぜかこの関数で設定した値がLive/運用画面起動時に上書きされるので、画面起動完了後にセットし直す
            Dispatcher.BeginInvoke((new Action(() =>
            {
                // Live/運用画面起動時に上書きされる値を再設定
                if (liveTab != null)
                {
                    // Queued at Loaded priority. It builds an action that sends FullScreenNty(1)
                    // or FullScreenNty(0), reading IsFullscreenMode when the action runs, and
                    // hands it to the live tab's WcfCtl.SetAction.
                    Action action = new Action(() =>
                    {
                        // Read when the action runs, not when it was created.
                        if (IsFullscreenMode)
                        {
                            // 1 means full screen.
                            liveTab.LiveTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(1);
                        }
                        else
                        {
                            // 0 means not full screen.
                            liveTab.LiveTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(0);
                        }
                    });
                    // WcfCtl decides when the action runs.
                    liveTab.LiveTabItemContent.LiveIPAssist.WcfCtl.SetAction(action);
                }
                // 単画面ライインなら
                if (ConstantManager.Lineup == ConstantManager.Servers.ASM290)
                {
                    // For the ASM290 lineup, the operation tab gets the same action whatever tab
                    // is selected, so both tabs can receive it.
                    Action action = new Action(() =>
                    {
                        // Read when the action runs.
                        if (IsFullscreenMode)
                        {
                            // 1 means full screen.
                            OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(1);
                        }
                        else
                        {
                            // 0 means not full screen.
                            OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(0);
                        }
                    });
                    // Registered on the operation tab's WcfCtl.
                    OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.SetAction(action);
                }
            })), System.Windows.Threading.DispatcherPriority.Loaded);

        }

        #endregion
    }
}
