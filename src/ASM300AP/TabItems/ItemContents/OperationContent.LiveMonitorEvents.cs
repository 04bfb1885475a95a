/*
 * Handles notifications from the live monitor's WCF client for one operation tab: frame overlay
 * visibility, network errors, full-screen changes, live close, monitoring group changes, and
 * sequence start or pause. Each Cl...NtyEvent handler logs START and END lines, catches any
 * exception, and logs only its message, so a failure inside a handler does not reach the caller.
 * The handlers update the tab's menu flags, its group and sequence state, and its display control,
 * then send matching requests back through _liveIP_Assist.WcfCtl. Network errors are routed by tab
 * name. An OPE tab passes them to the master window's alarm control. A LIVE tab handles them in
 * NetworkErrorEventHandlerLive, which then writes wait state 0 for the equipment into shared
 * memory while holding AsmMutex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using ImageAreaUC = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    public partial class OperationContent : Border, IDisposable
    {
        /// <summary>
        /// Param 1 sets the first AVMD frame flag and Param 2 sets the second; each change is
        /// applied through its CheckedChanged method. Any other value clears both flags and applies
        /// both changes. Param 1 leaves the second flag as it was, and Param 2 leaves the first.
        /// Example: Param 1 then Param 2 leaves both checked, and a following Param 0 clears both.
        /// A null data skips everything except the START and END log lines.
        /// </summary>
        public void ClAVMDFrameVisibleNtyEvent(ClAVMDFrameVisibleNtyData data)
        {
            try
            {
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClAVMDFrameVisibleNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");
                if (data != null)
                {
                    if(data.Param == 1)
                    {
                        _mnuAvmdFrame_Checked = true;
                        mnuAvmdFrame_CheckedChanged();
                    } else if(data.Param == 2)
                    {
                        _mnuAvmdFrame2_Checked = true;
                        mnuAvmdFrame2_CheckedChanged();
                    } else
                    {
                        _mnuAvmdFrame_Checked = false;
                        _mnuAvmdFrame2_Checked = false;
                        mnuAvmdFrame_CheckedChanged();
                        mnuAvmdFrame2_CheckedChanged();
                    }

                    // Param is saved to RegistryAssistant's per-group data only for the four
                    // numbered live tab groups. The main live group and any other group id save
                    // nothing.
                    switch (this._tabGrpId)
                    {
                        case (int)TabIdKind.TabGrpLive:

                            break;
                        case (int)TabIdKind.TabGrpLive1:
                            RegistryAssistant.Instance.Live1Data.LiveFrameDisplay = data.Param;
                            break;
                        case (int)TabIdKind.TabGrpLive2:
                            RegistryAssistant.Instance.Live2Data.LiveFrameDisplay = data.Param;
                            break;
                        case (int)TabIdKind.TabGrpLive3:
                            RegistryAssistant.Instance.Live3Data.LiveFrameDisplay = data.Param;
                            break;
                        case (int)TabIdKind.TabGrpLive4:
                            RegistryAssistant.Instance.Live4Data.LiveFrameDisplay = data.Param;
                            break;
                        default:
                            break;
                    }
                }
                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged; the stack trace is dropped.
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClAVMDFrameVisibleNtyEvent()" + ex.Message);
            }
        }

        /// <summary>
        /// ﾈｯﾄﾜｰｸｴﾗｰ通知ｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="data"></param>
        public void ClNetworkErrorNtyEvent(ClNetworkErrorNtyData data, ClNetworkErrorNtyData.NetworkErrorType type)
        {
            APLog.RnoteOverOPE();

            try
            {
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClNetworkErrorNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");

                // The fields of data are copied into a NetworkErrorEventArgs, so the later
                // handlers work on one object. If data is null, the first field read throws and
                // the catch below logs it.
                int equipmentID = 0;
                int cameraID = 0;
                string messageID = "";
                NetworkErrorStatus networkErrorInfo = NetworkErrorStatus.Connect;
                AsDateTime occurTime;
                bool appExeState = false;

                equipmentID = data.equipmentID;
                cameraID = data.cameraId;
                messageID = data.messageID;
                // The raw code is cast without a range check. A value with no named
                // NetworkErrorStatus member still reaches the default branch of
                // NetworkErrorEventHandlerLive.
                networkErrorInfo = (NetworkErrorStatus)data.networkErrorInfo;
                // occurTime is built from the raw time together with its time zone and summer-time
                // flag, so the alarm handlers receive a zone-aware AsDateTime.
                occurTime = new AsDateTime(data.occurTime, data.timeZone, data.summertime);
                appExeState = data.appExeState;

                NetworkErrorEventArgs obj = new NetworkErrorEventArgs(equipmentID,
                                            cameraID,
                                            messageID,
                                            networkErrorInfo,
                                            occurTime,
                                            appExeState);

                // On an OPE tab the error goes only to the alarm control. When the tab is not
                // hosted in a MasterWindow, GetWindow yields null or another window type, and the
                // error is dropped here without a log line.
                if (this._tabName == TabNameType.OPE)
                {
                    MasterWindow parent = Window.GetWindow(this) as MasterWindow;
                    if (parent != null)
                    {
                        parent.AlarmEventControl.NetworkErrorEventHandler(obj);
                    }
                }

                // liveタブのネットワークエラー処理
                if (this._tabName == TabNameType.LIVE)
                {
                    // The LIVE tab first sends its own camera requests and updates shared memory,
                    // then decides on the popup.
                    this.NetworkErrorEventHandlerLive(obj);


                    // An empty message id or NW_LOG_CAMERAUID_OK shows no popup. Any other id is
                    // shown through App.MasterWindow on its OpeItem, whichever window hosts this
                    // tab.
                    if (obj.MessageId != "" && obj.MessageId != "NW_LOG_CAMERAUID_OK")
                    {
                        // NW切断系ｴﾗｰﾒｯｾｰｼﾞを鑑視ﾂﾘｰ上に表示する
                        App.MasterWindow.AlarmEventControl.NetworkErrorPopup(App.MasterWindow.OpeItem, obj);
                    }
                }

                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClNetworkErrorNtyEvent()" + ex.Message);
            }
        }

        /// <summary>
        /// ﾈｯﾄﾜｰｸｴﾗｰ情報通知処理
        /// </summary>
        /// <param name="e">ｲﾍﾞﾝﾄ情報</param>
        public void NetworkErrorEventHandlerLive(NetworkErrorEventArgs e)
        {
            APLog.Print("TRACE", APLog.LogLevel.Invariant, "LiveMonitor.NetworkErrorEventHandler()");

            // Every one of these must hold: e, DataContext, a created live IP link, the assistant
            // and its WcfCtl. If any is missing, no server request and no shared-memory write
            // happens; only the END line below is logged.
            if (e != null && this.DataContext != null && IsLiveIpCreated && _liveIP_Assist != null && _liveIP_Assist.WcfCtl != null)
            {
                APLog.Print("TRACE"
                          , APLog.LogLevel.Invariant
                          , "LiveMonitor.NetworkErrorEventHandler()"
                          + " EquipmentId=" + e.EquipmentId.ToString("d")
                          + ", CameraId=" + e.CameraId.ToString("d")
                          + ", ErrInfo=" + e.NetworkErrorInfo
                          + ", MessageId=" + e.MessageId);

                // The enum is switched as int, so each case compares the numeric code.
                switch ((int)e.NetworkErrorInfo)
                {
                    // On reconnect the camera's video is requested again with MultiNowStop.
                    case (int)NetworkErrorStatus.Connect:   // カメラユニット接続
                        // 映像要求
                        this._liveIP_Assist.WcfCtl.MoniRestartNty(SvMoniRestartNtyData.RestartType.MultiNowStop, e.EquipmentId, e.CameraId);
                        break;

                    // While the sequence timer exists and is enabled, a disconnect only sets
                    // _commonData._sequenceRegeneration and sends nothing. Without a running timer
                    // it sends the same MultiNowStop request as Connect.
                    case (int)NetworkErrorStatus.Disconnect:   // カメラユニット切断
                        // 映像停止要求
                        if (this.displayControl.SequenceTimer != null && this.displayControl.SequenceTimer.IsEnabled == true)
                        {
                            _commonData._sequenceRegeneration = true;
                        }
                        else
                        {
                            this._liveIP_Assist.WcfCtl.MoniRestartNty(SvMoniRestartNtyData.RestartType.MultiNowStop, e.EquipmentId, e.CameraId);
                        }
                        break;

                    // When zoom/pan is held by another user, a Power fisheye control request is
                    // sent for the camera. The joystick case below sends nothing.
                    case (int)NetworkErrorStatus.ZoomPanAlreadyGetUsingByAnother:
                        // 操作権限通知
                        this._liveIP_Assist.WcfCtl.FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType.Power, e.EquipmentId, e.CameraId);
                        break;

                    case (int)NetworkErrorStatus.JoystickAlreadyGetUsingByAnother:
                        break;

                    // The two release failures differ only in the fisheye control type sent:
                    // Release here, and ReleaseUndefined in the next case.
                    case (int)NetworkErrorStatus.ReleaseFailure:
                        // 操作権限解除通知
                        this._liveIP_Assist.WcfCtl.FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType.Release, e.EquipmentId, e.CameraId);
                        break;

                    case (int)NetworkErrorStatus.ReleaseFailureUndefined:
                        // 操作権限解除通知
                        this._liveIP_Assist.WcfCtl.FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType.ReleaseUndefined, e.EquipmentId, e.CameraId);
                        break;

                    // (エンコードできない状態|解像度設定変更エラー|フレームレート設定変更エラー|GOVレート設定変更エラー)
                    case (int)NetworkErrorStatus.ChangeFailureEncode:
                    // Encode, resolution, frame rate and GOV rate failures share one path: a
                    // MultiRestart request, instead of the MultiNowStop used for Connect.
                    case (int)NetworkErrorStatus.GetChangeresResultErr:
                    case (int)NetworkErrorStatus.GetChangefrateResultErr:
                    case (int)NetworkErrorStatus.GetChangegovResultErr:
                        // 映像再要求
                        this._liveIP_Assist.WcfCtl.MoniRestartNty(SvMoniRestartNtyData.RestartType.MultiRestart, e.EquipmentId, e.CameraId);
                        break;

                    // The cipher key prompt opens only when both isReCall and isWaiting stay true.
                    case (int)NetworkErrorStatus.CipherKeyError:
                        {
                            bool isReCall = true;
                            bool isWaiting = true;
                            int imageArea = 0;

                            // A running sequence suppresses the prompt.
                            if (this.displayControl.SequenceTimer != null && this.displayControl.SequenceTimer.IsEnabled == true)
                            {
                                isReCall = false;
                            }

                            // The loop takes the first display area whose camera is e.CameraId. If
                            // no area matches, imageArea stays 0, the same value as a match in
                            // area 0.
                            for (var n = 0; n < this._commonData._areaInfo.Length; n++)
                            {
                                if (this._commonData._areaInfo[n].imageInfo.cameraID == e.CameraId)
                                {
                                    imageArea = n;
                                    break;
                                }
                            }
                            // Example: in a multi-area mode with the camera found in area 2,
                            // imageArea is 2, isWaiting becomes false, and no dialog opens. In
                            // Single mode, or with a match in area 0, the dialog opens.
                            if (this._commonData._areaMode != ImageAreaUC.AreaModeType.Single
                             && imageArea > 0)
                            {
                                isWaiting = false;
                            }

                            if (isReCall && isWaiting)
                            {
                                // The worker thread only posts the dialog to the Dispatcher. The
                                // dialog therefore opens asynchronously, and this handler goes on
                                // to the shared-memory step without waiting for a password.
                                Thread thre = new Thread(() =>
                                {
                                    this.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        CipherConfirmDialog cd = new CipherConfirmDialog(Window.GetWindow(this));

                                        // ShowDialog returns a nullable bool. Only an explicit
                                        // true sends the key, with Pass1's password and the area
                                        // index found above.
                                        if (cd.ShowDialog().Value == true)
                                        {
                                            this._liveIP_Assist.WcfCtl.SetCipherKeyNty(e.CameraId, cd.Pass1.Password, imageArea);
                                        }
                                    }));
                                });
                                thre.Start();
                            }
                        }
                        break;

                    default:
                        // Any other status, including codes with no named member, stops the
                        // camera's area. The status is passed as its int code, along with true.
                        this._liveIP_Assist.WcfCtl.StopAreaNty(e.EquipmentId, e.CameraId, (int)e.NetworkErrorInfo, true);

                        break;
                }

                // The mutex is held only around the shared-memory write. The helper catches its
                // own exceptions, so ReleaseMutex is still reached when the write fails.
                AsmMutex.WaitMutex(AsmMutex.Mutex);
                // LiveMain is the default. Only TabId values Live1 to Live4 select their own
                // shared-memory name.
                SharedMemoryName procId = SharedMemoryName.LiveMain;

                if (this.TabId == (int)TabIdKind.TabGrpLive1)
                {
                    procId = SharedMemoryName.Live1;
                }
                else if (this.TabId == (int)TabIdKind.TabGrpLive2)
                {
                    procId = SharedMemoryName.Live2;
                }
                else if (this.TabId == (int)TabIdKind.TabGrpLive3)
                {
                    procId = SharedMemoryName.Live3;
                }
                else if (this.TabId == (int)TabIdKind.TabGrpLive4)
                {
                    procId = SharedMemoryName.Live4;
                }
                // State 0 is written for the equipment after every switch branch, including the
                // ones that sent no request. The helper's parameter doc gives 0 as no wait.
                EquipmentIDProcWaitFlgSetInfoShare(procId, e.EquipmentId, 0);

                AsmMutex.ReleaseMutex(AsmMutex.Mutex);
            }
            // This END line is printed even when the guard above failed.
            APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
        }

        /// <summary>
        /// 鑑視別ＰＣの機器ＩＤ処理中状態を通知する
        /// </summary>
        /// <param name="sharedMemoryName">鑑視ﾂﾘｰ名</param>
        /// <param name="eqipId">機器ID</param>
        /// <param name="state">0:ノーウェイト、1:処理中、2:ウェイト中、3:閉局</param>
        private void EquipmentIDProcWaitFlgSetInfoShare(SharedMemoryName sharedMemoryName, int eqipId, int state)
        {
            try
            {
                // Exceptions are logged in full with ToString and then swallowed, so callers never
                // see a shared-memory failure.
                SharedMemoryComponent.EquipmentIDProcWaitFlgSetInfoShare(sharedMemoryName, eqipId, state);
            }
            catch (Exception ex)
            {
                APLog.Print("MainForm", APLog.LogLevel.Invariant, "EquipmentIDProcWaitFlgSetInfoShare() ★Exception ex=" + ex.ToString());
            }
        }

        /// <summary>
        /// The flag is echoed to the server as 1 or 0, kept in _fullStatus, and applied to the
        /// hosting window if it is a MasterWindow or a ChildWindow. Any other host gets no mode
        /// change.
        /// </summary>
        public void ClFullScreenNtyEvent(ClFullScreenNtyData data)
        {
            try
            {
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClFullScreenNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");

                // _fullStatus is cleared first. If FullScreenNty throws, the flag stays false, no
                // window is changed, and the catch logs the message.
                this._fullStatus = false;
                if (data.fullScreenFlg == true)
                {
                    this._liveIP_Assist.WcfCtl.FullScreenNty(1);
                    this._fullStatus = true;
                }
                else
                {
                    this._liveIP_Assist.WcfCtl.FullScreenNty(0);
                    this._fullStatus = false;
                }
                Window parent = Window.GetWindow(this);
                MasterWindow window = parent as MasterWindow;
                if (window != null)
                {
                    window.SetFullscreenMode(this._fullStatus);
                }
                else
                {
                    ChildWindow childWindow = parent as ChildWindow;
                    if (childWindow != null)
                    {
                        childWindow.SetFullscreenMode(this._fullStatus);
                    }
                }
                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClFullScreenNtyEvent()" + ex.Message);
            }
        }

        /// <summary>
        /// ﾗｲﾌﾞ鑑視終了通知ｲﾍﾞﾝﾄ
        /// </summary>
        public void ClLiveCloseNtyEvent()
        {
            try
            {
                // The live close notification is only logged; no state changes here.
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClLiveCloseNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");

                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClLiveCloseNtyEvent()" + ex.Message);
            }
        }

        /// <summary>
        /// 鑑視ｸﾞﾙｰﾌﾟ変更通知ｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="data"></param>
        public void ClGroupChangeNtyEvent(ClGroupChangeNtyData data)
        {
            try
            {
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClGroupChangeNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");

                // Group mode is set and sequence state cleared before data is checked, so a null
                // data or an unknown group still leaves sequence mode.
                _groupStatus = true;
                _sequenceStatus = false;
                _sequenceSeq = -1;
                // シーケンスタイマーが動いている時は、停止
                if (this._displayControl.SequenceTimer != null)
                {
                    this._liveIP_Assist.WcfCtl.SequenceStateNty(false);
                    this._displayControl.SequenceTimer.Stop();
                    this._displayControl.SequenceTimer = null;
                    this._commonData._flgFullScreenForm = false;
                }

                if (data != null)
                {
                    // The tree lookup uses data.GroupNo. With no match, none of the server calls
                    // or the layout change below happen, but the state reset above remains.
                    AsmTreeViewModel model = this.GetGroupTreeViewItem(this.GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, data.GroupNo);
                    if (model != null)
                    {
                        // _groupSeq keeps data.GroupNo, while the server receives
                        // model.GroupInfo.GroupSeq. The order is group change, image drawing
                        // suspended, all areas stopped, camera layout, and finally StartGroupLive.
                        this._groupSeq = data.GroupNo;
                        // グループ変更を通知
                        this._liveIP_Assist.WcfCtl.GroupChangeNty(model.GroupInfo.GroupSeq);
                        // 画像描画中断要求を通知
                        this._liveIP_Assist.WcfCtl.AreaImageNty(false);
                        // 監視動作状態を通知
                        this._liveIP_Assist.WcfCtl.StopAllAreaNty(0);

                        // bSetLayout becomes true when at least one camera in the group has
                        // EquipmentId above 0. Example: ids {0, 0, 3} send CamLayoutNty(1), and
                        // all zeros send CamLayoutNty(0).
                        bool bSetLayout = false;

                        // 機器ＩＤが状態中の場合 
                        foreach (CameraGroupDataModel item in model.GroupInfo.CameraGroupData)
                        {
                            if(item.EquipmentId > 0)
                            {
                                bSetLayout = true;
                            }
                        }
                        if (bSetLayout == true)
                        {
                            // 映像画面情報を通知
                            this._liveIP_Assist.WcfCtl.CamLayoutNty(1);
                        }
                        else
                        {
                            // カメラレイアウト情報通知
                            this._liveIP_Assist.WcfCtl.CamLayoutNty( 0 );
                        }

                        // 配置画面を更新
                        this._displayControl.StartGroupLive(model.GroupInfo, false, data.callControl);
                    }
                }
                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClGroupChangeNtyEvent()" + ex.Message);
            }
        }

        /// <summary>
        /// 鑑視ｼｰｹﾝｽ変更通知ｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="data"></param>
        public void ClSequenceNtyEvent(ClSequenceNtyData data, ClSequenceNtyData.SequenceType type)
        {
            try
            {
                APLog.RnoteOverOPE();
                APLog.Print("TRACE", APLog.LogLevel.Invariant, "[WCF] ClSequenceNtyEvent() ");
                APLog.Print("WCF   ←", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " START");

                // Sequence types other than Start and StartStop fall through the switch, so only
                // the START and END lines are logged.
                switch (type)
                {
                    // ｼｰｹﾝｽ開始
                    case ClSequenceNtyData.SequenceType.Start:
                        {
                            APLog.RnoteOverUSER("シーケンス 開始");
                            APLog.Print("TRACE", APLog.LogLevel.Invariant, "LiveMainForm.mnuSequenceToolStripMenuItem_Click()");

                            // Starting a sequence clears group mode and sets _groupSeq to -1, the
                            // same way a group change clears sequence state.
                            _groupStatus = false;
                            _groupSeq = -1;
                            _sequenceStatus = true;

                            try
                            {
                                // Here only an enabled timer is stopped and dropped; a disabled
                                // timer object is left in place. The group change handler drops
                                // any timer.
                                if (_displayControl.SequenceTimer != null && _displayControl.SequenceTimer.IsEnabled == true)
                                {
                                    _displayControl.SequenceTimer.Stop();
                                    _displayControl.SequenceTimer = null;
                                    this._commonData._flgFullScreenForm = false;
                                }

                                // The lookup uses data.SequenceSeq. With no match, neither the
                                // layout notice nor StartSequence is sent, but the thread below
                                // still reports the sequence as started.
                                AsmTreeViewModel model = this.GetSequenceTreeViewItem(this.SequenceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, data.SequenceSeq);
                                if (model != null)
                                {
                                    this._sequenceSeq = data.SequenceSeq;
                                    bool bSetLayout = false;

                                    // 機器ＩＤが状態中の場合 
                                    foreach (CameraGroupModel item in model.SequenceInfo.SeqCameraGroupData)
                                    {
                                        // Every camera in every group of the sequence is checked.
                                        // Any EquipmentId above 0 sends layout 1, and otherwise
                                        // layout 0 is sent.
                                        foreach (CameraGroupDataModel item2 in item.CameraGroupData)
                                        {
                                            if (item2.EquipmentId > 0)
                                            {
                                                bSetLayout = true;
                                            }
                                        }
                                    }
                                    if (bSetLayout == true)
                                    {
                                        // 映像画面情報を通知
                                        this._liveIP_Assist.WcfCtl.CamLayoutNty(1);
                                    }
                                    else
                                    {
                                        // カメラレイアウト情報通知
                                        this._liveIP_Assist.WcfCtl.CamLayoutNty(0);
                                    }
                                    // The interval comes from this tab group's own combo box.
                                    // SelectedValue is unboxed to int, so a null or non-int value
                                    // throws and reaches the outer catch. Other group ids leave 0.
                                    int iInterval = 0;
                                    switch (this._tabGrpId)
                                    {
                                        case (int)TabIdKind.TabGrpLive:
                                            iInterval = (int)this.SequenceIntervalComboBox.SelectedValue;
                                            break;
                                        case (int)TabIdKind.TabGrpLive1:
                                            iInterval = (int)this.SequenceIntervalComboBoxLive1.SelectedValue;
                                            break;
                                        case (int)TabIdKind.TabGrpLive2:
                                            iInterval = (int)this.SequenceIntervalComboBoxLive2.SelectedValue;
                                            break;
                                        case (int)TabIdKind.TabGrpLive3:
                                            iInterval = (int)this.SequenceIntervalComboBoxLive3.SelectedValue;
                                            break;
                                        case (int)TabIdKind.TabGrpLive4:
                                            iInterval = (int)this.SequenceIntervalComboBoxLive4.SelectedValue;
                                            break;
                                    }
                                    // A shared interval above 2 overrides the combo box. Example:
                                    // combo 5 and shared 10 give 10, while combo 5 and shared 2
                                    // give 5.
                                    if (_commonData.SequenceInterval > 2)
                                    {
                                        iInterval = _commonData.SequenceInterval;
                                    }
                                    _displayControl.StartSequence(model.SequenceInfo, iInterval, ConstantManager.CallControls.None, false);
                                }

                                //WCFサーバーにｼｰｹﾝｽを通知する
                                Thread thre = new Thread(() =>
                                {
                                    // シーケンス状態通知
                                    this._liveIP_Assist.WcfCtl.SequenceStateNty(true);
                                    // ｼｰｹﾝｽ変更通知を通知
                                    this._liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.Start, data.SequenceSeq);
                                    // 排他制御終了通知を通知
                                    this._liveIP_Assist.WcfCtl.EndExclusionCtlNty(data.callControl);
                                });
                                // The three notifications run on a separate thread in this order:
                                // sequence state on, Start with data.SequenceSeq, then end of
                                // exclusive control with data.callControl. This method's try
                                // blocks do not cover that thread.
                                thre.Start();
                            }
                            catch
                            {
                                // The rethrow passes any failure to the outer catch, which logs
                                // its message.
                                throw;
                            }
                        }
                        break;

                    // ｼｰｹﾝｽ再生/一時停止
                    case ClSequenceNtyData.SequenceType.StartStop:
                        APLog.Print("TRACE", APLog.LogLevel.Invariant, "LiveMainForm.mnuSequenceStartStopToolStripMenuItem_Click()");

                        // SequenceSeq 1 means pause and any other value means resume. Both paths
                        // write an operation log entry, then send StartStop with the same
                        // SequenceSeq and end exclusive control with callControl.
                        if (data.SequenceSeq == 1)
                        {
                            OperationLogWriter.Write("OPE_LOG_LIVE_STOP_SEQUENCE", 0, 0, OPELOG_FORM_LIVE);
                            // Without a timer, pausing only updates the flags and icons; nothing
                            // is paused.
                            if (_displayControl.SequenceTimer != null) _displayControl.SequenceTimer.IsPause = true;
                            // Pausing clears _flgFullScreenForm, and resuming leaves it as it is.
                            this._commonData._flgFullScreenForm = false;
                            // The ON and OFF icons are switched only on tabs other than the main
                            // live tab; both paths make the icon grid visible.
                            if(this.TabId != (int)TabIdKind.TabGrpLive)
                            {
                                this.SequenceIconGrid.Visibility = Visibility.Visible;
                                this.SEC_ON.Visibility = Visibility.Hidden;
                                this.SEC_OFF.Visibility = Visibility.Visible;
                            }
                            
                        }
                        else
                        {
                            OperationLogWriter.Write("OPE_LOG_LIVE_START_SEQUENCE", 0, 0, OPELOG_FORM_LIVE);
                            if (_displayControl.SequenceTimer != null) _displayControl.SequenceTimer.IsPause = false;
                            if (this.TabId != (int)TabIdKind.TabGrpLive)
                            {
                                this.SequenceIconGrid.Visibility = Visibility.Visible;
                                this.SEC_ON.Visibility = Visibility.Visible;
                                this.SEC_OFF.Visibility = Visibility.Hidden;
                            }
                        }
                        //WCFサーバーにｼｰｹﾝｽを通知する
                        // ｼｰｹﾝｽ再生/一時停止を通知
                        this._liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.StartStop, data.SequenceSeq);
                        // 排他制御終了通知を通知
                        this._liveIP_Assist.WcfCtl.EndExclusionCtlNty(data.callControl);
                        break;
                }
                APLog.Print("WCF   　", APLog.LogLevel.Invariant, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                // Failures from either sequence branch end here and are logged by message only.
                APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] ClSequenceNtyEvent()" + ex.Message);
            }
        }
    }
}
