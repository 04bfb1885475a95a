/*
 * Animates the operation screen's layout and starts the live image processes. Clicking the control
 * separator or the camera and mic setup buttons toggles a flag and starts a fresh
 * GridLengthAnimation on a row or column, and turns hit testing off until that animation's
 * Completed handler removes it and assigns the final size. StartLive measures the image area on
 * the calling thread and hands an action to the WcfCtl of _liveIP_Assist. CreateLiveIP, on the UI
 * thread, resolves the monitor limits and a tab group slot, creates _liveIP_Assist and records its
 * processes in _commonData, initializes every sub-control and applies the start display.
 * StartLive, AdjustLiveIpSize and Asm30SetVisibilityEnhancementText all rely on the assistant that
 * CreateLiveIP assigns.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Threading;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Animations;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.Sepalators;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using OptionFunction = Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage.OptionFunction;
using UserDataModel = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.UserDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    public partial class OperationContent : Border, IDisposable
    {
        //コントロールプログレスボードが展開時の切り替えイベント
        void ControlSepalator_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new animation object is built on every click, so the Completed handler attached
            // below belongs to this one run only and handlers do not pile up on a shared instance.
            GridLengthAnimation gridAnimation = new GridLengthAnimation();

            // The flag is flipped before the animation starts. ControlAnimation_Completed reads
            // _isControlOpen and _toControlHeight, so both must already hold the target state when
            // the animation ends.
            if (_isControlOpen)
            {
                _isControlOpen = false;

                // Closing starts from the row's current Height and ends at 0. Opening starts from
                // the rendered ActualHeight in pixels and ends at the row's MaxHeight.
                _fromControlHeight = ControlPanel.Height;
                _toControlHeight = new GridLength(0);
                gridAnimation.EasingFunction = _easeClose;
                ControlSepalator.ToolTip = Properties.Resources.OPERATION_CONTENT_MAXIMIZE;

                // A null sender marks a call from code, such as SetControlPanelState. The registry
                // flag is then left unchanged, so only user clicks are persisted.
                if (null != sender)
                {
                    switch (TabName)
                    {
                        case TabNameType.OPE:
                            //　オペレーション画面制御エリア展開/格納状態レジストリ
                            RegistryAssistant.Instance.OpeData.OperationPanelCloseFlag = false;
                            break;

                        default:
                            break;
                    }
                }
            }
            else
            {
                _isControlOpen = true;

                _fromControlHeight = new GridLength(ControlPanel.ActualHeight);
                _toControlHeight = new GridLength(ControlPanel.MaxHeight);
                gridAnimation.EasingFunction = _easeOpen;
                ControlSepalator.ToolTip = Properties.Resources.OPERATION_CONTENT_MINIMIZE;

                if (null != sender)
                {
                    switch (TabName)
                    {
                        case TabNameType.OPE:
                            //　オペレーション画面制御エリア展開/格納状態レジストリ
                            RegistryAssistant.Instance.OpeData.OperationPanelCloseFlag = true;
                            break;

                        default:
                            break;
                    }
                }
            }
            // Hit testing stays off until ControlAnimation_Completed turns it back on. This keeps
            // a second click from starting an overlapping animation on the same row.
            ControlSepalator.IsHitTestVisible = false;
            gridAnimation.Completed += new EventHandler(ControlAnimation_Completed);
            gridAnimation.Duration = _duration;
            // HoldEnd keeps the end value on screen until the Completed handler removes the
            // animation and writes the same value as the base Height.
            gridAnimation.FillBehavior = FillBehavior.HoldEnd;
            gridAnimation.From = _fromControlHeight;
            gridAnimation.To = _toControlHeight;
            // ControlPanel is a RowDefinition, so the animation drives that row's height directly.
            ControlPanel.BeginAnimation(RowDefinition.HeightProperty, gridAnimation);
        }

        //コントロールプログレスボードエリア展開/格納アニメーションターミネイトイベント
        void ControlAnimation_Completed(object sender, EventArgs e)
        {
            //Height を指定してアニメーションを行った場合、
            //アニメーションだけ行われ、Visibilityが [Hidden] へと移行しない。
            //
            //回避策
            //　アニメーションを解除した後に、Heightに値を代入する
            //　
            //参考URL
            //　http://stackoverflow.com/questions/6786312/layout-doesnt-get-updated-after-height-animation-completes
            ControlPanel.BeginAnimation(RowDefinition.HeightProperty, null);
            // Passing null to BeginAnimation above drops the held animated value. Without this
            // assignment the row would snap back to its pre-animation Height.
            ControlPanel.Height = _toControlHeight;
            // The separator receives the new open state, and only after the row has reached its
            // final size.
            ControlSepalator.ChangeAllow(_isControlOpen);
            ControlSepalator.IsHitTestVisible = true;
        }


        //エリア展開/格納制御アニメーション
        void ControlTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The setup click handlers are toggles, so calling one while its panel is open closes
            // it. Each call does nothing if that button's animation is still running.
            if (_isCameraSettingOpen)
            {
                // The null sender and args mark this as a programmatic close rather than a user
                // click.
                CameraSetupButton_Click(null, null);
            }

            if (_isMicSettingOpen)
            {
                // The mic close is started here, and the camera control's mic panel close is
                // requested as well.
                MicSetupButton_Click(null, null);

                // カメラ操作の情報が変わった場合、アイコンの色が変わる可能性があるため、カメラ操作パネルもクローズする
                _cameraControl.MicSetupPanelClose(null, null);
            }

            //Hddエリア
            DisplayPartialHddPanel();
        }
       
        //カメラ操作制御アニメーション
        void CameraSetupButton_Click(object sender, RoutedEventArgs e)
        {
            // IsHitTestVisible doubles as the "animation in progress" guard: it is false from here
            // until CameraSetupAnimation_Completed.
            if (CameraSettingBtn.IsHitTestVisible)
            {
                GridLengthAnimation gridAnimation = new GridLengthAnimation();
                CameraSettingBtn.IsHitTestVisible = false;
                GridLength fromColumn;
                GridLength toColumn;
                ColumnDefinition targetColumn;
                // Closing widens the settings column from its rendered width back to 1*, after
                // first showing the control grid at 1* so both columns share the space. Opening
                // shrinks the control column to 40 pixels and shows the settings grid at 1*.
                if (_isCameraSettingOpen)
                {
                    _isCameraSettingOpen = false;

                    //カメラ操作制御のタブ状態を管理（0:カメラ操作パネル/1:カメラ操作詳細設定/2:マイク操作パネル)
                    //モードが変わっても前に開いていたモードが表示されるように
                    _commonData.cameraControlPanelPage = 0;

                    fromColumn = new GridLength(CameraSettingColumn.ActualWidth);
                    toColumn = new GridLength(1, GridUnitType.Star);
                    targetColumn = CameraSettingColumn;

                    gridAnimation.EasingFunction = _easeOpen;
                    CameraControlGrid.Visibility = Visibility.Visible;
                    CameraControlColumn.Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    _isCameraSettingOpen = true;

                    //カメラ操作制御のタブ状態を管理（0:カメラ操作パネル/1:カメラ操作詳細設定/2:マイク操作パネル)
                    _commonData.cameraControlPanelPage = 1;

                    // When opening, the control column is animated, not the settings column. It
                    // runs from its current pixel width down to a fixed 40-pixel strip.
                    fromColumn = new GridLength(CameraControlColumn.ActualWidth);
                    toColumn = new GridLength(40);
                    targetColumn = CameraControlColumn;

                    gridAnimation.EasingFunction = _easeClose;
                    CameraSettingGrid.Visibility = Visibility.Visible;
                    CameraSettingColumn.Width = new GridLength(1, GridUnitType.Star);
                }

                gridAnimation.Completed += new EventHandler(CameraSetupAnimation_Completed);
                gridAnimation.Duration = _duration;
                gridAnimation.FillBehavior = FillBehavior.HoldEnd;
                gridAnimation.From = fromColumn;
                gridAnimation.To = toColumn;
                // Only targetColumn is animated. The other column was already given its final
                // width above.
                targetColumn.BeginAnimation(ColumnDefinition.WidthProperty, gridAnimation);
            }
        }

        //カメラ操作制御アニメーションターミネイトイベント
        void CameraSetupAnimation_Completed(object sender, EventArgs e)
        {
            // The branch follows the flag set at click time. Example: after an open, the control
            // grid is collapsed and held at 40 pixels. After a close, the settings grid is
            // collapsed and its column set to 0, giving the control column all the space.
            if (_isCameraSettingOpen)
            {
                //Height を指定してアニメーションを行った場合、
                //アニメーションだけ行われ、Visibilityが [Hidden] へと移行しない。
                //
                //回避策
                //　アニメーションを解除した後に、Heightに値を代入する
                //　
                //参考URL
                //　http://stackoverflow.com/questions/6786312/layout-doesnt-get-updated-after-height-animation-completes
                CameraControlColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                CameraControlGrid.Visibility = Visibility.Collapsed;
                CameraControlColumn.Width = new GridLength(40);
                CameraSettingColumn.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                CameraSettingColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                CameraSettingGrid.Visibility = Visibility.Collapsed;
                CameraControlColumn.Width = new GridLength(1, GridUnitType.Star);
                CameraSettingColumn.Width = new GridLength(0);
            }

            // Re-enabling the button ends the guard that CameraSetupButton_Click checked.
            CameraSettingBtn.IsHitTestVisible = true;
        }

        /// <summary>
        /// 外部からの処理で、マイク設定パネルを閉じます。
        /// Polling で実行された場合は、なるべくすぐに画面を更新するため、Dispatcher.BeginInvoke()で呼び出します。
        /// 他スレッドからパラメータを上手に渡して呼び出す方法が見つからなかったので、
        /// いったん Invoke に処理を逃してからパラメータを渡すようにしました。
        /// </summary>
        /// <param name="sender">パソコンテレビ伝送センターからの場合はnullを指定。</param>
        /// <param name="e">パソコンテレビ伝送センターからの場合はnullを指定。</param>
        public void MicSetupPanelClose(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the work on the UI thread and returns at once, so callers on
            // other threads can use this method. The lambda captures sender and e and passes them
            // on unchanged.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // IsVisible is true only while the mic settings grid is shown. Checking it keeps
                // the toggle below from opening a closed panel.
                if (MicSettingGrid.IsVisible)
                {
                    MicSetupButton_Click(sender, e);
                }

                return;
            }));
        }

        //マイク操作制御アニメーション
        void MicSetupButton_Click(object sender, RoutedEventArgs e)
        {
            // Same re-entry guard as the camera button: MicSettingBtn stays disabled until
            // MicSetupAnimation_Completed.
            if (MicSettingBtn.IsHitTestVisible)
            {
                GridLengthAnimation gridAnimation = new GridLengthAnimation();
                MicSettingBtn.IsHitTestVisible = false;
                GridLength fromColumn;
                GridLength toColumn;
                ColumnDefinition targetColumn;
                // Closing widens MicSettingColumn back to 1* and shows the control grid again.
                // Opening shrinks CameraControlColumn to 40 pixels and shows the mic grid at 1*.
                if (_isMicSettingOpen)
                {
                    _isMicSettingOpen = false;

                    //カメラ操作制御のタブ状態を管理（0:カメラ操作パネル/1:カメラ操作詳細設定/2:マイク操作パネル)
                    //モードが変わっても前に開いていたモードが表示されるように
                    _commonData.cameraControlPanelPage = 0;

                    fromColumn = new GridLength(MicSettingColumn.ActualWidth);
                    toColumn = new GridLength(1, GridUnitType.Star);
                    targetColumn = MicSettingColumn;

                    gridAnimation.EasingFunction = _easeOpen;
                    CameraControlGrid.Visibility = Visibility.Visible;
                    CameraControlColumn.Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    _isMicSettingOpen = true;

                    //カメラ操作制御のタブ状態を管理（0:カメラ操作パネル/1:カメラ操作詳細設定/2:マイク操作パネル)
                    _commonData.cameraControlPanelPage = 2;

                    // When opening, the animation starts from the control column's rendered width,
                    // so an earlier layout change does not cause a jump.
                    fromColumn = new GridLength(CameraControlColumn.ActualWidth);
                    toColumn = new GridLength(40);
                    targetColumn = CameraControlColumn;

                    gridAnimation.EasingFunction = _easeClose;
                    MicSettingGrid.Visibility = Visibility.Visible;
                    MicSettingColumn.Width = new GridLength(1, GridUnitType.Star);
                }

                gridAnimation.Completed += new EventHandler(MicSetupAnimation_Completed);
                gridAnimation.Duration = _duration;
                gridAnimation.FillBehavior = FillBehavior.HoldEnd;
                gridAnimation.From = fromColumn;
                gridAnimation.To = toColumn;
                // CameraSettingColumn is not touched here, so its width stays as the camera toggle
                // last left it.
                targetColumn.BeginAnimation(ColumnDefinition.WidthProperty, gridAnimation);
            }

        }

        //マイク操作制御アニメーションターミネイトイベント
        void MicSetupAnimation_Completed(object sender, EventArgs e)
        {
            // After an open, the control grid is collapsed at 40 pixels. After a close, the mic
            // column goes to 0 and the control column regains 1*. In both cases the animation is
            // removed first so the assigned widths take effect.
            if (_isMicSettingOpen)
            {
                //Height を指定してアニメーションを行った場合、
                //アニメーションだけ行われ、Visibilityが [Hidden] へと移行しない。
                //
                //回避策
                //　アニメーションを解除した後に、Heightに値を代入する
                //　
                //参考URL
                //　http://stackoverflow.com/questions/6786312/layout-doesnt-get-updated-after-height-animation-completes
                CameraControlColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                CameraControlGrid.Visibility = Visibility.Collapsed;
                CameraControlColumn.Width = new GridLength(40);
                MicSettingColumn.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                MicSettingColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                MicSettingGrid.Visibility = Visibility.Collapsed;
                CameraControlColumn.Width = new GridLength(1, GridUnitType.Star);
                MicSettingColumn.Width = new GridLength(0);
            }

            // This clears the guard tested in MicSetupButton_Click.
            MicSettingBtn.IsHitTestVisible = true;
        }

        //Ip表示のスケールを変えず、サイズを調整する
        public void AdjustLiveIpSize()
        {
            // The resize is delegated to the display control.
            _displayControl.liveMainFormIP_resize();
        }

        /// <summary>
        /// ライブ開始
        /// </summary>
        /// <param name="equipmentID"></param>
        /// <param name="cameraID"></param>
        /// <param name="callControl"></param>
        public void StartLive(
            int equipmentID,
            int cameraID, ConstantManager.CallControls callControl)
        {
            // ライブ表示配信開始
            var wcfCtl = _liveIP_Assist.WcfCtl;
            // The display area is measured now, on the calling thread, because the action below
            // runs only when the WcfCtl executes it.
            int width;
            int height;

            LiveIpProcessAssistant.GetProcessDisplayArea(Window.GetWindow(this), ImageAreaGrid, out width, out height);
            // The lambda captures equipmentID, cameraID and callControl. Lookups of channel and
            // names happen inside it, at run time.
            Action action = () =>
            {
                // _bWaitStartLive stays true for the whole action. The finally block clears it
                // even when an exception is thrown.
                _bWaitStartLive = true;

                try
                {
                    string threadInfo = " [" + Thread.CurrentThread.ManagedThreadId + "]";
                    APLog.Print("TRACE", APLog.LogLevel.Debug, "→SplitDisplay Action開始"+threadInfo);
                    
                    // Playback mode is reset to normal search before the live image is switched.
                    commonControl.SetDisplaySdPlayMode(SdSearchStatus.NormalSearch);
                    int _cameraCh = DisplayControl.GetCameraCh(cameraID);
                    string _equipmentName = DisplayControl.GetEquipmentName(equipmentID);
                    int _equipmentType = DisplayControl.GetEquipmentType(equipmentID);
                    string _cameraName = DisplayControl.GetCameraName(cameraID);

                    // EquipmentsLive always receives CallControls.Ope. The caller's callControl is
                    // used only for the area mode change that follows.
                    _displayControl.EquipmentsLive(cameraID, _cameraCh,
                    equipmentID, _equipmentName, _equipmentType, _cameraName, ConstantManager.CallControls.Ope);

                    // The area mode currently stored in _commonData is reapplied after the live
                    // switch.
                    imageArea_AreaModeChange(_commonData._areaMode, callControl);
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the caller gets no failure signal beyond
                    // the log.
                    APLog.Print("ERROR", APLog.LogLevel.Debug, "WCFサービスでエラー発生。" + ex);
                }
                finally
                {
                    _bWaitStartLive = false;
                }
            };
            // The action only starts when the WcfCtl runs it. StartLive itself returns without
            // waiting.
            wcfCtl.SetAction(action);
        }

        /// <summary>
        ///  メニューパネルの展開状態を制御する
        /// </summary>
        /// <param name="isOpen">期待する状態</param>
        /// <param name="isParentTrigger">parent操作によるトリガ</param>
        public void SetMenuPanelState(bool isOpen, bool isParentTrigger)
        {
            // The third argument is always true on this path.
            MenuSepalatorOperation(isOpen, isParentTrigger, true);
        }

        /// <summary>
        ///  コントロールパネルの展開状態を制御する
        /// </summary>
        /// <param name="isOpen">期待する状態</param>
        public void SetControlPanelState(bool isOpen)
        {
            //ControlSepalator_MouseLeftButtonDown内が
            //状態値が思い切り逆になっているようなので考慮
            _isControlOpen = !isOpen;

            // The null sender skips the registry write. Example: isOpen = true sets _isControlOpen
            // to false, so the toggle takes its open branch and animates to MaxHeight.
            ControlSepalator_MouseLeftButtonDown(null, null);
        }

        /// <summary>
        /// ダウンロードキューのディスプレイの位置変更する
        /// </summary>
        /// <param name="scale"></param>
        public void SetDownloadQueueWindowScaleChange(double scale)
        {
            // The scale is passed through unchanged to the download control.
            _downloadCommonControl.ChangeDownloadQueueDisplaySize(scale);
        }

        /// <summary>
        /// ASMオペレーション画面用初期表示制御
        /// </summary>
        private void SetOpeInitDisplay()
        {
            // Only tab group 0 continues. Every live group returns without changing the display.
            switch(_tabGrpId)
            {
                case 0:
                    break;
                default:
                    return;
            }

            //一般エリアを開く
            _userLevelResourceControl.SetOpeInitDisplay();
        }
        
        /// <summary>
        /// モニター最大数設定を確認する
        /// </summary>
        /// <returns></returns>
        public bool CheckMaxMonitor()
        {
            // Stays false for any tab group id outside 0 to 4.
            bool result = false;

            MaxMonitorSettingModel maxMonitorSetting = new MaxMonitorSettingModel();
            UserDataModel userDataModel = null;

            // The logged-on user's record is loaded first, because its AdminFlag and
            // MaxMonitorInfo decide which limits apply.
            Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(
                Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userDataModel);

            // Admins (AdminFlag 1) and users without the SettingSharing option read the
            // system-wide limits. Non-admin users with SettingSharing use the limits stored on
            // their own user record.
            if (userDataModel.AdminFlag == 1)
            {
                Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitorSetting);
            }
            else if (ConstantManager.OptionList.Contains(OptionFunction.SettingSharing))
            {
                maxMonitorSetting = userDataModel.MaxMonitorInfo;
            }
            else
            {
                Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitorSetting);
            }

            // Group 0 maps to OpeMonitorMax, and groups 1 to 4 map to LiveMonitorMax,
            // Live1MonitorMax, Live2MonitorMax and Live3MonitorMax. A limit of 0 or less means no
            // monitor is allowed.
            switch (_tabGrpId)
            {
                case 0:
                    if (maxMonitorSetting.OpeMonitorMax > 0)
                    {
                        result = true;
                    }
                    break;
                case 1:
                    if (maxMonitorSetting.LiveMonitorMax > 0)
                    {
                        result = true;
                    }
                    break;
                case 2:
                    if (maxMonitorSetting.Live1MonitorMax > 0)
                    {
                        result = true;
                    }
                    break;
                case 3:
                    if (maxMonitorSetting.Live2MonitorMax > 0)
                    {
                        result = true;
                    }
                    break;
                case 4:
                    if (maxMonitorSetting.Live3MonitorMax > 0)
                    {
                        result = true;
                    }
                    break;
            }

            return result;
        }

        // LiveIPを生成する
        public void CreateLiveIP(TabNameType tabName, bool reboot, int tabId, bool clear = true)
        {
            // ライブIPスレッドが完了していないタブを指定された場合
            if (!IsShown)
            {
                // This path returns before IsLiveIpCreated is reset.
                APLog.Print("DEBUG", APLog.LogLevel.Debug, "RebootChildControl Tab closed.");
                return;
            }

            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            // IsLiveIpCreated stays false until the very end of the creation action.
            IsLiveIpCreated = false;
            // Off the UI thread, the call is reposted to the dispatcher and this call returns. The
            // reposted call always passes false for clear, whatever the caller gave.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new DelegateCreateLiveIP(CreateLiveIP),
                    tabName, reboot, tabId, false
                );

                return;
            }

            // ツールバー初期化
            InitializeToolbar(tabName, SettingsType.INI, clear);

            //モニター最大数設定取得
            MaxMonitorSettingModel maxMonitorSetting = new MaxMonitorSettingModel();
            // The monitor limits are resolved the same way as in CheckMaxMonitor: admin or no
            // SettingSharing uses the global setting, otherwise the user's own copy.
            UserDataModel userDataModel = null;

            Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(
                Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userDataModel);

            if (userDataModel.AdminFlag == 1)
            {
                Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitorSetting);
            }
            else if (ConstantManager.OptionList.Contains(OptionFunction.SettingSharing))
            {
                maxMonitorSetting = userDataModel.MaxMonitorInfo;
            }
            else
            {
                Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitorSetting);
            }

            string tabNameTem = string.Empty;
            bool isTimeline = false;

            // _tabName is stored before slot selection. The switch below decides _tabGrpId.
            _tabName = tabName;

            // OPE always takes group 0. LIVE takes a group only when LiveMaxScreenNumber is
            // positive and AddLive2Monitor is licensed, and otherwise keeps its previous
            // _tabGrpId.
            switch (tabName)
            {
                case TabNameType.OPE:
                    _tabGrpId = 0;
                    break;
                case TabNameType.LIVE:
                    if (RegistryAssistant.Instance.LiveMaxScreenNumber > 0 && ConstantManager.OptionList.Contains(OptionFunction.AddLive2Monitor))
                    {
                        if (tabId < 0) // タブ指定が無い場合はスロット番号の小さい順に空きを探す
                        {
                            // Slots 1 to 4 use LiveIpIndex bits 0 to 3. The first slot with a
                            // positive limit and a free bit is claimed. Example: LiveMonitorMax 0
                            // and Live1MonitorMax 2 with bit 1 free gives _tabGrpId 2 and sets bit
                            // 1. If no slot qualifies, _tabGrpId is left unchanged.
                            for (int idx = 1; idx <= 4; idx++)
                            {
                                if (idx > 1 && !ConstantManager.OptionList.Contains(OptionFunction.AddLive2Monitor))
                                {
                                    break;
                                }
                                int maxScreen = 0;
                                switch (idx)
                                {
                                    case 1:
                                        maxScreen = maxMonitorSetting.LiveMonitorMax;
                                        break;
                                    case 2:
                                        maxScreen = maxMonitorSetting.Live1MonitorMax;
                                        break;
                                    case 3:
                                        maxScreen = maxMonitorSetting.Live2MonitorMax;
                                        break;
                                    case 4:
                                        maxScreen = maxMonitorSetting.Live3MonitorMax;
                                        break;
                                }
                                if (maxScreen > 0 && !LiveIpIndex.Get(idx - 1))
                                {
                                    _tabGrpId = idx;
                                    LiveIpIndex.Set(idx - 1, true);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // An explicit tabId is zero-based: tabId 0 is group 1 and uses
                            // LiveMonitorMax. A slot with no monitors allowed returns without
                            // creating anything.
                            if (tabId > 0 && !ConstantManager.OptionList.Contains(OptionFunction.AddLive2Monitor))
                            {
                                return;
                            }
                            int maxScreen = 0;
                            switch (tabId + 1)
                            {
                                case 1:
                                    maxScreen = maxMonitorSetting.LiveMonitorMax;
                                    break;
                                case 2:
                                    maxScreen = maxMonitorSetting.Live1MonitorMax;
                                    break;
                                case 3:
                                    maxScreen = maxMonitorSetting.Live2MonitorMax;
                                    break;
                                case 4:
                                    maxScreen = maxMonitorSetting.Live3MonitorMax;
                                    break;
                            }
                            if (maxScreen <= 0)
                            {
                                return;
                            }
                            // If the slot's bit is already set, _tabGrpId is not updated and the
                            // previous group id is used.
                            if (!LiveIpIndex.Get(tabId))
                            {
                                _tabGrpId = tabId + 1;
                                LiveIpIndex.Set(tabId, true);
                            }
                        }
                        // Live tabs hide the toolbar, the menu separator and every side expander,
                        // leaving only the image area.
                        ToolBarGrid.Visibility = Visibility.Collapsed;
                        MenuSeparator.Visibility = Visibility.Collapsed;
                        DeviceTreeExpander.Visibility = Visibility.Collapsed;
                        QuickPlayExpanader.Visibility = Visibility.Collapsed;
                        SearchExpander.Visibility = Visibility.Collapsed;
                        DownloadExpander.Visibility = Visibility.Collapsed;
                        AlarmLogExpander.Visibility = Visibility.Collapsed;
                        HardwareErrorExpander.Visibility = Visibility.Collapsed;
                        NetworkErrorExpander.Visibility = Visibility.Collapsed;
                    }
                    break;
            }

            // Example: a LIVE tab in group 2 gets the LIVE display name followed by "2". Tab types
            // other than OPE and LIVE leave tabNameTem empty, which skips creation below.
            switch (tabName)
            {
                case TabNameType.OPE:
                    tabNameTem = TabNameExt.DisplayName(TabNameType.OPE);
                    break;
                case TabNameType.LIVE:
                    tabNameTem = TabNameExt.DisplayName(TabNameType.LIVE) + _tabGrpId;
                    break;
            }

            // 各コンテンツの接頭語を変更する
            SetExpanderGroupName(_tabGrpId);

            // The screen count starts from the operation limit and is replaced for groups 1 to 4.
            // Each live group also creates its shared memory manager once, reuses it on later
            // calls, and records its name in _memName.
            int maxScreen2 = maxMonitorSetting.OpeMonitorMax;
            switch (_tabGrpId)
            {
                case 1:
                    maxScreen2 = maxMonitorSetting.LiveMonitorMax;
                    if (_sharedMemoryManager1 == null)
                    {
                        _sharedMemoryManager1 = new SharedMemoryManager(SharedMemoryName.share1, 768);
                    }
                    _memName = SharedMemoryName.share1;
                    break;
                case 2:
                    maxScreen2 = maxMonitorSetting.Live1MonitorMax;
                    if (_sharedMemoryManager2 == null)
                    {
                        _sharedMemoryManager2 = new SharedMemoryManager(SharedMemoryName.share2, 768);
                    }
                    _memName = SharedMemoryName.share2;
                    break;
                case 3:
                    maxScreen2 = maxMonitorSetting.Live2MonitorMax;
                    if (_sharedMemoryManager3 == null)
                    {
                        _sharedMemoryManager3 = new SharedMemoryManager(SharedMemoryName.share3, 768);
                    }
                    _memName = SharedMemoryName.share3;
                    break;
                case 4:
                    maxScreen2 = maxMonitorSetting.Live3MonitorMax;
                    if (_sharedMemoryManager4 == null)
                    {
                        _sharedMemoryManager4 = new SharedMemoryManager(SharedMemoryName.share4, 768);
                    }
                    _memName = SharedMemoryName.share4;
                    break;
                case 0:
                    maxScreen2 = maxMonitorSetting.OpeMonitorMax;
                    break;
            }

            // A live process is only created for a valid group with a resolved tab name.
            if (_tabGrpId >= 0 && tabNameTem != string.Empty)
            {
                Action action = () =>
                {
                    try
                    {
                        // The exclusion control is set up for this group before the processes are
                        // started.
                        ExclusionControl.ExclusionControlManage.Instance.CreateExclusionControl(_tabGrpId);

                        // The hosting window's native handle is passed to the assistant. This
                        // needs the control to be attached to a shown window.
                        var wndHandle = ((HwndSource)PresentationSource.FromVisual(Window.GetWindow(this))).Handle;
                        _liveIP_Assist = new LiveIpProcessAssistant();
                        // A new assistant replaces any earlier one on every call, including
                        // reboots.
                        _liveIP_Assist.CreateLiveIP(wndHandle, maxScreen2, tabNameTem, _tabGrpId, this, reboot);


                        // The life-check timer gets this content and _commonData and is started
                        // right away.
                        _liveIpLifeCheckTimer = new Timer.LiveIpLifeCheckTimer(30, this, _commonData);
                        _liveIpLifeCheckTimer.Start();

                        AsmWindowViewModel avm = DataContext as AsmWindowViewModel;
                        // The current horizontal scale from the window's view model is sent to the
                        // live process.
                        _liveIP_Assist.WcfCtl.SetDisplayScaleNty(avm.ScaleX);

                        // m_IP is reset and then used as a running index. Each process stores its
                        // window handle, its Process object and a life-check value of 1 at the
                        // same position in the three arrays.
                        _commonData.m_IP = 0;
                        foreach (Process prc in _liveIP_Assist.LiveIP)
                        {
                            _commonData.appWin[_commonData.m_IP] = prc.MainWindowHandle;
                            _commonData.appProc[_commonData.m_IP] = prc;
                            _commonData._IPLifeCheck[_commonData.m_IP] = 1;
                            _commonData.m_IP++;
                        }

                        MasterWindow master = Application.Current.MainWindow as MasterWindow;
                        if (master != null)
                        {
                            // コントロール
                            master.systemMenuControl.Init(LiveIPAssist, reboot, this, master.OpeItem.OperationTabItemContent.displayControl, cameraControl, hddControl, sdControl, morControl);
                        }

                        // TabId in _commonData must be set before the sub-controls are
                        // initialized, since they share _commonData.
                        _commonData.TabId = _tabGrpId;
                        // Every sub-control receives the new assistant and the reboot flag, so
                        // none of them keeps the one replaced above.
                        _commonControl.Init(LiveIPAssist, reboot, 0, 0, 0, AdminType.CommonUser);
                        _displayControl.Init(this, LiveIPAssist, reboot);
                        _cameraControl.Init(this, LiveIPAssist, reboot);
                        _hddControl.Init(this, LiveIPAssist, isTimeline, reboot);
                        _sdControl.Init(this, LiveIPAssist, reboot);
                        _visibilityEnhancementControl.Init(this, LiveIPAssist, reboot);
                        _cu950Control.Init(this, LiveIPAssist, reboot);
                        _morControl.Init(this, LiveIPAssist, reboot);

                        // 右クリックメニューの幅を合わせるため、ここでハンドルを渡しておく
                        master.AlarmEventControl.InitializedHddSleepInfo(_hddControl);

                        switch (ConstantManager.Lineup)
                        {
                            case ConstantManager.LineupValue.Lite:
                                LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.A30);
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        // On failure, the slot bit claimed during slot selection is released so
                        // another live tab can take it. Group 0 never claims a bit.
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error : " + e);
                        if (_tabGrpId > 0)
                        {
                            LiveIpIndex.Set(_tabGrpId - 1, false);
                        }
                    }

                    // This block runs even if creation above failed, with its own error logging.
                    try
                    {
                        // Pending dispatcher work is processed first, so the tab's selection and
                        // layout are current before sizing.
                        DoEventsAssistants.DoEvents();

                        // Only the selected tab is fitted to the image area. Background tabs have
                        // their process windows moved out of view.
                        if (GetParentTabItem(this).IsSelected)
                        {
                            AdjustLiveIpSize();
                        }
                        else
                        {                            
                            foreach (Process prc in _liveIP_Assist.LiveIP)
                            {
                                //プロセス(ライブ画面)終了時の位置ずれを回避するためにマイナス座標へ移動
                                _liveIP_Assist.HideChildProcess(prc.MainWindowHandle);
                            }
                        }
                        
                        // The Lite lineup only sends screen information. The Ap lineup applies GUI
                        // settings on a first start, not on a reboot.
                        switch (ConstantManager.Lineup)
                        {
                            case ConstantManager.LineupValue.Lite:
                                Asm30SetVisibilityEnhancementText();
                                break;

                            case ConstantManager.LineupValue.Ap:
                                if (!reboot)
                                {
                                    //Gui設定初期設定
                                    _userLevelResourceControl.SetGuiSetting();
                                }
                                break;
                        }

                        // The group and sequence trees are rebuilt on both first start and reboot.
                        SetGroupTree();
                        SetSequenceTree();

                        //スタート表示実行
                        if (!reboot)
                        {
                            // With HsMode set in the registry, HSBC start is used only when the
                            // HSMode or RemoteReset constant is 1. Every other case falls back to
                            // the normal start monitor.
                            if (1 == RegistryAssistant.Instance.OpeData.HsMode)
                            {
                                if ( (1 == ConstantManager.Instance.GetAsInt("HSMode")) ||
                                   (1 == ConstantManager.Instance.GetAsInt("RemoteReset")) ){
                                  HSBCStartMonitor();
                                } else {
                                  SetStartMonitor();
                                }
                            }
                            else
                            {
                                SetStartMonitor();
                            }

                            // A full-screen start applies only to group 0, and only if its tab is
                            // selected. The process is notified as well.
                            if (_tabGrpId == 0 &&
                                 RegistryAssistant.Instance.StartScreenMode == RegistryAssistant.StartScreenModeType.FullScreenStart)
                            {
                                if (TabSelected)
                                {
                                    MasterWindow myWindow = (MasterWindow)Application.Current.MainWindow;
                                    myWindow.SetFullscreenMode(true, ConstantManager.CallControls.Ope);
                                    _liveIP_Assist.WcfCtl.FullScreenNty(1);
                                }
                            }
                            else
                            {
                                // Otherwise the saved window state is read, and group 0 replays
                                // the full-screen button click when the last session ended in full
                                // screen.
                                ASMWindowState asmWindowState = WindowStateAssistant.ReadWindowStateInfo();
                                switch (_tabGrpId)
                                {
                                    case 0:
                                        if (asmWindowState.MasterWindowInfo.FullscreenMode == true)
                                        {
                                            ((MasterWindow)Application.Current.MainWindow).FullScreenButton_Click(null, null);
                                        }
                                        break;
                                }
                            }

                            // First-start display setup. SetOpeInitDisplay itself returns for
                            // groups other than 0.
                            SetOpeInitDisplay();
                        }
                        else
                        {
                            // On reboot, only group 0 in full-screen mode resends the context menu
                            // type to the new process.
                            switch (_tabGrpId)
                            {
                                case 0:
                                    MasterWindow myWindow = (MasterWindow)Application.Current.MainWindow;
                                    if (myWindow.IsFullscreenMode)
                                    {
                                        _liveIP_Assist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.A30);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error : " + e);
                    }

                    // A reboot restarts the status and log timers for the OPE tab, then resets the
                    // live layout for OPE or LIVE using the screen count resolved above.
                    if (reboot)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Exec Reboot");

                        if (TabName == TabNameType.OPE)
                        {
                            StatusTimer.Start();
                            LogTimer.Start();
                        }

                        if (TabName == TabNameType.OPE)
                        {
                            ResetLiveIpForOpe(maxScreen2);
                        }
                        else if (TabName == TabNameType.LIVE)
                        {
                            ResetLiveIpForLive(maxScreen2);
                        }
                    }

                    MasterWindow masterAlarm = (MasterWindow)Application.Current.MainWindow;
                    // TabId 0 sends an audio extraction notice of NONE. TabId 1 cancels alarm mode
                    // on the live monitor alarm control when it is not Normal.
                    if (TabId == 0)
                    {
                        LiveIPAssist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.NONE, "");
                    }
                    else if (TabId == 1)
                    {
                        if(masterAlarm.LiveMonitorAlarmEventControl.MonitaState != Asx.Logic.AlarmEvent.MonitorMode.Normal)
                        {
                            masterAlarm.LiveMonitorAlarmEventControl.mnuAlarmModeCancelToolStripMenuItem_Click();

                        }
                    }

                    // This is reached even after a logged failure above, so it marks that the
                    // attempt has finished, not that it succeeded.
                    IsLiveIpCreated = true;
                };

                // When the control is already in a window, the action runs at once. Otherwise it
                // is queued at Render priority, by which time the window needed for the handle
                // lookup should exist.
                if (Window.GetWindow(this) != null)
                {
                    action();
                }
                else
                {
                    Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.Render);
                }
            }
        }

        /// <summary>
        /// Vbox側に画面情報を設定する
        /// </summary>
        private void Asm30SetVisibilityEnhancementText()
        {
            try
            {
                // This reads the assistant created by CreateLiveIP.
                var wcfCtl = _liveIP_Assist.WcfCtl;
                Action action = () =>
                {
                };
                // The action is passed to the WcfCtl, as in StartLive.
                wcfCtl.SetAction(action);
            }
            catch
            {
                throw;
            }
        }
    }
}
