/*
 * Handles commands that arrive from an HTTP command listener, sets up that listener from registry
 * settings, and opens and closes the side menu panel of the operation view. The command handler
 * switches on the command type and sends each request to one of several places: display and
 * playback controllers, ASDB lookups that fill models through ref parameters, WCF notifications to
 * the live window, the sequence timer, or application shutdown. Which path runs depends on
 * _tabGrpId (0 for the AP side, otherwise the IP side) and, for icon updates, on TabId. The menu
 * code animates the panel's column width, blocks the separator from clicks until the animation's
 * Completed handler fixes the final width, and stores the open state per tab in registry data.
 */
using Lorvolin.Bus.Asx.FW.ControllerLib.Cu950;
using Lorvolin.Bus.Asx.FW.HttpCommandLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.SystemManagementLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Animations;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.FW.APLogLib;
using static Lorvolin.Bus.Asx.FW.Common.ConstantManager;
using OperationDataModel = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    public partial class OperationContent
    {
        #region ASM30HttpCommand Method
        /// <summary>
        /// ASM30HttpCommandの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ASM300HttpCommandArrvalExecution(object sender, HttpCommandEventArgs e)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.HttpCommandArrvalExecution()");

            // These locals start null and are filled through ref parameters by the ASDB lookup in
            // whichever case uses them; they are declared once because the switch cases share one
            // scope.
            OperationDataModel.CameraGroupModel groupInfo = null;
            OperationDataModel.SequenceListModel sequenceInfo = null;
            OperationDataModel.CameraModel cameraInfo = null;
            OperationDataModel.EquipmentModel equipInfo = null;
            SvImageInfoNtyData imageInfo = null;
            SvClearFrameNtyData clearFrameNty = null;
            // viewType is overwritten only by the fisheye cases, which pass it on at once; no
            // other case reads it.
            var viewType = FishEyeReceiveModeType.INITIAL_VIEW;

            // コンテキストメニューが表示されている場合は閉じる
            _liveIP_Assist.WcfCtl.CloseContextMenuNty();

            // コマンドタイプをチェック
            switch (e.CommandType)
            {
                // Image relay assigns cameras to display areas. Before the loop, in AUTO_GROUP
                // area mode only the first position is kept: with 3 positions, RemoveRange(1, 2)
                // leaves only element 0.
                case HttpCommandType.COMMAND_IMAGE_RELAY:
                    // カメラ画像転送コマンドの場合

                    // 再生モードは対象外
                    if (_commonData.PlayState == PlayStateType.PLAY)
                    {
                        // In PLAY state the command is dropped before any area selection or frame
                        // reset takes place.
                        break;
                    }

                    // エリア選択
                    _displayControl.selectAreaNoCheck(_commonData._areaMode, ref _commonData._selectArea);
                    // マルチモードの場合は、選択エリアは１つのみ対象
                    if (_commonData._areaMode == AreaModeType.AUTO_GROUP)
                    {
                        // 選択数を1つにする
                        if (e.PosInfo.Count > 1)
                            e.PosInfo.RemoveRange(1, e.PosInfo.Count - 1);
                    }

                    // Each position is converted to an area index. Positions that the conversion
                    // rejects are skipped without any action. A failed camera lookup clears that
                    // area, while a camera the user may not view leaves the area as it was.
                    foreach (var info in e.PosInfo)
                    {
                        // intAreaPos is only meaningful when ChangeAreaPsitionForASM30HttpCommand
                        // returns true.
                        int intAreaPos;

                        // エリアの位置を確認
                        if (_displayControl.ChangeAreaPsitionForASM30HttpCommand(info.position, out intAreaPos))
                        {
                            // カメラ情報読み込み
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetExternalCameraInfo(info.camereNo, ref cameraInfo) == 0)
                            {

                                // The equipment record for the camera's EquipmentId is loaded into
                                // equipInfo, and StartLiveForEquipmentAndPosition later receives
                                // that record with the requested camera in its CameraList.
                                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(cameraInfo.EquipmentId, ref equipInfo);

                                // ユーザーが表示権限を持っているカメラかチェック
                                if (PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(1, cameraInfo.CameraId))
                                {
                                    // The requested camera is put into the equipment's camera
                                    // list, keyed by CameraId, so the live start for this area
                                    // covers it.
                                    equipInfo.CameraList.Add(cameraInfo.CameraId, cameraInfo);
                                    // 画像配信
                                    _displayControl.StartLiveForEquipmentAndPosition(equipInfo, intAreaPos, CallControls.CMD_CONTROLLER_ASM30,
                                                                                     true);
                                }
                            }
                            else
                            {
                                // A nonzero return from GetExternalCameraInfo counts as "no such
                                // camera", so only this one area is cleared and the name text is
                                // blanked.
                                _commonControl.SpecificAreaClear(new[] { intAreaPos });
                                // BeginInvoke queues the text change on the UI dispatcher without
                                // waiting, so it may take effect after this method returns.
                                Dispatcher.BeginInvoke(new Action(() => RecorderAndCamNameTextBlock.Text = " "));

                                // 操作ログ(カメラ情報表示消去[外部指令])
                                CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_CLEAR", false, false, false, _commonData);
                            } 
                        }
                    }

                    // 選択枠の再設定
                    _displayControl.ChangeRaiseNumberOfArea(_commonData._areaMode, _commonData._selectArea);

                    // The selection frame is applied again from the current area mode and selected
                    // area, even when no position matched.
                    break;

                // Multi display: an empty PosInfo only switches the screen split, while a
                // non-empty one also assigns cameras to areas in the same call.
                case HttpCommandType.COMMAND_MULTI_DISPLAY:
                    // マルチ画面表示指示の場合
                    if (e.PosInfo.Count <= 0)
                    {
                        // マルチ切り替え
                        AreaModeType areaMode = _displayControl.ScreenCntToAreaMode(e.JudgeScreenType);
                        // ScreenCntToAreaMode converts the command's JudgeScreenType into the
                        // AreaModeType that mnuStrokesSwitch expects.
                        _displayControl.mnuStrokesSwitch(areaMode, CallControls.CMD_CONTROLLER_ASM30);
                    }
                    else
                    {
                        // イメージ情報作成
                        imageInfo = new SvImageInfoNtyData()
                        {
                            areaMode = e.JudgeScreenType
                        };
                        // The per-area assignment is built from the whole event by
                        // GetImageInfoFromHttpCommand, and the layout comes from JudgeScreenType
                        // set above.
                        imageInfo.area = _displayControl.GetImageInfoFromHttpCommand(e);

                        // マルチ切り替え＆カメラ割り当て
                        _displayControl.mnuStrokesSwitchEx(imageInfo, CallControls.CMD_CONTROLLER_ASM30);
                    }

                    break;

                // Group display resets the sequence mode to 0 and hides the clear frame (mode and
                // area -1) before it looks up the group. An unknown group number therefore still
                // leaves these two notifications in effect.
                case HttpCommandType.COMMAND_GROUP_DISPLAY:
                    // グループ表示指示の場合
                    LiveIPAssist.WcfCtl.SetSeqModeNty(0);
                    // クリアフレーム非表示
                    clearFrameNty = new SvClearFrameNtyData()
                    {
                        mode = -1,
                        area = -1
                    };
                    // The group starts only if the ASDB lookup returns 0 and the group's GroupSeq
                    // is also found in the group tree view.
                    LiveIPAssist.WcfCtl.ClearFrameNty(clearFrameNty);
                    // グループ情報チェック
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetExternalGroupInfo(e.GroupNo, ref groupInfo) == 0)
                    {
                        // 画面分割算出
                        int scrCnt = LayoutAssistant.GetScreenCount(groupInfo.ScreenCount);

                        //ロジック層にグループ情報がセットされている場合のみ
                        if (GetGroupTreeViewItem(GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, groupInfo.GroupSeq) != null)
                        {
                            // ASM300AP
                            if (_tabGrpId == 0)
                            {
                                // 16画面以上の画面表示指示の場合はメッセージ表示
                                if (scrCnt > RegistryAssistant.Instance.OperationMaxScreenNumber && !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.LIVE_MASALA_EN))
                                {
                                    // When the screen count is over the registry maximum and the
                                    // LIVE_MASALA_EN option is not licensed, the command goes
                                    // through the CU950 group-select path with a
                                    // GP_SEL_2DIGIT_STATE key event for this group. For example,
                                    // with a maximum of 16, a 25-screen group takes this path,
                                    // while a 16-screen group does not, because the test is
                                    // strictly greater.
                                    Cu950KeyEventArgs tmpArgsCu950 = new Cu950KeyEventArgs(Cu950Function.GP_SEL_2DIGIT_STATE, e.GroupNo);
                                    cu950Control.CuController_GroupSelect(sender, tmpArgsCu950, CallControls.CMD_CONTROLLER_ASM30, true);
                                }
                                else
                                {
                                    // グループ画像配信
                                    _displayControl.StartLiveForGroup(groupInfo.GroupSeq, CallControls.CMD_CONTROLLER_ASM30);
                                }
                            }
                            // ASM300IP
                            else
                            {
                                // The IP side hands the group start to the live window over WCF
                                // and writes the operation log only when a WCF control exists. The
                                // AP branch above writes no log here.
                                if (_liveIP_Assist.WcfCtl != null)
                                {
                                    _liveIP_Assist.WcfCtl.SetStartGroupNty(groupInfo.GroupSeq, CallControls.CMD_CONTROLLER_ASM30);
                                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_GROUP", false, false, false, _commonData);
                                }
                            }
                            
                        }
                    }

                    break;
                // Sequence display first brings forward the operation tab (AP) or switches the
                // live window to SEQ mode (IP). It then hides the clear frame before looking up
                // the sequence.
                case HttpCommandType.COMMAND_SEQ_DISPLAY:
                    // シーケンス表示指示の場合

                    // ASM300AP
                    if (_tabGrpId == 0)
                    {
                        App.MasterWindow.OpeItem.IsSelected = true;
                    }
                    else
                    {
                        // ASM300IP
                        LiveIPAssist.WcfCtl.SetSeqModeNty((int)(MasterWindow.ModeType.SEQ));
                    }
                        

                    // クリアフレーム非表示
                    clearFrameNty = new SvClearFrameNtyData()
                    {
                        mode = -1,
                        area = -1
                    };
                    // Like the group case, the sequence runs only when the ASDB lookup returns 0
                    // and the SequenceSeq is found in the sequence tree view.
                    LiveIPAssist.WcfCtl.ClearFrameNty(clearFrameNty);
                    // シーケンス情報チェック
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetExternalSequenceInfo(e.SequenceNo, ref sequenceInfo) == 0)
                    {
                        // シーケンス情報有無チェック
                        if (GetSequenceTreeViewItem(SequenceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>,sequenceInfo.SequenceSeq) != null)
                        {
                            //シーケンス再生中
                            if (_displayControl.SequenceTimer != null &&
                                _displayControl.SequenceTimer.IsEnabled)
                            {
                                ////シーケンス再生中のタイマを解除
                                _displayControl.SequenceTimer.Stop();
                                // A sequence that is running is stopped and its timer reference
                                // dropped before the new one starts. Clearing _flgFullScreenForm
                                // means the full-screen switch further down fires only if
                                // StartSequence sets the flag again.
                                _displayControl.SequenceTimer = null;

                                ////シーケンスウィンドウと全画面モードのフラグOFF
                                _commonData._flgFullScreenForm = false;
                            }

                            // 切り替えタイミング
                            int seqInterval = e.SequenceInterval;
                            // An interval of zero or less falls back to the stored setting, which
                            // is divided by 1000 with integer truncation: 7500 becomes 7, and
                            // anything under 1000 becomes 0.
                            if (seqInterval <= 0)
                            {
                                // 設定されているシーケンス表示タイミングを取得
                                LiveMonitorSettingModel settingDataModel = new LiveMonitorSettingModel();
                                // A fresh settings model is filled by reference from ASDB; only
                                // its SequenceInterval is used.
                                ASDBRemoteObjectManager.Instance.ASDB.GetLiveMonitorInfo(ref settingDataModel);
                                seqInterval = settingDataModel.SequenceInterval / 1000;
                            }

                            // ASM300AP
                            if (_tabGrpId == 0)
                            {
                                //シーケンス読み込み
                                _displayControl.StartSequence(sequenceInfo, seqInterval, CallControls.CMD_CONTROLLER_ASM30);


                                // isFull comes from whichever window hosts this control. A host
                                // that is neither MasterWindow nor ChildWindow leaves it false.
                                bool isFull = false;

                                if(Window.GetWindow(this) is MasterWindow mw)
                                {
                                    isFull = mw.IsFullscreenMode;
                                }
                                else if(Window.GetWindow(this) is ChildWindow cw)
                                {
                                    isFull = cw.IsFullscreenMode;
                                }

                                //全画面モード表示じゃない場合
                                if (_commonData._flgFullScreenForm && !isFull)
                                {
                                    // The full-screen button handler is called with null
                                    // arguments, and only when the sequence asks for full screen
                                    // and the window is not in it yet.
                                    FullScreenButton_Click(null, null);
                                }

                                //クリックしたかの判断を行う
                                _liveIP_Assist.WcfCtl.EndExclusionCtlNty(CallControls.CMD_CONTROLLER_ASM30);
                            }
                            // ASM300IP
                            else
                            {
                                // The IP side records the play state, sequence, interval and a
                                // zero GroupSeq in _commonData before the WCF null check, so this
                                // state is kept even when no notification can be sent.
                                _commonData.PlayState = PlayStateType.PLAY_SEQ;
                                _commonData.SequenceSeq = sequenceInfo.SequenceSeq;
                                _commonData.SequenceInterval = seqInterval;
                                _commonData.GroupSeq = 0;

                                if (_liveIP_Assist.WcfCtl != null)
                                {
                                    _liveIP_Assist.WcfCtl.SetStartSequenceNty(sequenceInfo.SequenceSeq, CallControls.CMD_CONTROLLER_ASM30);
                                    // 操作ログ(シーケンス起動[外部指令])
                                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SEQ_START", false, false, false, _commonData);
                                }
                            }
                        }
                    }

                    break;
                // Sequence close acts only while a sequence timer exists and is enabled. Otherwise
                // nothing happens, including no log.
                case HttpCommandType.COMMAND_SEQ_CLOSE:
                    // シーケンス停止

                    //シーケンス再生中かどうか
                    if(_displayControl.SequenceTimer != null &&
                       _displayControl.SequenceTimer.IsEnabled)
                    {
                        // The AP side runs the full close handler. The IP side only pauses the
                        // timer, shows the "off" icon and notifies STOP, so the sequence can be
                        // resumed with the restart command.
                        if (_tabGrpId == 0)
                        {
                            //シーケンス閉じる処理
                            ClSequenceCloseNtyEvent(CallControls.CMD_CONTROLLER_ASM30);
                        }
                        else
                        {
                            _displayControl.SequenceTimer.IsPause = true;

                            // Icon updates and the SequenceNty call are made only for a nonzero
                            // TabId.
                            if (TabId != 0)
                            {
                                SequenceIconGrid.Visibility = Visibility.Visible;
                                SEC_ON.Visibility = Visibility.Hidden;
                                SEC_OFF.Visibility = Visibility.Visible;
                                _liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.STOP, 1);
                            }

                            // EndExclusionCtlNty is sent here only on the IP path of an active
                            // sequence.
                            _liveIP_Assist.WcfCtl.EndExclusionCtlNty(CallControls.CMD_CONTROLLER_ASM30);

                            // 操作ログ(シーケンス停止[外部指令])
                            CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SEQ_STOP", false, false, false, _commonData);
                        }
                    }

                    break;
                // Pause acts only on a running sequence that is not already paused, so a repeated
                // pause does nothing except the exclusion notification at the end.
                case HttpCommandType.COMMAND_SEQ_PAUSE:
                    // シーケンス一時停止

                    //シーケンス再生中かどうか
                    if(_displayControl.SequenceTimer != null &&
                       _displayControl.SequenceTimer.IsEnabled)
                    {
                        //一時停止中の場合
                        if(!_displayControl.SequenceTimer.IsPause)
                        {
                            //一時停止状態へ遷移
                            _displayControl.SequenceTimer.IsPause = true;

                            // Same icon and STOP notification as the IP close path, again only for
                            // a nonzero TabId.
                            if(TabId != 0)
                            {
                                SequenceIconGrid.Visibility = Visibility.Visible;
                                SEC_ON.Visibility = Visibility.Hidden;
                                SEC_OFF.Visibility = Visibility.Visible;
                                _liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.STOP, 1);
                            }
                            // 操作ログ(シーケンス一時停止[外部指令])
                            CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SEQ_PAUSE", false, false, false, _commonData);
                        }
                    }

                    // This EndExclusionCtlNty runs for every pause command, even when no sequence
                    // is playing.
                    _liveIP_Assist.WcfCtl.EndExclusionCtlNty(CallControls.CMD_CONTROLLER_ASM30);
                    break;
                // Restart is the reverse of pause: it acts only on a running, paused sequence,
                // clears IsPause, shows the "on" icon and notifies START with 0 instead of STOP
                // with 1.
                case HttpCommandType.COMMAND_SEQ_RESTART:
                    // シーケンス再開

                    //シーケンス再生中かどうか
                    if (_displayControl.SequenceTimer != null &&
                        _displayControl.SequenceTimer.IsEnabled)
                    {
                        //一時停止中の場合
                        if (_displayControl.SequenceTimer.IsPause)
                        {
                            //一時停止状態から復帰する
                            _displayControl.SequenceTimer.IsPause = false;

                            if(TabId != 0)
                            {
                                SequenceIconGrid.Visibility = Visibility.Visible;
                                SEC_ON.Visibility = Visibility.Visible;
                                SEC_OFF.Visibility = Visibility.Hidden;
                                _liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.START, 0);
                            }
                            // 操作ログ(シーケンス再開[外部指令])
                            CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SEQ_RESTART", false, false, false, _commonData);
                        }
                    }

                    // As with pause, the exclusion end is sent whether or not anything was
                    // resumed.
                    _liveIP_Assist.WcfCtl.EndExclusionCtlNty(CallControls.CMD_CONTROLLER_ASM30);
                    break;
                // ClosedOperation is set before any window closes, so the reason for closing is
                // already recorded while the close runs.
                case HttpCommandType.COMMAND_APP_CLOSE:
                    //プロセスを終了する
                    ShutdownManagement.Instance.ClosedOperation = ClosedOperationType.APOLICATION_CLOSED;
                    // If there is no main window the case ends here, and neither the close nor the
                    // operation log happens.
                    var mwClose = (MasterWindow) Application.Current.MainWindow;
                    if (mwClose == null)
                        break;
                    // FrmClosingFlg is raised on the window before Close is called.
                    mwClose.FrmClosingFlg = true;
                    // The operation log line below is written only after Close returns.
                    mwClose.Close();

                    // 操作ログ(アプリケーション停止[外部指令])
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_APP_STOP", false, false, false, _commonData);
                    break;
                // Shutdown and restart follow the same order as application close, but they
                // neither check the main window nor set FrmClosingFlg; they differ only in the
                // ClosedOperation value and the log key.
                case HttpCommandType.COMMAND_SHUT_DOWN:
                    // シャットダウンする
                    ShutdownManagement.Instance.ClosedOperation = ClosedOperationType.SYSTEM_SHUTDOWN;
                    Application.Current.MainWindow.Close();

                    // 操作ログ(アプリケーション停止[外部指令])
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SYS_SHUTDOWN", false, false, false, _commonData);
                    break;
                case HttpCommandType.COMMAND_RESTART:
                    // 再起動する
                    ShutdownManagement.Instance.ClosedOperation = ClosedOperationType.SYSTEM_RESTART;
                    Application.Current.MainWindow.Close();

                    // 操作ログ(アプリケーション停止[外部指令])
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_SYS_RESTART", false, false, false, _commonData);
                    break;

                // Alarm frame is ignored in PLAY state. Each position that resolves to an area
                // gets its own frame notification, refresh and log entry, so three valid positions
                // give three of each.
                case HttpCommandType.COMMAND_ALARM_FRAME:
                    // 再生モードは対象外
                    if (_commonData.PlayState == PlayStateType.PLAY)
                    {
                        break;
                    }

                    // area is declared outside the loop and overwritten by each position check.
                    int area;
                    foreach (var info in e.AlarmFrame)
                    {
                        // エリアの位置を確認
                        if (_displayControl.ChangeAreaPsitionForASM30HttpCommand(info.position, out area))
                        {
                            // The frame carries the current area mode as an int, together with the
                            // command's color and effect for that area.
                            SvAlarmFrameNtyData nty = new SvAlarmFrameNtyData
                            {
                                area = area,
                                mode = (int)_commonData._areaMode,
                                color = info.color,
                                effect = info.effect
                            };
                            LiveIPAssist.WcfCtl.AlarmFrameNty(nty);

                            LiveIPAssist.WcfCtl.AreaRefleshNty(true);

                            // 操作ログ(アラームフレーム表示[外部指令])
                            CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_ALARMFRAME", false, false, false, _commonData);
                        }
                    }
                    break;
                      // The five fisheye cases differ only in the mode they forward through
                      // ChangeFisheyeDecNty. COMMAND_AUTO_GROUP maps to RECT_CORRECTION_MODE.
                      case HttpCommandType.COMMAND_WORLD_MAP_DEC:
                    viewType = FishEyeReceiveModeType.FULLVIEW_MODE_ALLVIEW;
                    _liveIP_Assist.WcfCtl.ChangeFisheyeDecNty(viewType);
                    break;
                case HttpCommandType.COMMAND_WALL_MAP_DEC:
                    viewType = FishEyeReceiveModeType.FULLVIEW_MODE_WALLVIEW;
                    _liveIP_Assist.WcfCtl.ChangeFisheyeDecNty(viewType);
                    break;
                case HttpCommandType.COMMAND_MERRY_GO_ROUND_DEC:
                    viewType = FishEyeReceiveModeType.FULLVIEW_MODE_OVERLOOK_1;
                    _liveIP_Assist.WcfCtl.ChangeFisheyeDecNty(viewType);
                    break;
                case HttpCommandType.COMMAND_AUTO_GROUP:
                    viewType = FishEyeReceiveModeType.RECT_CORRECTION_MODE;
                    _liveIP_Assist.WcfCtl.ChangeFisheyeDecNty(viewType);
                    break;
                case HttpCommandType.COMMAND_ASSISTANT_DEC:
                    viewType = FishEyeReceiveModeType.OVERLOOK_ASSIST;
                    _liveIP_Assist.WcfCtl.ChangeFisheyeDecNty(viewType);
                    break;
                // Time adjust passes the requested date and time straight to DatePlayCommand with
                // true.
                case HttpCommandType.COMMAND_TIME_ADJUST:
                    // 日時指定再生の場合
                    DateTime playDate = e.PlayDateTime;

                    // 日時指定再生
                    _displayControl.DatePlayCommand(playDate, true);
                    break;
                // The go-live, seek-pause and seek-stop commands call the playback controls with
                // null sender and arguments, marked as coming from CMD_CONTROLLER_ASM30.
                case HttpCommandType.COMMAND_GOLIVE:
                    _hddControl.picGoToLast(null, null, CallControls.CMD_CONTROLLER_ASM30, true);
                    break;
                case HttpCommandType.COMMAND_SEEK_PAUSE:
                    _hddControl.picTemporaryStop(null, null, CallControls.CMD_CONTROLLER_ASM30, true);
                    break;
                  case HttpCommandType.COMMAND_SEEK_STOP:
                    _hddControl.picStop(null, null, CallControls.CMD_CONTROLLER_ASM30, true);
                    break;
                // The alarm dialog is shown on the main window, cast to MasterWindow, using the
                // title, message, date, bottom message and sound from AlmCtlDataModel, and is then
                // logged.
                case HttpCommandType.COMMAND_DISP_ALARM:
                    ((MasterWindow)Application.Current.MainWindow).AlarmEventControl.ShowAlarmDialog(e.AlmCtlDataModel.Title, e.AlmCtlDataModel.Message,
                    e.AlmCtlDataModel.Date, e.AlmCtlDataModel.BottomMessage, e.AlmCtlDataModel.Sound);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_DISP_ALARM", false, false, false, _commonData);
                    break;
                // Command types not handled above only produce a debug trace.
                default:
                    APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.HttpCommandArrvalExecution() HttpCommandTypeが異常");
                    break;
            }
        }
        #endregion

        #region 外部インターフェース
        /// <summary>
        /// 外部インターフェースの設定を行う
        /// </summary>
        private void SetOutSideInterface()
        {

            // Any existing listener is stopped and disposed before a new one is made, so calling
            // this again leaves at most one listener. If the HttpCommand registry setting is off,
            // the field stays null.
            if (_hclHttpCommand != null)
            {
                //HttpRelayRequestイベントを解除して、リレー要求待政策を中止する
                _hclHttpCommand.Stop();
                _hclHttpCommand.Dispose();
                _hclHttpCommand = null;
            }
            //レジストリから情報を取得し起動するかチェックする
            if (RegistryAssistant.Instance.HttpCommand)
            {
                //リレー要求受信
                _hclHttpCommand = new HttpCommandListener();
                // The port starts at 0 and receives the registry port only after
                // CheckUsableListenePort accepts it.
                _hclHttpCommand.ListeningPort = 0;
                _hclHttpCommand.ListeningUri = "http://+";
                // The arrival handler is attached before the port check, so a listener that never
                // starts still has it subscribed.
                _hclHttpCommand.HttpCommandArrval += ASM30HttpCommand_HttpCommandArrval;

                // 検証対象のポート番号を変更して使用できるか確認する
                if (_hclHttpCommand.CheckUsableListenePort(RegistryAssistant.Instance.HttpCommandPort))
                {
                    // 使用できるポート番号を設定して起動
                    _hclHttpCommand.ListeningPort = RegistryAssistant.Instance.HttpCommandPort;
                    // A registry port of 0 passes through here but the listener is not started.
                    if (_hclHttpCommand.ListeningPort != 0)
                    {
                        // If the port check fails, a dialog asks the user: Cancel closes the main
                        // window, and OK keeps the application running with the listener created
                        // but not started.
                        _hclHttpCommand.Start();
                    }
                }
                else
                {
                    // 使用できないポートの場合ダイアログを表示
                    if (MessageBox.Show(Properties.MainAPResource.FF_MSG_PORTCHACK, Properties.MainAPResource.FF_MSG_PORTCHACK_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        // アプリケーションを終了
                        Application.Current.MainWindow.Close();
                    }
                }
            }
        }
        #endregion

        #region メニュー制御関連

        /// <summary>
        /// ライブ表示メニュー非表示カス場合
        /// </summary>
        /// <param name="settingsChang">true:動作設定変更</param>
        public void LiveTabInitialize(bool settingsChang = false)
        {
            // 動作設定変更時は、メニューとデバイス情報の状態を保持しておく
            if (!settingsChang)
            {
                // When settings have not changed, the menu is collapsed to width 0 at once, with
                // no animation, and the previous width is kept in _fromMenuWidth.
                _isMenuOpen = false;
                // アニメーションで移動する長さと移動後の長さを設定しておく
                _fromMenuWidth = MenuPanel.Width;
                _toMenuWidth = new GridLength(0);
                MenuPanel.Width = _toMenuWidth;
                // The separator arrow update is queued at Loaded priority, so it runs after
                // dispatcher work of higher priority, such as layout.
                MenuSepalator.Dispatcher.BeginInvoke(new Action(() => MenuSepalator.ChangeAllow(_isMenuOpen)), System.Windows.Threading.DispatcherPriority.Loaded);
            }

            // The separator and control panel area are removed from ControlGrid on every call,
            // including when settings change.
            ControlGrid.Children.Remove(ControlSepalator);
            ControlGrid.Children.Remove(ControlPanelArea);
            // 高さが高くなった時の余白が消えないようメニューの高さを0にする
            ControlPanel.MaxHeight = 0d;

            //シーケンスアイコン非表示
            this.SequenceIconGrid.Visibility = Visibility.Collapsed;
            // The sequence on and off icons are collapsed together with their grid, so neither
            // state shows until a sequence command makes them visible again.
            this.SEC_OFF.Visibility = Visibility.Collapsed;
            this.SEC_ON.Visibility = Visibility.Collapsed;

            //アラームボタン
            AlarmButtonOffGrid.Visibility = Visibility.Collapsed;

            //エラーボタン
            ErrButtonGrid.Visibility = Visibility.Collapsed;

            //記録ステータス
            SdGrid.Visibility = Visibility.Collapsed;

            //スピーカーボタン
            SpeakerButtonGrid.Visibility = Visibility.Collapsed;

            //マイクボタン
            MicrophoneButtonGrid.Visibility = Visibility.Collapsed;

            //再生ステータス
            PlayStatusGrid.Visibility = Visibility.Collapsed;

            //記録ボタン
            RecordGrid.Visibility = Visibility.Collapsed;

            //記録状態表示
            RecorderStatusGrid.Visibility = Visibility.Collapsed;

            //日時表示
            DateTimeStatusGrid.Visibility = Visibility.Collapsed;

            // デバイス情報メニュー
            DeviceTreeExpander.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// メニュー区切り横線ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuSepalator_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the separator toggles the menu. It is marked as a parent trigger, and
            // stateKeep is false, so the new state is stored.
            this.MenuSepalatorOperation(!_isMenuOpen, true, false);
        }

        /// <summary>
        /// メニュー区切り横線操作
        /// </summary>
        /// <param name="menuOpen"></param>
        /// <param name="isParentTrigger"></param>
        /// <param name="stateKeep"></param>
        private void MenuSepalatorOperation(bool menuOpen, bool isParentTrigger, bool stateKeep)
        {

            // A new animation is made on each call, with its easing chosen by direction.
            GridLengthAnimation ganimation = new GridLengthAnimation();
            // メニューを格納する場合
            if (!menuOpen)
            {
                _isMenuOpen = false;
                _fromMenuWidth = MenuPanel.Width;
                _toMenuWidth = new GridLength(0);
                ganimation.EasingFunction = _easeClose;
                MenuSepalator.ToolTip = Properties.Resources.OPERATION_CONTENT_MAXIMIZE;
            }
            // メニューを展開する場合
            else
            {
                _isMenuOpen = true;
                // Opening animates from the rendered ActualWidth to MaxWidth, while closing
                // animates from the current Width to 0.
                _fromMenuWidth = new GridLength(MenuPanel.ActualWidth);
                _toMenuWidth = new GridLength(MenuPanel.MaxWidth);
                ganimation.EasingFunction = _easeOpen;
                MenuSepalator.ToolTip = Properties.Resources.OPERATION_CONTENT_MINIMIZE;
            }

            // アニメーションで描画の状態を記録しておき、後で再描画する。
            // 各メニューの位置情報がずれるので各メニューごとに記録しておく必要がある
            if (!stateKeep)
            {
                // Only the OPE tab and LIVE tabs 1 to 4 have somewhere to store the state. They
                // store _isMenuOpen, and any other tab name or TabId stores nothing.
                switch (TabName)
                {
                    case TabNameType.OPE:
                        RegistryAssistant.Instance.OpeData.ControlPanelCloseFlag = _isMenuOpen;
                        break;
                    case TabNameType.LIVE:
                        if (TabId == 1)
                        {
                            RegistryAssistant.Instance.Live1Data.LiveCtrlPanelCloseFlag = _isMenuOpen;
                        }
                        else if (TabId == 2)
                        {
                            RegistryAssistant.Instance.Live2Data.LiveCtrlPanelCloseFlag = _isMenuOpen;
                        }
                        else if (TabId == 3)
                        {
                            RegistryAssistant.Instance.Live3Data.LiveCtrlPanelCloseFlag = _isMenuOpen;
                        }
                        else if (TabId == 4)
                        {
                            RegistryAssistant.Instance.Live4Data.LiveCtrlPanelCloseFlag = _isMenuOpen;
                        }

                        break;
                    default:
                        break;
                }
            }

            // Only a LIVE tab passes the menu state to the live window, and only when this call
            // was started here rather than in response to a notification.
            if (isParentTrigger)
            {
                // メニューの状態を子ウィンドウに通知
                switch (TabName)
                {
                    case TabNameType.LIVE:
                         LiveIPAssist.WcfCtl.MenuPanelNty(_isMenuOpen);
                         break;
                    default:
                        break;
                }
            }
            // アニメーションが行われている間は動かせないようにする
            MenuSepalator.IsHitTestVisible = false;

            // Clicks on the separator stay disabled until MenuAnimation_Completed turns hit
            // testing back on, which prevents a second toggle in the middle of an animation.
            ganimation.Completed += MenuAnimation_Completed;
            ganimation.Duration = _duration;
            // HoldEnd keeps the To value in place after the animation finishes, until the
            // Completed handler removes the animation.
            ganimation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;

            ganimation.From = _fromMenuWidth;
            ganimation.To = _toMenuWidth;

            // ずれを調整したいときはgrid.ColumnDefinitions[0].SetValue();
            // ColumnDefinitions[0]はメニューパネルの部分、[1]は表示部分。
            MenuPanel.BeginAnimation(ColumnDefinition.WidthProperty, ganimation);
        }

        /// <summary>
        /// The animation is removed first and only then is the final width set as a local value.
        /// Without removing it, the held animated value would keep overriding Width.
        /// </summary>
        private void MenuAnimation_Completed(object sender, EventArgs e)
        {
            // アニメーションの値で固定されるのを解除、終了後の値に合わせる、アニメーション強制終了
            MenuPanel.BeginAnimation(ColumnDefinition.WidthProperty, null);
            MenuPanel.Width = _toMenuWidth;

            // 折り畳んだ時メニュー区切りボタン自体は動かさなくてはいけないので、
            // アニメーション終了時に外部的に変更をかける
            // ※メニュー区切りボタンでアニメーションがかかるのを防止する為、位置を再設定
            MenuSepalator.ChangeAllow(_isMenuOpen);

            // アニメーションが終わったので、制御を戻す
            MenuSepalator.IsHitTestVisible = true;
        }
        #endregion
    }
}
