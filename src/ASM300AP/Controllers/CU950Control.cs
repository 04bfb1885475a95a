/*
 * Turns CU950 controller input into LiveIP server notifications and updates of the operation
 * screen's shared state. The input covers joystick moves, camera, group and sequence keys,
 * screen-count keys, camera function keys and playback speed keys. Every handler reads and writes
 * the one OperationContentData held in _G: the area mode, the selected area, the 64-entry area
 * table and the play state. Every command goes out through LiveIP_Assist.WcfCtl, which Init
 * assigns. Handlers that rebuild the layout take the SECOND_KEYBORD exclusion lock first and
 * release it in finally only while their exFlag stays false, and they block further controller
 * input through the DisposeDataMode or JudgmentFlag of an optional Cu950ControllerEventManager.
 * Preset registration is split in two: picRegistrationPresetForController stores the number and
 * requests an image judgement, and CamCtlJudgeImaegNtyEvent later sends the registration using
 * that stored number.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using LiveIP = Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using APLogLib = Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using DM = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using ImageAreaUC = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// クラス定義
    /// </summary>
    public class CU950Control : WcfCall
    {
        /// <summary>
        /// プリセットIDをメモリ上に保持(プリセット登録時に使用)
        /// </summary>
        private int _presetId = 0;

        /// <summary>
        /// CU950コントローライベント制御クラスメンバ変数
        /// </summary>
        private Cu950ControllerEventManager _cu950ControllerEventManager = null;

        /// <summary>
        /// CU950コントローライベント制御クラス
        /// </summary>
        public Cu950ControllerEventManager cu950ControllerEventManager
        {
            // The manager can be null: Init creates it only on a first start and only when
            // ConstantManager.Lineup is not 290, and the public setter may replace it. For that
            // reason every handler below null-checks the field before touching DisposeDataMode or
            // JudgmentFlag.
            get { return _cu950ControllerEventManager; }
            // The setter writes the same backing field the handlers read, so a manager assigned
            // here is the one whose flags the handlers toggle from then on.
            set { _cu950ControllerEventManager = value; }
        }

        /// <summary>
        /// 操作占有コンテキスト
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.OperationContentData _G = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CU950Control(object owner, object operationContentData)
            : base(null, null, null)
        {
            // Both casts are explicit, so an owner that is not an OperationContent, or data that
            // is not an OperationContentData, throws InvalidCastException here rather than later
            // inside a handler.
            this._owner = (Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.OperationContent)owner;
            // _G is assigned only in the constructor; Init replaces the owner but keeps this
            // context, so every handler works on the data passed here.
            this._G = (Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.OperationContentData)operationContentData;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Init(object owner, LiveIpProcessAssistant liveIP_Assist, bool reboot)
        {
            APLogLib.APLog.Print("TRACE", APLogLib.APLog.LogLevel.Debug, "CameraControl.Init");
            //変数設定
            _owner = (OperationContent)owner;
            // Every command in this class is sent through LiveIP_Assist.WcfCtl, so the handlers
            // depend on this assignment having been made.
            LiveIP_Assist = liveIP_Assist;
            // ClientWcfCtlDic is pointed at the same WcfCtl object that the handlers reach through
            // LiveIP_Assist.
            ClientWcfCtlDic = liveIP_Assist.WcfCtl;

            //CU950コントローライベント制御クラスインスタンス作成
            if (!reboot && (int)ConstantManager.Lineup != 290)
            {
                // On reboot this block is skipped, so a manager created by an earlier Init stays
                // in place. The manager is handed the main window's AlarmEventControl, so
                // Application.Current.MainWindow must already be a MasterWindow or the cast
                // throws.
                cu950ControllerEventManager = new Cu950ControllerEventManager(_owner, _G,
                                                ((MasterWindow)Application.Current.MainWindow).AlarmEventControl);
            }
        }

        
        #region CU950制御メソッド
        /// <summary>
        /// パンチルト操作開始(CU950)
        /// </summary>
        public void ControllerPanTiltStart(object sender, FW.ControllerLib.Cu950.Cu950JoystickEventArgs e)
        {
            // Any value other than -1 in _judgeCroppingMode turns the joystick start into a no-op,
            // so no PAN_TILT_START is sent while that mode is set.
            if(_owner._commonData._judgeCroppingMode != -1)
            {
                return;
            }

            APLogLib.APLog.Print("MainForm", APLogLib.APLog.LogLevel.Debug, "ControllerPanTiltStart() Pan = " + e.Pan.ToString());

            // The catch only rethrows, so an exception from the notification propagates to the
            // controller event source unchanged.
            try
            {
                // The wait cursor is queued on the dispatcher instead of being set directly.
                // Nothing in this method restores it; ControllerPanTiltEnd queues the Arrow cursor
                // that undoes it.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _owner.Cursor = System.Windows.Input.Cursors.Wait;
                }));
                if (e != null)
                {
                    //パンチルト操作を送信
                    LiveIP.SvCtrlerPantiltNtyData data = new LiveIP.SvCtrlerPantiltNtyData();

                    //画像エリア表示開始（クロッピング指示あり）
                    data.areaMode = (int)_G._areaMode;
                    // In single-area mode the server is addressed as area 0 whatever _selectArea
                    // holds; in the other modes the selected area index is sent. The same
                    // addressing rule is used by every camera command in this class.
                    if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                    {
                        // Area 0 is the only area drawn in single-area mode, so the joystick
                        // always reaches that one.
                        data.selectArea = 0;
                    }
                    else
                    {
                        // In multi-area modes the joystick acts on whichever area is currently
                        // selected on screen.
                        data.selectArea = _G._selectArea;
                    }
                    // Pan, tilt, zoom and direct come straight from the joystick event. The data
                    // object only gathers them before they are passed to CtrlerPantiltNty as
                    // separate arguments.
                    data.pan = e.Pan;
                    data.tilt = e.Tilt;
                    data.zoom = e.Zoom;
                    data.direct = e.Direct;
                    LiveIP_Assist.WcfCtl.CtrlerPantiltNty(LiveIP.SvCtrlerPantiltNtyData.PantiltType.PAN_TILT_START, data.areaMode, data.selectArea, data.pan, data.tilt, data.zoom, data.direct);
                
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// パンチルト操作終了(CU950)
        /// </summary>
        public void ControllerPanTiltEnd(object sender, FW.ControllerLib.Cu950.Cu950JoystickEventArgs e)
        {
            // The parameterless overload sends the END notification and resets the cursor. The
            // operation log is written afterwards, once per joystick release, under the pan-tilt
            // key.
            ControllerPanTiltEnd();
            CommonControlEvent.OperationLogWriterLap("OPE_LOG_CU_CAM_STICK_PAN-TILT", true, true, false, this._G, false);
        }

        /// <summary>
        /// パンチルト操作終了(CU950)
        /// </summary>
        public void ControllerPanTiltEnd()
        {
            // This overload is public, so it can stop a pan-tilt without a joystick event, and it
            // writes no operation log of its own.
            APLogLib.APLog.Print("MainForm", APLogLib.APLog.LogLevel.Debug, "ControllerPanTiltEnd()");
            try
            {
                // The Wait cursor is queued at the start and the Arrow cursor is queued in
                // finally. Both go through the dispatcher in that order, so Arrow lands after Wait
                // even if the notification throws.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _owner.Cursor = System.Windows.Input.Cursors.Wait;
                }));
                //パンチルト操作を送信
                LiveIP.SvCtrlerPantiltNtyData data = new LiveIP.SvCtrlerPantiltNtyData();

                //画像エリア表示開始（クロッピング指示あり）
                data.areaMode = (int)_G._areaMode;
                // Area addressing follows the same single-area rule as the start notification, so
                // START and END reach the same area as long as the mode and selection did not
                // change in between.
                if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                {
                    // Area 0 is used in single-area mode.
                    data.selectArea = 0;
                }
                else
                {
                    // The selected area is used in multi-area modes.
                    data.selectArea = _G._selectArea;
                }
                // pan, tilt, zoom and direct are read from the data object created just above and
                // are never assigned here, so they carry that object's initial values. Only the
                // END type, the area mode and the area identify the stop.
                LiveIP_Assist.WcfCtl.CtrlerPantiltNty(LiveIP.SvCtrlerPantiltNtyData.PantiltType.PAN_TILT_END, data.areaMode, data.selectArea, data.pan, data.tilt, data.zoom, data.direct);
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // Arrow is restored in finally, so a failed END notification still clears the
                    // wait cursor that the start left behind.
                    _owner.Cursor = System.Windows.Input.Cursors.Arrow;
                }));
            }
        }

        /// <summary>
        /// カメラ選択切替イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_CameraSelect(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // The wait cursor is set at once, but the switch itself is only queued with
            // BeginInvoke. The Arrow assignment at the end of the method therefore runs as soon as
            // the work is queued, usually before the work runs.
            this.Cursor = Cursors.Wait;
            // All of the camera switch runs later on the dispatcher, so the lock acquisition, the
            // database lookups and the WCF notifications happen inside the queued delegate and not
            // in the event handler.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // exFlagAsync decides whether finally releases the SECOND_KEYBORD lock. It is set
                // when the lock could not be taken, and again once imageArea_AreaModeChange has
                // been called. The release therefore happens only when the lock was taken and the
                // switch ended before that call, including when the camera lookup or the
                // permission check fails.
                bool exFlagAsync = false;
                try
                {
                    //排他制御
                    if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner) == false)
                    {
                        // The lock is held elsewhere, so it must not be released here; the press
                        // is dropped.
                        exFlagAsync = true;
                        return;
                    }
                    APLogLib.APLog.RnoteOverUSER("CUからのカメラ切り替え");
                    DM.CameraModel camera = null; //カメラ情報格納場所
                    DM.EquipmentModel equipment = null; //機器情報格納場所

                    // image gathers the new camera's details; its equipment and camera IDs are
                    // what the operation log entry below records.
                    ImageAreaUC.ImageInfo image = new ImageAreaUC.ImageInfo();

                    //カメラパーティションの権限チェック
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetControllerCameraInfo(e.Number, out camera) == 0 &&
                        PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(1, camera.CameraId))
                    {
                        // This branch runs only when the controller number resolves to a camera
                        // (return 0) and that camera is enabled in the logged-on user's camera
                        // partition. Otherwise the queued work does nothing but release the lock.
                        if (_cu950ControllerEventManager != null)
                        {
                            //判定フラグをオンにして操作を受け付けないようにする
                            _cu950ControllerEventManager.DisposeDataMode = true;
                        }

                        // DisposeDataMode was raised just before this and is lowered only at the
                        // end of this branch, so controller input stays blocked while the control
                        // timer, the live images, audio, cropping and SD play are stopped and the
                        // layout is rebuilt.
                        _owner.displayControl.StopControlTimer();

                        //ライブ画像停止(WcfLiveIP情報)
                        _owner.displayControl.StopImageAreaReportEntry();

                        //UVICの音声画像情報取得通知を送信
                        LiveIP_Assist.WcfCtl.ExtractionAudioNty(LiveIP.SvExtractionAudioNtyData.AudioType.SOUND_GROUP, "0");
                        //クロッピングを行っているかを通知
                        LiveIP_Assist.WcfCtl.CroppingNty(LiveIP.SvCroppingNtyData.CroppingAreaType.GROUP, "0");
                        //グループ情報を初期化
                        _G._lastGroupID = 0;

                        //カメラ制御パネルで音声が聞こえている状態の場合は、音声の取得を停止する
                        if (_G.cameraControlPanelPage == 2 || _G.cameraControlPanelPage == 3)
                        {
                            // The mic/return icon click is simulated with null arguments to stop
                            // audio that a camera control panel page 2 or 3 may be playing, before
                            // the camera changes.
                            _owner.commonControl.picMicReturn_MouseClick(null, null);
                        }

                        //SD再生停止(WcfLiveIP情報)
                        _owner.commonControl.SetDisplaySdPlayMode(SdSearchStatus.Null);

                        // Leaving the list view records SINGLE_AREA as the mode to return to,
                        // because this switch always ends in single-area mode.
                        if (_G._areaMode == ImageAreaUC.AreaModeType.SHOW_LIST)
                        {
                            _owner.displayControl.PrevAreaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                        }

                        //機器情報の取得
                        equipment = null;
                        // The equipment record is fetched by the camera's EquipmentId, and its ID,
                        // name and type are read right after; a failed lookup shows up as an
                        // exception there.
                        ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, out equipment);

                        // The ImageInfo fields copy the camera and equipment records, with the
                        // connection type fixed to "NW" and the icon type taken from
                        // EquipmentManager.
                        image.equipmentID = equipment.EquipmentId;
                        image.equipmentName = equipment.EquipmentName;
                        image.equipmentType = equipment.EquipmentType;
                        image.cameraID = camera.CameraId;
                        image.cameraCH = camera.ChannelId;
                        image.cameraName = camera.CameraName;
                        image.type = "NW";
                        image.iconType = FW.Equipments.EquipmentManager.Instance.GetInfo(equipment.EquipmentId, "IconType", null) as string;

                        //1画面で選択エリアのライブ画像表示
                        _G._selectArea = 0;
                        // The live start uses the literal area mode 1 and area 0, while
                        // _G._areaMode is set to SINGLE_AREA a few steps later; _G._selectArea was
                        // reset to 0 so the selection matches area 0.
                        int areaMode = 1;
                        int selectArea = 0;
                        // live is filled in but the values sent go out as separate arguments to
                        // LiveStartNty below.
                        LiveIP.SvLiveStartNtyData live = new LiveIP.SvLiveStartNtyData();
                        live.areaMode = areaMode;
                        live.selectArea = selectArea;
                        live.equipmentID = equipment.EquipmentId;
                        live.cameraID = camera.CameraId;
                        live.alarmMessage = "";

                        // The order is: area image updates off, every area stopped, the mode set
                        // to single, the window resized, and only then live started on area 0 with
                        // an empty alarm message.
                        LiveIP_Assist.WcfCtl.AreaImageNty(false);
                        LiveIP_Assist.WcfCtl.StopAllAreaNty((int)ImageAreaUC.PlayStateType.NOT_PLAYING);
                        _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                        // The resize runs after _G._areaMode has changed, so it lays the window
                        // out for single-area display.
                        _owner.displayControl.liveMainFormIP_resize();
                        LiveIP_Assist.WcfCtl.LiveStartNty(LiveIP.SvLiveStartNtyData.LiveType.START, areaMode, selectArea, equipment.EquipmentId, camera.CameraId, "");

                        //エリア情報を更新
                        for (int idx = 0; idx < 64; idx++)
                        {
                            // Of the 64 area slots only slot 0 (selectArea) receives the new
                            // camera; slots 1 to 63 are cleared to ID 0, empty names and getTarget
                            // 0 but keep type "NW". For example, after the key for controller
                            // camera 12 is pressed, slot 0 holds that camera and every other slot
                            // is empty.
                            if (idx == selectArea)
                            {
                                DM.CameraModel cameraInfo = null;
                                _G._areaInfo[idx].imageInfo.equipmentID = equipment.EquipmentId;
                                // Names and equipment type are looked up again through
                                // DisplayControl by ID rather than copied from the records fetched
                                // above.
                                _G._areaInfo[idx].imageInfo.equipmentName = DisplayControl.GetEquipmentName(equipment.EquipmentId);
                                _G._areaInfo[idx].imageInfo.equipmentType = DisplayControl.GetEquipmentType(equipment.EquipmentId);
                                _G._areaInfo[idx].imageInfo.cameraID = camera.CameraId;
                                _G._areaInfo[idx].imageInfo.cameraCH = camera.ChannelId;
                                _G._areaInfo[idx].imageInfo.cameraName = DisplayControl.GetCameraName(camera.CameraId);
                                _G._areaInfo[idx].imageInfo.type = "NW";
                                _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage = "";
                                // getTarget starts at 0 and is replaced only when the equipment ID
                                // is not 0 and GetCameraInfo returns 0 for the slot's camera.
                                _G._areaInfo[idx].imageInfo.getTarget = 0;

                                // An equipment ID of 0 gets no icon and keeps getTarget at 0.
                                if (equipment.EquipmentId == 0)
                                {
                                    _G._areaInfo[idx].imageInfo.iconType = "";
                                }
                                else
                                {
                                    //アイコンも機器情報から取得する。
                                    _G._areaInfo[idx].imageInfo.iconType = FW.Equipments.EquipmentManager.Instance.GetInfo(equipment.EquipmentId, "IconType", null) as string;
                                    // A failed GetCameraInfo leaves getTarget at the 0 set above.
                                    if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[idx].imageInfo.cameraID, out cameraInfo) == 0)
                                    {
                                        _G._areaInfo[idx].imageInfo.getTarget = cameraInfo.GetTarget;
                                    }
                                }
                            }
                            else
                            {
                                _G._areaInfo[idx].imageInfo.equipmentID = 0;
                                _G._areaInfo[idx].imageInfo.equipmentName = "";
                                _G._areaInfo[idx].imageInfo.equipmentType = 0;
                                _G._areaInfo[idx].imageInfo.cameraID = 0;
                                _G._areaInfo[idx].imageInfo.cameraCH = 0;
                                _G._areaInfo[idx].imageInfo.cameraName = "";
                                _G._areaInfo[idx].imageInfo.type = "NW";
                                _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage = "";
                                _G._areaInfo[idx].imageInfo.iconType = "";
                                _G._areaInfo[idx].imageInfo.getTarget = 0;
                            }
                        }

                        // When something is playing and the PlayContiniue registry option is on,
                        // playback carries on from the new equipment. Otherwise live start is sent
                        // again and the play state is forced to NOT_PLAYING.
                        if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING && RegistryAssistant.Instance.PlayContiniue)
                        {
                            // PlayContinue receives the equipment just chosen, so playback resumes
                            // from the new recorder rather than the previous one.
                            _owner.displayControl.PlayContinue(equipment.EquipmentId);
                        }
                        else
                        {
                            LiveIP_Assist.WcfCtl.LiveStartNty(LiveIP.SvLiveStartNtyData.LiveType.START, areaMode, selectArea, equipment.EquipmentId, camera.CameraId, "");
                            // Resetting the play state here is what makes the area table above
                            // count as live display from now on.
                            _G.PlayState = ImageAreaUC.PlayStateType.NOT_PLAYING;
                        }

                        //画像エリア表示更新通知
                        LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                        //操作ログ出力
                        CommonControlEvent.OperationLogWriterLap(
                            "OPE_LOG_EQUIP_CLICK_CAMERA_ICON", image.equipmentID, image.cameraID, _G._flgFullScreenForm, false, false);

                        // The caption reads slot _G._selectArea, which was set to 0 above, so it
                        // shows the equipment and camera just placed in slot 0.
                        _owner.RecorderAndCamNameTextBlock.Text =
                            DisplayControl.GetEquipmentName(_G._areaInfo[_G._selectArea].imageInfo.equipmentID) + " " +
                            DisplayControl.GetCameraName(_G._areaInfo[_G._selectArea].imageInfo.cameraID);

                        //画面変更処理
                        _owner.displayControl.imageArea_AreaModeChange(_G._areaMode, ConstantManager.CallControls.SECOND_KEYBORD);
                        // From here on finally does not call ReleaseExclusionControl for this
                        // switch.
                        exFlagAsync = true;

                        // Cleared even though the mode is now SINGLE_AREA; only the screen-count
                        // handler sets this flag to true.
                        _G._singleAreaMode = false;

                        //タイムライン更新
                        _owner.displayControl.StartTimeLineDataGetThread(_owner.TimeLine.DisplayDate.AddDays(-1), _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1));

                        // Input blocking is lifted only at the end of this successful branch.
                        if (_cu950ControllerEventManager != null)
                        {
                            //判定フラグをオンにして操作を受け付けるようにする
                            _cu950ControllerEventManager.DisposeDataMode = false;
                        }
                    }
                }
                finally
                {
                    //後処理
                    if (exFlagAsync == false)
                    {
                        //排他制御
                        ExclusionControlManage.Instance.ReleaseExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner);
                    }
                }
            }));

            //カーソルを元に戻す
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// カメラ選択切り替えイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_CameraSwitching(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // exFlag plays the same role as exFlagAsync in camera select: it is set when the lock
            // was not obtained and once imageArea_AreaModeChange has run, and only while it stays
            // false does finally release the lock.
            bool exFlag = false;
            try
            {
                //排他制御
                if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner) == false)
                {
                    // The lock belongs to another caller, so finally must not release it.
                    exFlag = true;
                    return;
                }

                APLogLib.APLog.RnoteOverUSER("Uからのカメラ切り替えイベント(＋／－キー用)");

                // This handler blocks input with JudgmentFlag, not DisposeDataMode. Finally turns
                // the flag back on at every exit, including the early return before it was turned
                // off.
                if (_cu950ControllerEventManager != null)
                {
                    //判定フラグをオフにして操作を受け付けないようにする
                    _cu950ControllerEventManager.JudgmentFlag = false;
                }

                // The cursor is set synchronously here, and finally sets it to null rather than
                // Arrow.
                this.Cursor = Cursors.Wait;

                DM.CameraModel camera = null;//カメラ情報格納場所
                DM.EquipmentModel equipment = null;//機器情報格納場所

                //現在の場所での＋or－したNoのカメラを調べ、その番号を返却する。戻りはNo。切替が発生しない場合は現在の選択No
                int selectNo = e.Number;
                // The AudioUp key searches forward from the camera shown in the selected area, and
                // any other key searches in reverse. The search result replaces the key's own
                // number, which only serves as a starting value.
                if (e.Code == FW.ControllerLib.Cu950.Cu950Function.FCT_Key_AudioUp)
                {
                    //前方カメラを探す
                    selectNo = ControllerCollection.Instance.Search(_G._areaInfo[_G._selectArea].imageInfo.cameraID, ControllerCollection.SearchDirection.Forward);
                }
                else
                {
                    //後方(－method)カメラを探す
                    selectNo = ControllerCollection.Instance.Search(_G._areaInfo[_G._selectArea].imageInfo.cameraID, ControllerCollection.SearchDirection.Reverse);
                }

                // If the number found does not resolve to a camera, or the camera is outside the
                // user's partition, nothing changes on screen and finally releases the lock.
                if (ASDBRemoteObjectManager.Instance.ASDB.GetControllerCameraInfo(selectNo, out camera) == 0)
                {
                    //カメラパーティションの権限チェック
                    if (PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(
                        1,
                        camera.CameraId) == false)
                    {
                        //カメラパーティション権限エラーの場合
                        return;
                    }
                    //ライブ画像停止(WcfLiveIP情報)
                    _owner.displayControl.StopImageAreaReportEntry();

                    //SD再生停止(WcfLiveIP情報)(SDを下にしているのでここで止めておく)
                    _owner.commonControl.SetDisplaySdPlayMode(SdSearchStatus.Null);

                    //機器情報の取得
                    equipment = null;
                    // Unlike camera select, this path does not rewrite the area table itself; it
                    // hands the camera and equipment details to EquipmentsLive with MY_APP as the
                    // caller, after live reports and SD play have been stopped.
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, out equipment);

                    //選択エリアのライブ画像表示
                    _owner.displayControl.EquipmentsLive(
                        camera.CameraId, camera.ChannelId, equipment.EquipmentId,
                        equipment.EquipmentName, equipment.EquipmentType, camera.CameraName, ConstantManager.CallControls.MY_APP);

                    //画像エリア表示更新通知
                    LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                    //操作ログ出力
                    CommonControlEvent.OperationLogWriterLap(
                        "OPE_LOG_EQUIP_CLICK_CAMERA_ICON", equipment.EquipmentId, camera.CameraId, _G._flgFullScreenForm, false, false);

                    //画面変更処理
                    _owner.displayControl.imageArea_AreaModeChange(_G._areaMode, ConstantManager.CallControls.SECOND_KEYBORD);
                    // From here the lock is no longer released by this method's finally.
                    exFlag = true;

                    //タイムライン更新
                    _owner.displayControl.StartTimeLineDataGetThread(_owner.TimeLine.DisplayDate.AddDays(-1), _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1));
                }
            }
            finally
            {
                //カーソルを元に戻す
                this.Cursor = null;

                // JudgmentFlag is turned on here on every exit, whether or not the switch
                // happened.
                if (_cu950ControllerEventManager != null)
                {
                    //判定フラグをオンにして操作を受け付けるようにする
                    _cu950ControllerEventManager.JudgmentFlag = true;
                }

                //後処理
                if (exFlag == false)
                {
                    //排他制御
                    ExclusionControlManage.Instance.ReleaseExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner);
                }
            } 
        }


        /// <summary>
        /// グループ選択切り替えイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_GroupSelect(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e, ConstantManager.CallControls callControl, bool exflg = false)
        {
            // exFlag here decides whether finally sends EndExclusionCtlNty for the callControl
            // passed in. This overload never calls GetExclusionControl itself; the two-argument
            // overload takes the SECOND_KEYBORD lock before calling it.
            bool exFlag = false;
            try
            {
                // The wait cursor is restored only on the normal path further down, not in
                // finally.
                this.Cursor = Cursors.Wait;

                // group first holds the database record and is then replaced by the tree item's
                // GroupInfo when the group is found in the tree.
                DM.CameraGroupModel group = null;
                //判定フラグをオフにして操作を受け付けないようにする
                if (_cu950ControllerEventManager != null)
                {
                    // Input is blocked and the control timer stopped before any lookup, so both
                    // happen even when the group cannot be found; the normal path lowers
                    // DisposeDataMode again after the group block.
                    _cu950ControllerEventManager.DisposeDataMode = true;
                }

                //ControlTimerの停止
                _owner.displayControl.StopControlTimer();

                // exflg selects the external group table; otherwise e.Number is looked up as a
                // controller group number. A result of 0 means the group was found.
                int res = -1;
                if (exflg)
                {
                    //外部指示の場合は外部グループを取得
                    res = ASDBRemoteObjectManager.Instance.ASDB.GetExternalGroupInfo(e.Number, out group);
                }
                else
                {
                    //通常のグループを取得
                    res = ASDBRemoteObjectManager.Instance.ASDB.GetControllerGroupInfo(e.Number, out group);
                }
                // Only a group that exists in the database and also appears in the group tree is
                // applied. The tree item's GroupInfo replaces the database copy, so every later
                // step uses the tree's data.
                if (res == 0)
                {
                    // The tree is searched by GroupSeq among the items bound to GroupTreeView; an
                    // ItemsSource of another type passes null.
                    AsmTreeViewModel item = _owner.GetGroupTreeViewItem(_owner.GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, group.GroupSeq);
                    if (item != null)
                    {
                        group = item.GroupInfo;

                        // The list view is left, so SINGLE_AREA becomes the mode to return to.
                        if (_G._areaMode == ImageAreaUC.AreaModeType.SHOW_LIST)
                        {
                            _owner.displayControl.PrevAreaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                        }

                        //画面設定数をxYに変更
                        int screenCnt = group.ScreenCount;
                        // The group's screen count is normalised by GetScreenCount before it is
                        // compared with the configured maximum. A group that needs more screens
                        // than OperationMaxScreenNumber is ignored apart from the flag and cursor
                        // reset after this block.
                        screenCnt = DisplayControl.GetScreenCount(screenCnt);

                        // Everything up to the timeline update below runs only when the group fits
                        // the screen limit.
                        if (screenCnt <= RegistryAssistant.Instance.OperationMaxScreenNumber)
                        {
                            //ライブ画像停止
                            _owner.displayControl.StopImageAreaReportEntry();

                            //UVICの音声画像情報取得通知を送信
                            LiveIP_Assist.WcfCtl.ExtractionAudioNty(LiveIP.SvExtractionAudioNtyData.AudioType.SOUND_GROUP, group.GroupSeq.ToString());
                            //クロッピングを行っているかを通知
                            LiveIP_Assist.WcfCtl.CroppingNty(LiveIP.SvCroppingNtyData.CroppingAreaType.GROUP, group.GroupSeq.ToString());

                            //切り替えれた場合にグループを保存しておく
                            _G._lastGroupID = group.GroupSeq;

                            //カメラ制御パネルで音声が聞こえている状態の場合は、音声の取得を停止する
                            if (_G.cameraControlPanelPage == 2 || _G.cameraControlPanelPage == 3)
                            {
                                //マイクスピーカーアイコンONならOFF(クリックしたように見せる)にし、音声を取得を止める
                                _owner.commonControl.picMicReturn_MouseClick(null, null);
                            }

                            // playEquipmentId keeps the selected area's equipment when something
                            // is playing (neither NOT_PLAYING nor STOP) and continuation is
                            // enabled, so playback can resume on it after the layout change;
                            // otherwise it stays 0. Both branches turn area images off and clear
                            // SD play mode, and only the non-continuing branch stops play.
                            int playEquipmentId = 0;
                            if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING &&
                                _G.PlayState != ImageAreaUC.PlayStateType.STOP &&
                                RegistryAssistant.Instance.PlayContiniue)
                            {
                                //再生継続のため再生中の機器を保持する
                                playEquipmentId = _G._areaInfo[_G._selectArea].imageInfo.equipmentID;
                                // Area images are turned off before the layout is replaced,
                                // whichever branch is taken.
                                LiveIP_Assist.WcfCtl.AreaImageNty(false);
                                _owner.commonControl.SetDisplaySdPlayMode(SdSearchStatus.Null);
                            }
                            else
                            {
                                LiveIP_Assist.WcfCtl.AreaImageNty(false);
                                _owner.commonControl.SetDisplaySdPlayMode(SdSearchStatus.Null);
                                // StopPlay is called only when some play state is active and
                                // continuation is not going to be used.
                                if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING)
                                {
                                    _owner.displayControl.StopPlay();
                                }
                            }

                            //グループの画面数から画面モードを切り替える
                            _G._areaMode = _owner.displayControl.ScreenCntToAreaMode(group.ScreenCount);
                            // The area mode comes from the group's raw ScreenCount.
                            // ChangeRaiseNumberOfArea then applies it, and selectAreaNoCheck
                            // adjusts _G._selectArea by reference so that it falls inside the new
                            // layout.
                            _owner.displayControl.ChangeRaiseNumberOfArea(_G._areaMode, _G._selectArea, ConstantManager.CallControls.MY_APP);

                            // directStep receives, for each area, the group slot it shows, or -1.
                            int directStep = 0;
                            List<LiveIP.ImageAreaInfoData> area = new List<LiveIP.ImageAreaInfoData>();
                            //主画面の対象検索処理
                            _owner.displayControl.selectAreaNoCheck(_G._areaMode, ref _G._selectArea);

                            // _onlyWebCamGroup starts false for each group switch and is set while
                            // the slots are filled.
                            bool _onlyWebCamGroup = false;
                            // screenCnt is recomputed for the chosen area mode, and GetAreaNo
                            // turns it into the display positions (_portNo) into which group slots
                            // are placed.
                            screenCnt = DisplayControl.GetScreenCount(screenCnt, _G._areaMode);
                            //画面数の表示番号調整
                            int[] _portNo = _G._screenComponent.GetAreaNo(screenCnt);

                            // Each of the 64 display areas is asked which group slot it shows.
                            // directStep is that slot index, or -1. existCameraFlag chooses
                            // whether the slot's camera is written to the mapped position
                            // _portNo[directStep] or to area idx itself. Areas with -1 get zero
                            // geometry and empty information.
                            for (int idx = 0; idx < 64; idx++)
                            {
                                bool existCameraFlag = false;
                                //番号の割り当て調査を行う
                                directStep = _owner.displayControl.fullAreaNoToGroupLayoutNo(group.ScreenCount, idx, _portNo, out existCameraFlag);
                                // A directStep of -1 means the area has no place in the group's
                                // layout.
                                if (directStep != -1)
                                {
                                    DM.CameraModel cameraInfo = null;
                                    //グループ定義数内の場合
                                    if (existCameraFlag)
                                    {
                                        //機器情報を更新
                                        _G._areaInfo[_portNo[directStep]].imageInfo.equipmentID = group.CameraGroupData[directStep].EquipmentId;
                                        _G._areaInfo[_portNo[directStep]].imageInfo.equipmentName = DisplayControl.GetEquipmentName(group.CameraGroupData[directStep].EquipmentId);
                                        _G._areaInfo[_portNo[directStep]].imageInfo.equipmentType = DisplayControl.GetEquipmentType(group.CameraGroupData[directStep].EquipmentId);
                                        _G._areaInfo[_portNo[directStep]].imageInfo.cameraID = group.CameraGroupData[directStep].CameraId;
                                        _G._areaInfo[_portNo[directStep]].imageInfo.cameraCH = group.CameraGroupData[directStep].ChannelId;
                                        _G._areaInfo[_portNo[directStep]].imageInfo.cameraName = DisplayControl.GetCameraName(group.CameraGroupData[directStep].CameraId);
                                        _G._areaInfo[_portNo[directStep]].imageInfo.type = "NW"; //webは強制的にNW通信となるSD表示は無い。
                                        _G._areaInfo[_portNo[directStep]].imageInfo.additionImageInfo.alarmMessage = "";
                                        _G._areaInfo[_portNo[directStep]].imageInfo.getTarget = 0;

                                        // Equipment ID 0 marks a web image: it gets no icon and
                                        // getTarget stays 0.
                                        if (group.CameraGroupData[directStep].EquipmentId == 0)
                                        {
                                            //WEB画像の場合はアイコン無しにする。
                                            _G._areaInfo[_portNo[directStep]].imageInfo.iconType = "";
                                        }
                                        else
                                        {
                                            //アイコンも機器情報から取得する。
                                            _G._areaInfo[_portNo[directStep]].imageInfo.iconType = FW.Equipments.EquipmentManager.Instance.GetInfo(group.CameraGroupData[directStep].EquipmentId, "IconType", null) as string;
                                            // getTarget is copied from the camera record only when
                                            // the lookup returns 0.
                                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[_portNo[directStep]].imageInfo.cameraID, out cameraInfo) == 0)
                                            {
                                                _G._areaInfo[_portNo[directStep]].imageInfo.getTarget = cameraInfo.GetTarget;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same fields as the mapped case, but written to the
                                        // area's own index because this slot is not placed through
                                        // _portNo.
                                        _G._areaInfo[idx].imageInfo.equipmentID = group.CameraGroupData[directStep].EquipmentId;
                                        _G._areaInfo[idx].imageInfo.equipmentName = DisplayControl.GetEquipmentName(group.CameraGroupData[directStep].EquipmentId);
                                        _G._areaInfo[idx].imageInfo.equipmentType = DisplayControl.GetEquipmentType(group.CameraGroupData[directStep].EquipmentId);
                                        _G._areaInfo[idx].imageInfo.cameraID = group.CameraGroupData[directStep].CameraId;
                                        _G._areaInfo[idx].imageInfo.cameraCH = group.CameraGroupData[directStep].ChannelId;
                                        _G._areaInfo[idx].imageInfo.cameraName = DisplayControl.GetCameraName(group.CameraGroupData[directStep].CameraId);
                                        _G._areaInfo[idx].imageInfo.type = "NW"; //webは強制的にNW通信となるSD表示は無い。
                                        _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage = "";
                                        _G._areaInfo[idx].imageInfo.getTarget = 0;

                                        if (group.CameraGroupData[directStep].EquipmentId == 0)
                                        {
                                            //WEB画像の場合はアイコン無しにする。
                                            _G._areaInfo[idx].imageInfo.iconType = "";
                                        }
                                        else
                                        {
                                            //アイコンも機器情報から取得する。
                                            _G._areaInfo[idx].imageInfo.iconType = FW.Equipments.EquipmentManager.Instance.GetInfo(group.CameraGroupData[directStep].EquipmentId, "IconType", null) as string;
                                            // getTarget is filled in only when GetCameraInfo
                                            // returns 0, as in the mapped case.
                                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[idx].imageInfo.cameraID, out cameraInfo) == 0)
                                            {
                                                _G._areaInfo[idx].imageInfo.getTarget = cameraInfo.GetTarget;
                                            }
                                        }

                                    }

                                    // _onlyWebCamGroup becomes true as soon as any slot has a
                                    // nonzero equipment ID whose type looks up as 0. It later
                                    // decides whether a large layout drops to 16 screens during
                                    // play, and whether playback continues.
                                    if (group.CameraGroupData[directStep].EquipmentId != 0 && DisplayControl.
                                        GetEquipmentType(group.CameraGroupData[directStep].EquipmentId) == 0)
                                    {
                                        _onlyWebCamGroup = true;
                                    }
                                }
                                else
                                {
                                    //グループで対応付けられていない画面
                                    _G._areaInfo[idx].width = 0;
                                    // Geometry is zeroed together with the camera fields, so an
                                    // area outside the group's layout goes to the server with no
                                    // size or position.
                                    _G._areaInfo[idx].height = 0;
                                    _G._areaInfo[idx].locationX = 0;
                                    _G._areaInfo[idx].locationY = 0;

                                    _G._areaInfo[idx].imageInfo.equipmentID = 0;
                                    _G._areaInfo[idx].imageInfo.equipmentName = "";
                                    _G._areaInfo[idx].imageInfo.equipmentType = 0;
                                    _G._areaInfo[idx].imageInfo.cameraID = 0;
                                    _G._areaInfo[idx].imageInfo.cameraCH = 0;
                                    _G._areaInfo[idx].imageInfo.cameraName = "";
                                    _G._areaInfo[idx].imageInfo.type = "";
                                    _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage = "";
                                    _G._areaInfo[idx].imageInfo.iconType = "";
                                    _G._areaInfo[idx].imageInfo.getTarget = 0;
                                }
                                //再描画用
                                LiveIP.ImageAreaInfoData data = new LiveIP.ImageAreaInfoData();
                                // The redraw entry reads from the area just written: idx when
                                // existCameraFlag is false, _portNo[directStep] when it is true.
                                // One entry is added per pass, so area always ends up with 64
                                // entries in loop order.
                                if (existCameraFlag == false)
                                {
                                    data.width = _G._areaInfo[idx].width;
                                    data.height = _G._areaInfo[idx].height;
                                    data.locationX = _G._areaInfo[idx].locationX;
                                    data.locationY = _G._areaInfo[idx].locationY;
                                    data.equipmentID = _G._areaInfo[idx].imageInfo.equipmentID;
                                    data.cameraID = _G._areaInfo[idx].imageInfo.cameraID;
                                    data.cameraCH = _G._areaInfo[idx].imageInfo.cameraCH;
                                    data.getTarget = _G._areaInfo[idx].imageInfo.getTarget;
                                    data.type = _G._areaInfo[idx].imageInfo.type;
                                    data.alarmMessage = _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage;

                                    area.Add(data);
                                }
                                else
                                {

                                    // Geometry and camera come from the mapped display position,
                                    // matching the area the slot was written to above.
                                    data.width = _G._areaInfo[_portNo[directStep]].width;
                                    data.height = _G._areaInfo[_portNo[directStep]].height;
                                    data.locationX = _G._areaInfo[_portNo[directStep]].locationX;
                                    data.locationY = _G._areaInfo[_portNo[directStep]].locationY;
                                    data.equipmentID = _G._areaInfo[_portNo[directStep]].imageInfo.equipmentID;
                                    data.cameraID = _G._areaInfo[_portNo[directStep]].imageInfo.cameraID;
                                    data.cameraCH = _G._areaInfo[_portNo[directStep]].imageInfo.cameraCH;
                                    data.getTarget = _G._areaInfo[_portNo[directStep]].imageInfo.getTarget;
                                    data.type = _G._areaInfo[_portNo[directStep]].imageInfo.type;
                                    data.alarmMessage = _G._areaInfo[_portNo[directStep]].imageInfo.additionImageInfo.alarmMessage;

                                    area.Add(data);
                                }
                            }

                            // Only the 25-, 36-, 49- and 64-screen modes can change here. With
                            // play in progress, _onlyWebCamGroup set and continuation enabled,
                            // they drop to SCREEN_16 and the window is resized. Every other listed
                            // mode, and any mode not listed, keeps its value.
                            switch (_G._areaMode)
                            {
                                //再生継続時は16画面に切り替える
                                case ImageAreaUC.AreaModeType.SCREEN_25:
                                case ImageAreaUC.AreaModeType.SCREEN_36:
                                case ImageAreaUC.AreaModeType.SCREEN_49:
                                case ImageAreaUC.AreaModeType.SCREEN_64:
                                    // The single & evaluates both play state and _onlyWebCamGroup,
                                    // and the && then adds the registry option; all three must be
                                    // true.
                                    if ((_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING) & _onlyWebCamGroup && RegistryAssistant.Instance.PlayContiniue)
                                    {
                                        _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_16;
                                        _owner.displayControl.liveMainFormIP_resize();
                                    }
                                    break;
                                case ImageAreaUC.AreaModeType.SINGLE_AREA:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_4A:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_4B:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_4C:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_4D:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_6A:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_9:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_16:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_3A:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_3B:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_7:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_10:
                                    //変更無し
                                    break;
                                case ImageAreaUC.AreaModeType.SCREEN_13:
                                    //変更無し
                                    break;
                            }

                            //ライブ画像再開
                            _owner.displayControl.liveMainFormIP_resize();

                            //画像エリア表示開始(クロッピング指示あり)(これで切り替える)
                            AsmMutex.WaitMutex(AsmMutex.MutexMessage);
                            // The image info goes out while the MutexMessage mutex is held, and
                            // finally releases it even if a notification throws. All areas are
                            // stopped first, then the new mode, the selected area and the 64 area
                            // entries go out in one ImageInfoNty.
                            try
                            {
                                LiveIP.SvImageInfoNtyData image = new LiveIP.SvImageInfoNtyData();

                                //画像エリア表示開始（クロッピング指示あり）
                                image.areaMode = (int)_G._areaMode;
                                // selectArea here is the value that selectAreaNoCheck adjusted;
                                // unlike the camera commands, it is not forced to 0 in single-area
                                // mode.
                                image.selectArea = _G._selectArea;
                                image.area = area;

                                //カメラ制御エリア確定を通知(カメラ制御をとめる)
                                LiveIP_Assist.WcfCtl.StopAllAreaNty((int)ImageAreaUC.PlayStateType.NOT_PLAYING);

                                // This is the notification that switches the server to the new
                                // group layout; the area list built in the loop goes with it.
                                LiveIP_Assist.WcfCtl.ImageInfoNty(image);
                            }
                            finally
                            {
                                AsmMutex.ReleaseMutex(AsmMutex.MutexMessage);
                            }

                            //操作ログ情報更新
                            if (exflg)
                            {
                                //外部指示の場合
                                CommonControlEvent.OperationLogWriterLap(
                                "OPE_LOG_EXTERNAL_COMMAND_GROUP", false, false, false, _G, true);
                            }
                            else
                            {
                                // The controller and external paths write different log keys, and
                                // only the external one passes true as the last argument.
                                CommonControlEvent.OperationLogWriterLap(
                                "OPE_LOG_GRP_CLICK_ICON", false, false, false, _G, false);
                            }

                            //画面変更処理
                            _owner.displayControl.imageArea_AreaModeChange(_G._areaMode, callControl);

                            // When no sequence timer exists or it is stopped, exFlag is set and
                            // finally skips EndExclusionCtlNty. While a sequence is running, the
                            // end notification is sent.
                            if (((MasterWindow)Application.Current.MainWindow).OpeItem.OperationTabItemContent.displayControl.SequenceTimer == null || !((MasterWindow)Application.Current.MainWindow).OpeItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
                            {
                                exFlag = true;
                            }

                            // Playback resumes on playEquipmentId only under the same three
                            // conditions that chose SCREEN_16 above; otherwise the play state is
                            // reset to NOT_PLAYING.
                            if ((_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING) & _onlyWebCamGroup &&
                                RegistryAssistant.Instance.PlayContiniue)
                            {
                                //切替前の再生中機器から再生を行う。
                                _owner.displayControl.PlayContinue(playEquipmentId);
                            }
                            else
                            {
                                // Resetting here means the new layout starts as live display.
                                _G.PlayState = ImageAreaUC.PlayStateType.NOT_PLAYING;
                            }

                            // The area refresh is requested only after the mode change and the
                            // play decision.
                            LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                            //シングルエリアフラグをオフにする
                            _G._singleAreaMode = false;

                            //タイムライン更新
                            _owner.displayControl.StartTimeLineDataGetThread(_owner.TimeLine.DisplayDate.AddDays(-1), _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1));
                        }
                    }
                }

                // Reached whether or not the group was applied, so input blocking is lifted and
                // the cursor restored even when the lookup, the tree search or the screen limit
                // check fails. An exception skips this and goes straight to finally.
                if (_cu950ControllerEventManager != null)
                {
                    //判定フラグをオンにして操作を受け付けるようにする
                    _cu950ControllerEventManager.DisposeDataMode = false;
                }

                //カーソルを元に戻す
                this.Cursor = Cursors.Arrow;
            }
            finally
            {
                // EndExclusionCtlNty goes through _owner.LiveIPAssist rather than the
                // LiveIP_Assist used elsewhere in this method, and it names the caller passed in.
                if (exFlag == false)
                {
                    _owner.LiveIPAssist.WcfCtl.EndExclusionCtlNty(callControl);
                }
            }
        }

        /// <summary>
        /// グループ選択切り替えイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_GroupSelect(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            //排他制御
            if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner) == false)
            {
                // When the lock is held elsewhere, the press is dropped without logging and
                // without calling the group switch.
                return;
            }

            APLogLib.APLog.RnoteOverUSER("CUからのグループ切り替え");

            // The lock was taken just above; the four-argument overload decides afterwards whether
            // EndExclusionCtlNty is sent. exflg false selects the controller group table.
            CuController_GroupSelect(sender, e, ConstantManager.CallControls.SECOND_KEYBORD, false);
        }

        /// <summary>
        /// シーケンス選択切り替えイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_SequenceSelect(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // exFlag is set when the lock was not obtained and once StartSequence has been called;
            // only otherwise does finally release the lock.
            bool exFlag = false;
            try
            {
                //排他制御
                if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner) == false)
                {
                    // The lock belongs to another caller and is left alone.
                    exFlag = true;
                    return;
                }

                APLogLib.APLog.RnoteOverUSER("CUからのシーケンス切り替え");

                // Number 0 deselects the sequence: the method returns with nothing started, and
                // finally releases the lock.
                if (e.Number == 0)
                {
                    //シーケンス選択解除
                    return;
                }

                DM.SequenceListModel selectTree = null;
                // GetControllerSequenceInfo must return 0 and a non-null record. The sequence
                // actually started is the tree item's SequenceInfo, found by SequenceSeq.
                if (ASDBRemoteObjectManager.Instance.ASDB.GetControllerSequenceInfo(e.Number, out selectTree) == 0)
                {
                    if (selectTree != null)
                    {
                        //シーケンスタブを選択
                        OperationTabItem item = _owner.Parent as OperationTabItem;
                        // The owning tab is selected even if the sequence is then missing from the
                        // tree.
                        if (item != null)
                        {
                            item.IsSelected = true;
                        }

                        //ツリーからシーケンスを選択
                        AsmTreeViewModel sItem = _owner.GetSequenceTreeViewItem(selectTree.SequenceSeq);
                        if (sItem != null)
                        {
                            // The tree item's copy is used rather than the database record, as in
                            // group select.
                            DM.SequenceListModel data = sItem.SequenceInfo;

                            //シーケンスの保持時間を図る
                            int defInterval = (int)_owner.SequenceIntervalComboBox.SelectedValue;

                            //シーケンス開始
                            _owner.displayControl.StartSequence(data, defInterval, ConstantManager.CallControls.SECOND_KEYBORD);
                            // From this point finally does not release the lock.
                            exFlag = true;

                            //フルスクリーン時はサーバー出力モード指定不可
                            _owner.SetMasterWindowFullScreen(true);

                        }
                    }
                }
            }
            finally
            {
                if (exFlag == false)
                {
                    //排他制御
                    ExclusionControlManage.Instance.ReleaseExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner);
                }
            }
        }

        /// <summary>
        /// 画面数変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CuController_DisplayScreenChange(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // The handler itself does no screen work: it passes a callback to WcfCtl.SetAction,
            // and that callback, when invoked, only queues the real work on the dispatcher. e is
            // captured by the closure and read when the queued work runs.
            Action callback = () =>
           {
               //割り込みスレッドの邪魔をしないように後で実行する
               this.Dispatcher.BeginInvoke((Action)(() =>
               {
                   // exFlag is set when the lock was not obtained and once
                   // imageArea_AreaModeChange has run. Every early return in between leaves it
                   // false, so finally releases the lock.
                   bool exFlag = false;
                   try
                   {
                       //排他制御
                       if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner) == false)
                       {
                           // The lock is held elsewhere, so this change is dropped without
                           // releasing it.
                           exFlag = true;
                           return;
                       }

                       APLogLib.APLog.RnoteOverUSER("CUからの画面数切り替えイベント");

                       this.Cursor = Cursors.Wait;
                       string opeLogString = null;

                       // Screen changes are refused while exporting. This return comes before
                       // input blocking is switched on, and it leaves exFlag false so the lock is
                       // released.
                       if (_G.PlayState == ImageAreaUC.PlayStateType.EXPORT)
                       {
                           this.Cursor = Cursors.Arrow;
                           return;
                       }

                       if (_cu950ControllerEventManager != null)
                       {
                           //判定フラグをオフにして操作を受け付けないようにする
                           _cu950ControllerEventManager.DisposeDataMode = true;
                       }

                       // The control timer is stopped before the cropping reset and the mode
                       // change.
                       _owner.displayControl.StopControlTimer();

                       // Leaving the list view makes SINGLE_AREA the mode to return to.
                       if (_G._areaMode == ImageAreaUC.AreaModeType.SHOW_LIST)
                       {
                           _owner.displayControl.PrevAreaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                       }
                       #region クロッピング映像の場合は、クロッピングを解除する
                       //クロッピング映像の場合は、クロッピングを解除する
                       int croppingMode = (int)CroppingComponent.CroppingType.NONE;
                       CroppingResolution resolutionCropping = new CroppingResolution();

                       // Cropping is switched off before the layout changes only when the selected
                       // area's camera is a cropping camera, that is, when JudgeAndGetCroppingType
                       // returns true with a type other than NONE.
                       if (ASDBRemoteObjectManager.Instance.ASDB.JudgeAndGetCroppingType(_G._areaInfo[_G._selectArea].imageInfo.cameraID, out croppingMode) &&
                           croppingMode != (int)CroppingComponent.CroppingType.NONE)
                       {
                           //クロッピング映像
                           bool roiFlag = false;
                           // roiFlag is false only for the 1-screen key pressed outside the half
                           // list view; any other key, or the half list view itself, sends 1.
                           if (e.Code != FW.ControllerLib.Cu950.Cu950Function.FCT_Key_Screen1 || _G._areaMode == ImageAreaUC.AreaModeType.SHOW_LIST_HALF)
                           {
                               roiFlag = true;
                           }

                           // The shared cropping mode is reset before the message is built, so the
                           // first field always carries NONE.
                           _G._croppingMode = CroppingComponent.CroppingType.NONE;
                           LiveIP.SvCroppingNtyData notice = new LiveIP.SvCroppingNtyData();
                           // The message is four comma-separated numbers: the new cropping mode
                           // (NONE), the ROI flag as 1 or 0, the camera's cropping type and the
                           // selected area. For example, with roiFlag true, cropping type c and
                           // area 3 the text is the NONE value followed by ",1,c,3".
                           notice.msgdata = ((int)_G._croppingMode).ToString() + "," +
                                      Convert.ToUInt32(roiFlag) + "," +
                                          croppingMode.ToString() + "," +
                                            _G._selectArea.ToString();
                           LiveIP_Assist.WcfCtl.CroppingNty(LiveIP.SvCroppingNtyData.CroppingAreaType.SINGLE, notice.msgdata);
                           // Enhancement control is turned back on for the selected area only when
                           // that licence option is present.
                           if (ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.EnhancementControl))
                           {
                               _owner.commonControl.ChangeEnhancementEnable(true, _G._areaMode, _G._selectArea);
                           }
                       }
#endregion
                       //画面設定数を変更
                       switch (e.Code)
                       {
                           // Each key either sets a new _G._areaMode together with its log key or,
                           // when the mode is already the target, lifts input blocking and
                           // returns. That return leaves exFlag false, so the lock is released and
                           // none of the notifications after the switch are sent.
                           case FW.ControllerLib.Cu950.Cu950Function.FCT_Key_Screen1:
                               {
                                   // Pressing the 1-screen key in single-area mode changes
                                   // nothing.
                                   if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                                   {
                                       //既に同じモードの場合は何もしない
                                       if (_cu950ControllerEventManager != null)
                                       {
                                           //判定フラグをオンにして操作を受け付けるようにする
                                           _cu950ControllerEventManager.DisposeDataMode = false;
                                       }
                                       return;
                                   }
                                   // The log is written right after the new mode is set.
                                   _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                                   opeLogString = "OPE_LOG_DISP_SCREEN_1";
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               break;

                           case FW.ControllerLib.Cu950.Cu950Function.FCT_Key_Screen4:
                               // For a maximum screen number of 4, 6, 7, 10 or 13 the key toggles
                               // between SCREEN_4 and SCREEN_4E, entering at SCREEN_4 from any
                               // other mode.
                               if (RegistryAssistant.Instance.OperationMaxScreenNumber == 4 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 6 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 7 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 10 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 13)
                               {
                                   switch (_G._areaMode)
                                   {
                                       case ImageAreaUC.AreaModeType.SCREEN_4:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4E)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           // From SCREEN_4 the key moves to the 4E variant.
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4E";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4E;
                                           break;
                                       case ImageAreaUC.AreaModeType.SCREEN_4E:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           // From SCREEN_4E the key goes back to SCREEN_4.
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4;
                                           break;
                                       default:
                                           // From any other mode the key enters at SCREEN_4.
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4;
                                           break;
                                   }
                                   // The log is written once after the inner switch, with
                                   // whichever key the chosen case set.
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               else if (RegistryAssistant.Instance.OperationMaxScreenNumber == 16 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 25 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 36 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 49 ||
                                   RegistryAssistant.Instance.OperationMaxScreenNumber == 64)
                               {
                                   // For a maximum of 16, 25, 36, 49 or 64 the key cycles 4A, 4B,
                                   // 4C, 4D, 4E and back to 4A, entering at 4A from any other
                                   // mode. Any other maximum, such as 1 or 9, leaves the mode
                                   // unchanged and writes no log, but the notifications after the
                                   // switch still run.
                                   switch (_G._areaMode)
                                   {
                                       case ImageAreaUC.AreaModeType.SCREEN_4A:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4B)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4B";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4B;
                                           break;
                                       case ImageAreaUC.AreaModeType.SCREEN_4B:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4C)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4C";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4C;
                                           break;
                                       case ImageAreaUC.AreaModeType.SCREEN_4C:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4D)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4D";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4D;
                                           break;
                                       case ImageAreaUC.AreaModeType.SCREEN_4D:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4E)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4E";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4E;
                                           break;
                                       case ImageAreaUC.AreaModeType.SCREEN_4E:
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4A)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4A";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4A;
                                           break;
                                       default:
                                           // From any mode outside the 4A to 4E cycle the key
                                           // starts at 4A.
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4A)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_4A";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4A;
                                           break;
                                   }
                                   // One log entry per press, using the key set by the cycle step.
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               break;
                           // SCREEN_9 is used when the maximum is 9 or more; below that the key
                           // changes nothing but still falls through to the notifications after
                           // the switch.
                           case FW.ControllerLib.Cu950.Cu950Function.FCT_Key_Screen9:
                               //９画面でも対応
                               if (RegistryAssistant.Instance.OperationMaxScreenNumber >= 9)
                               {
                                   if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_9)
                                   {
                                       //既に同じモードの場合は何もしない
                                       if (_cu950ControllerEventManager != null)
                                       {
                                           //判定フラグをオンにして操作を受け付けるようにする
                                           _cu950ControllerEventManager.DisposeDataMode = false;
                                       }
                                       return;
                                   }
                                   _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_9;
                                   opeLogString = "OPE_LOG_DISP_SCREEN_9";
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               break;
                           // SCREEN_16 needs a maximum of at least 16; below that the press still
                           // runs the notifications after the switch without changing the mode.
                           case FW.ControllerLib.Cu950.Cu950Function.FCT_Key_Screen16:
                               //16画面で対応
                               if (RegistryAssistant.Instance.OperationMaxScreenNumber >= 16)
                               {
                                   if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_16)
                                   {
                                       //既に同じモードの場合は何もしない
                                       if (_cu950ControllerEventManager != null)
                                       {
                                           //判定フラグをオンにして操作を受け付けるようにする
                                           _cu950ControllerEventManager.DisposeDataMode = false;
                                       }
                                       return;
                                   }
                                   _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_16;
                                   opeLogString = "OPE_LOG_DISP_SCREEN_16";
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               break;
                           //ここから下は順送りで画面数変更
                           case FW.ControllerLib.Cu950.Cu950Function.FCT_Key_BackLight1:
                               // BackLight1 steps through the layouts in a fixed order: single,
                               // 2A, 2B, 3A, 3B, 3C, 4 (or 4A to 4E when the maximum is above 13),
                               // 4E, 5, 6, 6A, 7, 7A, 9, 10, 13, 16, 25, 36, 49, 64 and back to
                               // single. Steps guarded by CuController_NextScreenCheck drop to
                               // single when the next count exceeds the configured maximum.
                               switch (_G._areaMode)
                               {
                                   case ImageAreaUC.AreaModeType.SINGLE_AREA:
                                       // With a maximum of 1 the current mode is already single,
                                       // so this branch returns without any change.
                                       if (RegistryAssistant.Instance.OperationMaxScreenNumber == 1)
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                                           opeLogString = "OPE_LOG_DISP_SCREEN_1";
                                       }
                                       else
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_2A)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           // Otherwise single-area moves on to the first
                                           // two-screen layout.
                                           opeLogString = "OPE_LOG_DISP_SCREEN_2A";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_2A;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_2A:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_2B)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_2B";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_2B;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_2B:
                                       // Steps whose target count may exceed the maximum go
                                       // through CuController_NextScreenCheck. When it returns
                                       // false it has already chosen single (or found single
                                       // already set), so the case just breaks and the
                                       // notifications still run.
                                       if (CuController_NextScreenCheck(3, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_3A)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_3A";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_3A;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_3A:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_3B)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                       }
                                       else
                                       {
                                           opeLogString = "OPE_LOG_DISP_SCREEN_3B";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_3B;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_3B:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_3C)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                       }
                                       else
                                       {
                                           opeLogString = "OPE_LOG_DISP_SCREEN_3C";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_3C;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_3C:
                                       if (CuController_NextScreenCheck(4, ref opeLogString))
                                       {
                                           // Above 13 the four-screen step enters the A to E
                                           // variants instead of plain SCREEN_4.
                                           if (RegistryAssistant.Instance.OperationMaxScreenNumber <= 13)
                                           {
                                               if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4)
                                               {
                                                   //既に同じモードの場合は何もしない
                                                   if (_cu950ControllerEventManager != null)
                                                   {
                                                       //判定フラグをオンにして操作を受け付けるようにする
                                                       _cu950ControllerEventManager.DisposeDataMode = false;
                                                   }
                                                   return;
                                               }
                                               opeLogString = "OPE_LOG_DISP_SCREEN_4";
                                               _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4;
                                           }
                                           else
                                           {
                                               if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4A)
                                               {
                                                   //既に同じモードの場合は何もしない
                                                   if (_cu950ControllerEventManager != null)
                                                   {
                                                       //判定フラグをオンにして操作を受け付けるようにする
                                                       _cu950ControllerEventManager.DisposeDataMode = false;
                                                   }
                                                   return;
                                               }
                                               opeLogString = "OPE_LOG_DISP_SCREEN_4A";
                                               _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4A;
                                           }
                                       }
                                       break;
                                   // Plain SCREEN_4 continues to 4E, joining the variant chain
                                   // that leads on to 5.
                                   case ImageAreaUC.AreaModeType.SCREEN_4:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4E)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_4E";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4E;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_4A:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4B)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_4B";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4B;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_4B:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4C)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_4C";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4C;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_4C:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4D)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_4D";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4D;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_4D:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_4E)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_4E";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_4E;
                                       break;
                                   // 4E is where both four-screen paths continue to five screens.
                                   case ImageAreaUC.AreaModeType.SCREEN_4E:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_5)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_5";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_5;
                                       break;
                                   // Six screens are checked against the maximum before they are
                                   // entered.
                                   case ImageAreaUC.AreaModeType.SCREEN_5:
                                       if (CuController_NextScreenCheck(6, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_6)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_6";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_6;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_6:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_6A)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_6A";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_6A;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_6A:
                                       if (CuController_NextScreenCheck(7, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_7)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_7";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_7;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_7:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_7A)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_7A";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_7A;
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_7A:
                                       // From 7A the next step is nine screens, again checked
                                       // against the maximum.
                                       if (CuController_NextScreenCheck(9, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_9)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_9";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_9;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_9:
                                       if (CuController_NextScreenCheck(10, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_10)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_10";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_10;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_10:
                                       if (CuController_NextScreenCheck(13, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_13)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_13";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_13;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_13:
                                       // From 13 the step to 16 is checked against the maximum.
                                       if (CuController_NextScreenCheck(16, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_16)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_16";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_16;
                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_16:
                                       // From 16, a maximum of exactly 16 or any play in progress
                                       // wraps back to single, and a maximum of 25 or more moves
                                       // on to 25. A maximum between 17 and 24 matches neither
                                       // branch, so the mode and the log key stay unchanged.
                                       if (RegistryAssistant.Instance.OperationMaxScreenNumber == 16 || _G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING)
                                       {
                                             if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_1";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                                           
                                        }
                                       else if (RegistryAssistant.Instance.OperationMaxScreenNumber >= 25)
                                        {
                                             if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_25)
                                            {
                                                //既に同じモードの場合は何もしない
                                                if (_cu950ControllerEventManager != null)
                                                {
                                                    //判定フラグをオンにして操作を受け付けるようにする
                                                    _cu950ControllerEventManager.DisposeDataMode = false;
                                                }
                                                return;
                                            }
                                            opeLogString = "OPE_LOG_DISP_SCREEN_25";
                                            _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_25;
                                           
                                        }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_25:
                                       // From 25 onward each step checks the next count, so a
                                       // maximum of 25 wraps back to single from here.
                                       if (CuController_NextScreenCheck(36, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_36)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_36";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_36;

                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_36:
                                       if (CuController_NextScreenCheck(49, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_49)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_49";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_49;

                                       }
                                       break;
                                   case ImageAreaUC.AreaModeType.SCREEN_49:
                                       if (CuController_NextScreenCheck(64, ref opeLogString))
                                       {
                                           if (_G._areaMode == ImageAreaUC.AreaModeType.SCREEN_64)
                                           {
                                               //既に同じモードの場合は何もしない
                                               if (_cu950ControllerEventManager != null)
                                               {
                                                   //判定フラグをオンにして操作を受け付けるようにする
                                                   _cu950ControllerEventManager.DisposeDataMode = false;
                                               }
                                               return;
                                           }
                                           opeLogString = "OPE_LOG_DISP_SCREEN_64";
                                           _G._areaMode = ImageAreaUC.AreaModeType.SCREEN_64;

                                       }
                                       break;
                                   // 64 is the last layout and always wraps to single.
                                   case ImageAreaUC.AreaModeType.SCREEN_64:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_1";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                                       break;
                                   // Modes outside the sequence, such as the list views, restart
                                   // it at single.
                                   default:
                                       if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                                       {
                                           //既に同じモードの場合は何もしない
                                           if (_cu950ControllerEventManager != null)
                                           {
                                               //判定フラグをオンにして操作を受け付けるようにする
                                               _cu950ControllerEventManager.DisposeDataMode = false;
                                           }
                                           return;
                                       }
                                       opeLogString = "OPE_LOG_DISP_SCREEN_1";
                                       _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                                       break;

                               }
                               // opeLogString stays null when no step applied, for example at 16
                               // screens with a maximum between 17 and 24, so no log is written
                               // for that press.
                               if(opeLogString != null)
                               {
                                   CommonControlEvent.OperationLogWriterLap(
                                       opeLogString, false, false, false, _G, false);
                               }
                               break;
                       }

                       //UVICの音声画像情報取得通知を送信
                       LiveIP_Assist.WcfCtl.ExtractionAudioNty(LiveIP.SvExtractionAudioNtyData.AudioType.SOUND_GROUP, "0");
                       //クロッピングを行っているかを通知
                       LiveIP_Assist.WcfCtl.CroppingNty(LiveIP.SvCroppingNtyData.CroppingAreaType.GROUP, "0");
                       //グループ情報を初期化
                       _G._lastGroupID = 0;

                       //カメラ制御パネルで音声が聞こえている状態の場合は、音声の取得を停止する
                       if (_G.cameraControlPanelPage == 2 || _G.cameraControlPanelPage == 3)
                       {
                           //マイクスピーカーアイコンONならOFF(クリックしたように見せる)にし、音声を取得を止める
                           _owner.commonControl.picMicReturn_MouseClick(null, null);
                       }

                       // Area image updates are turned off before the 64-entry table is built and
                       // sent; by this point group audio and cropping have been reset with "0" and
                       // _lastGroupID cleared, so the layout is no longer tied to a group.
                       LiveIP_Assist.WcfCtl.AreaImageNty(false);

                       List<LiveIP.ImageAreaInfoData> area = new List<LiveIP.ImageAreaInfoData>();

                       //全画面のクリアは変更画面数分クリアする
                       if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                       {
                           // In single-area mode entry 0 combines the geometry of area 0 with the
                           // camera of the selected area, and entries 1 to 63 are zeroed with
                           // empty strings. For example, with area 5 selected, entry 0 has area
                           // 0's position and size but area 5's camera; _selectArea itself is not
                           // changed.
                           _G._singleAreaMode = true;
                           int count = 64;
                           for (int idx = 0; idx < count; idx++)
                           {
                               LiveIP.ImageAreaInfoData data = new LiveIP.ImageAreaInfoData();
                               // Only entry 0 carries a camera; every other entry tells the server
                               // to show nothing.
                               if (idx == 0)
                               {
                                   data.width = _G._areaInfo[0].width;
                                   data.height = _G._areaInfo[0].height;
                                   data.locationX = _G._areaInfo[0].locationX;
                                   data.locationY = _G._areaInfo[0].locationY;
                                   data.equipmentID = _G._areaInfo[_G._selectArea].imageInfo.equipmentID;
                                   data.cameraID = _G._areaInfo[_G._selectArea].imageInfo.cameraID;
                                   data.cameraCH = _G._areaInfo[_G._selectArea].imageInfo.cameraCH;
                                   data.getTarget = _G._areaInfo[_G._selectArea].imageInfo.getTarget;
                                   data.type = _G._areaInfo[_G._selectArea].imageInfo.type;
                                   data.alarmMessage = _G._areaInfo[_G._selectArea].imageInfo.additionImageInfo.alarmMessage;
                                   area.Add(data);
                               }
                               else
                               {
                                   data.width = 0;
                                   data.height = 0;
                                   data.locationX = 0;
                                   data.locationY = 0;
                                   data.equipmentID = 0;
                                   data.cameraID = 0;
                                   data.cameraCH = 0;
                                   data.getTarget = 0;
                                   data.type = string.Empty;
                                   data.alarmMessage = string.Empty;
                                   area.Add(data);
                               }
                           }
                       }
                       else
                       {
                           // For multi-area modes the selected area is first fitted to the new
                           // mode, then all 64 areas are copied as they are, so cameras stay in
                           // the slots they already had.
                           _owner.displayControl.selectAreaNoCheck(_G._areaMode, ref _G._selectArea);
                           //画面の変更情報
                           _G._singleAreaMode = false;
                           int count = 64;
                           for (int idx = 0; idx < count; idx++)
                           {
                               LiveIP.ImageAreaInfoData data = new LiveIP.ImageAreaInfoData();
                               data.width = _G._areaInfo[idx].width;
                               data.height = _G._areaInfo[idx].height;
                               data.locationX = _G._areaInfo[idx].locationX;
                               data.locationY = _G._areaInfo[idx].locationY;
                               data.equipmentID = _G._areaInfo[idx].imageInfo.equipmentID;
                               data.cameraID = _G._areaInfo[idx].imageInfo.cameraID;
                               data.cameraCH = _G._areaInfo[idx].imageInfo.cameraCH;
                               data.getTarget = _G._areaInfo[idx].imageInfo.getTarget;
                               data.type = _G._areaInfo[idx].imageInfo.type;
                               data.alarmMessage = _G._areaInfo[idx].imageInfo.additionImageInfo.alarmMessage;
                               area.Add(data);
                           }
                       }
                       //切替る前にリサイズを入れれば解決可能
                       _owner.displayControl.liveMainFormIP_resize();
                       // The mutex is held only around the stop and image info notifications and
                       // is released in finally.
                       AsmMutex.WaitMutex(AsmMutex.MutexMessage);
                       try
                       {
                           //リージョンスレッドの処理までブロックされることに御注意
                           LiveIP.SvImageInfoNtyData image = new LiveIP.SvImageInfoNtyData();

                           //画像エリア表示開始（クロッピング指示あり）
                           image.areaMode = (int)_G._areaMode;
                           // This is the selected area after the multi-area adjustment, or the
                           // unchanged one in single-area mode.
                           image.selectArea = _G._selectArea;
                           image.area = area;
                           //カメラ制御エリア確定を通知(カメラ制御をとめる)
                           LiveIP_Assist.WcfCtl.StopAllAreaNty((int)ImageAreaUC.PlayStateType.NOT_PLAYING);
                           // The server receives the new mode and the 64 entries together in this
                           // one notification.
                           LiveIP_Assist.WcfCtl.ImageInfoNty(image);
                       }
                       finally
                       {
                           AsmMutex.ReleaseMutex(AsmMutex.MutexMessage);
                       }

                       //再生中の場合は時刻設定通知を送る
                       LiveIP.SvPlayTimeNtyData time;
                       // During play the areas are stopped again, the stored play time is re-sent
                       // and all areas are restarted with the current play state, so playback
                       // picks up from that time in the new layout. If _playTime is null, the time
                       // fields keep the initial values of the new SvPlayTimeNtyData.
                       if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING)
                       {
                           time = new LiveIP.SvPlayTimeNtyData();
                           //コマンド情報転送
                           LiveIP_Assist.WcfCtl.StopAllAreaNty((int)ImageAreaUC.PlayStateType.NOT_PLAYING);

                           if (_G._playTime != null)
                           {
                               time.searchTime = _G._playTime.Gmt;
                               time.TimeZone = _G._playTime.TimeZone;
                               // summertime is sent as 1 or 0 rather than as a bool.
                               if (_G._playTime.Summertime)
                               {
                                   time.summertime = 1;
                               }
                               else
                               {
                                   time.summertime = 0;
                               }
                           }
                           // The time must go out before the restart so that the restarted areas
                           // play from it.
                           LiveIP_Assist.WcfCtl.PlayTimeNty(time.searchTime, time.TimeZone, time.summertime);
                           //全エリア再起動
                           LiveIP_Assist.WcfCtl.RestartAllAreaNty((int)_G.PlayState);
                       }

                       // The refresh is requested after both the layout and the play time have
                       // been sent.
                       LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                       //画面変更処理
                       _owner.displayControl.imageArea_AreaModeChange(_G._areaMode, ConstantManager.CallControls.SECOND_KEYBORD);

                       // When no sequence timer exists or it is stopped, exFlag is set and finally
                       // does not release the lock; while a sequence runs, the lock is released.
                       if (((MasterWindow)Application.Current.MainWindow).OpeItem.OperationTabItemContent.displayControl.SequenceTimer == null || !((MasterWindow)Application.Current.MainWindow).OpeItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
                       {
                           exFlag = true;
                       }

                       //タイムライン更新
                       _owner.displayControl.StartTimeLineDataGetThread(_owner.TimeLine.DisplayDate.AddDays(-1), _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1));

                       // Reached only on the full path; the same-mode returns lowered the flag
                       // themselves before returning.
                       if (_cu950ControllerEventManager != null)
                       {
                           //判定フラグをオンにして操作を受け付けるようにする
                           _cu950ControllerEventManager.DisposeDataMode = false;
                       }

                       //カーソルを元に戻す
                       this.Cursor = Cursors.Arrow;
                   }
                   finally
                   {
                       // Covers the early returns (EXPORT state, same mode) and the
                       // sequence-running case.
                       if (exFlag == false)
                       {
                           //排他制御
                           ExclusionControlManage.Instance.ReleaseExclusionControl(ConstantManager.CallControls.SECOND_KEYBORD, _owner);
                       }
                   }
               }));


           };

            // Nothing runs until WcfCtl invokes the registered action; this method returns right
            // after registering it.
            LiveIP_Assist.WcfCtl.SetAction(callback);
        }


        //設定画面数の上限を超える場合は1画面に戻す
        private bool CuController_NextScreenCheck(int screen, ref string opeLogString)
        {
            // Returns true when a layout of screen areas fits within OperationMaxScreenNumber.
            // Otherwise it falls back to single: if the mode is already single it lifts input
            // blocking and returns false with no log key, and if not it sets SINGLE_AREA and the
            // 1-screen log key and returns false. For example, with a maximum of 9 in SCREEN_9 the
            // step to 10 gives false, SINGLE_AREA and "OPE_LOG_DISP_SCREEN_1"; callers then break
            // and still send the notifications.
            if (RegistryAssistant.Instance.OperationMaxScreenNumber < screen)
            {
                if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                {
                    //既に同じモードの場合は何もしない
                    if (_cu950ControllerEventManager != null)
                    {
                        //判定フラグをオンにして操作を受け付けるようにする
                        _cu950ControllerEventManager.DisposeDataMode = false;
                    }
                    return false;
                }
                // opeLogString is passed by reference so the caller logs the fallback to single.
                opeLogString = "OPE_LOG_DISP_SCREEN_1";
                _G._areaMode = ImageAreaUC.AreaModeType.SINGLE_AREA;
                return false;
            }
            // The caller then applies the next layout itself.
            return true;
        }


        /// <summary>
        /// AutoFocusもしくはAutoTrackコマンド送付(CU950)
        /// </summary>
        public void CuController_AutoFocusOrAutoTrack(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // As with the joystick, any value other than -1 in _judgeCroppingMode makes this key a
            // no-op.
            if (_owner._commonData._judgeCroppingMode != -1)
            {
                return;
            }

            APLogLib.APLog.Print("MainForm", APLogLib.APLog.LogLevel.Debug, "CuController_AutoFocusOrAutoTrack()");

            try
            {
                // JudgmentFlag is off only while the synchronous CamAutoMoveNty call runs; finally
                // turns it back on and restores the cursor even if the call throws.
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = false;
                }
                this.Cursor = Cursors.Wait;
                // The AUTO_MOVE command goes to area 0 in single-area mode and to the selected
                // area otherwise; no operation log is written for it.
                LiveIP_Assist.WcfCtl.CamAutoMoveNty(LiveIP.SvCamAutoMoveNtyData.MoveType.AUTO_MOVE, (int)_G._areaMode, _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea);
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        #region ナイトモードON/OFFコマンド送付(CU950)
        /// <summary>
        /// ナイトモードONコマンド送付(CU950)
        /// </summary>
        public void picNightModeOnForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                // Night mode commands go out only for a non-null event while nothing is playing
                // and VideoTecMode is 1. In every other case only finally runs, which still sets
                // Arrow and turns JudgmentFlag on.
                if (e != null && _G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (ConstantManager.Instance.GetAsInt("VideoTecMode") == 1)
                    {
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }
                        this.Cursor = Cursors.Wait;
                        // Night mode on is sent as a preset SET request with the fixed preset
                        // number 88 and the boolean argument true, addressed by the usual
                        // single-area rule.
                        LiveIP_Assist.WcfCtl.CamPresetReq(
                            LiveIP.SvCamPresetReqData.PresetType.SET,
                            (int)_G._areaMode,
                            _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea, 88, true, "");
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_NIGHTMODE_ON", true, true, false, this._G, false);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// ナイトモードOFFコマンド送付(CU950)
        /// </summary>
        public void picNightModeOffForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                // Same guards as the ON handler: a non-null event, nothing playing, and
                // VideoTecMode 1.
                if (e != null && _G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (ConstantManager.Instance.GetAsInt("VideoTecMode") == 1)
                    {
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }
                        this.Cursor = Cursors.Wait;
                        // Identical to the ON request except that the preset number is 89 and the
                        // log key differs.
                        LiveIP_Assist.WcfCtl.CamPresetReq(
                            LiveIP.SvCamPresetReqData.PresetType.SET,
                            (int)_G._areaMode,
                            _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea, 89, true, "");
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_NIGHTMODE_OFF", true, true, false, this._G, false);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion

        #region ワイパーON/OFFコマンド送付(CU950)
        /// <summary>
        /// ワイパーONコマンド送付(CU950)
        /// </summary>
        public void picWiperOnForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // Wiper commands are considered only while nothing is playing; during play the key
            // does nothing at all, not even the AUX 4 substitute.
            if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
            {
                //ワイパー可否条件追加
                CommandInfo cmdInfo;
                // The CameraInfo permission query must return a result with Success status, and
                // the selected area must hold a camera (ID not 0), before the camera record is
                // fetched.
                PermissionController.Instance.QueryCommand("CameraInfo", null, out cmdInfo);

                DM.CameraModel cameraTemp = null;
                bool wiperEnable = false;
                if (cmdInfo != null
                    && _G._areaInfo[_G._selectArea].imageInfo.cameraID != 0
                    && cmdInfo.CommandStatus == CommandStatus.Success )
                {
                    ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[_G._selectArea].imageInfo.cameraID, out cameraTemp);

                    // For NW equipment the wiper is available only when the camera's PanTiltType
                    // is 25. For IPS equipment CheckWiperFunction decides from the catalog name
                    // and version. Any other equipment type leaves it off.
                    if (_G._areaInfo[_G._selectArea].imageInfo.equipmentType == (int)ConstantManager.EquipmentTypeId.NW)
                    {
                        if (cameraTemp.PanTiltType == 25)
                        {
                            wiperEnable = true;
                        }
                    }
                    else if (_G._areaInfo[_G._selectArea].imageInfo.equipmentType == (int)ConstantManager.EquipmentTypeId.IPS)
                    {
                        wiperEnable = CapabilityInfoCommon.CheckWiperFunction(cameraTemp.DispCatalogName, cameraTemp.VersionNo);
                    }
                }
                if (wiperEnable == true)
                {
                    try
                    {
                        LiveIP.SvWiperNtyData data = new LiveIP.SvWiperNtyData();
                        // The area is addressed by the usual rule: 0 in single-area mode,
                        // otherwise the selected area.
                        data.areaMode = (int)_G._areaMode;
                        if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                        {
                            data.selectArea = 0;
                        }
                        else
                        {
                            data.selectArea = _G._selectArea;
                        }
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }
                        this.Cursor = Cursors.Wait;
                        // The combo box index maps one to one onto wiper types 0 to 3; any other
                        // index, such as -1 with nothing selected, falls back to 0.
                        int _wiperNum = 0;
                        int Comboselectindex = _owner.WiperComboBox.SelectedIndex;
                        switch (Comboselectindex)
                        {
                            case 0: // High;
                                _wiperNum = 0;
                                break;
                            case 1: // Low;
                                _wiperNum = 1;
                                break;
                            case 2: // Int;
                                _wiperNum = 2;
                                break;
                            case 3: // preset;
                                _wiperNum = 3;
                                break;
                        }
                        data.wiperType = _wiperNum;
                        LiveIP_Assist.WcfCtl.WiperNty(LiveIP.SvWiperNtyData.Type.WiperON, data.areaMode, data.selectArea, data.wiperType);
                        // The log key gets the type plus one appended, so index 2 logs
                        // "OPE_LOG_CAM_CLICK_WIPER_ON3".
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_WIPER_ON" + (_wiperNum + 1).ToString("d"), true, true, false, this._G, false);
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The cursor and JudgmentFlag are restored only inside the wiper branch;
                        // the AUX 4 substitute restores its own.
                        this.Cursor = Cursors.Arrow;
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = true;
                        }
                    }
                }
                else
                {
                    //ワイパー不可 オーグジリアリー４に代替
                    if (ConstantManager.Instance.GetAsInt("VideoTecMode") == 1)
                    {
                        // When the camera has no usable wiper and VideoTecMode is 1, the key sends
                        // AUX 4 OFF instead; the OFF key has no such substitute.
                        picCloseAux4OffForController(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// ワイパーOFFコマンド送付(CU950)
        /// </summary>
        public void picWiperOffForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // The same play state, permission and camera checks as the ON handler decide whether
            // the wiper can be stopped.
            if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
            {
                //ワイパー可否条件追加
                CommandInfo cmdInfo;
                PermissionController.Instance.QueryCommand("CameraInfo", null, out cmdInfo);

                DM.CameraModel cameraTemp = null;
                bool wiperEnable = false;
                if (cmdInfo != null
                    && _G._areaInfo[_G._selectArea].imageInfo.cameraID != 0
                    && cmdInfo.CommandStatus == CommandStatus.Success )
                {
                    ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[_G._selectArea].imageInfo.cameraID, out cameraTemp);

                    if (_G._areaInfo[_G._selectArea].imageInfo.equipmentType == (int)ConstantManager.EquipmentTypeId.NW)
                    {
                        if (cameraTemp.PanTiltType == 25)
                        {
                            wiperEnable = true;
                        }
                    }
                    else if (_G._areaInfo[_G._selectArea].imageInfo.equipmentType == (int)ConstantManager.EquipmentTypeId.IPS)
                    {
                        wiperEnable = CapabilityInfoCommon.CheckWiperFunction(cameraTemp.DispCatalogName, cameraTemp.VersionNo);
                    }
                }

                // Without a usable wiper this key does nothing.
                if (wiperEnable == true)
                {
                    try
                    {
                        LiveIP.SvWiperNtyData data = new LiveIP.SvWiperNtyData();
                        data.areaMode = (int)_G._areaMode;
                        if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                        {
                            data.selectArea = 0;
                        }
                        else
                        {
                            data.selectArea = _G._selectArea;
                        }
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }
                        this.Cursor = Cursors.Wait;
                        // wiperType is not assigned on this path, so it carries the initial value
                        // of the new data object.
                        LiveIP_Assist.WcfCtl.WiperNty(LiveIP.SvWiperNtyData.Type.WiperOFF, data.areaMode, data.selectArea, data.wiperType);
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_WIPER_OFF", true, true, false, this._G, false);
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        this.Cursor = Cursors.Arrow;
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region プリセットコマンド送付(CU950)
        /// <summary>
        /// プリセットコマンド送付(CU950)
        /// </summary>
        public void picSetPresetForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            // Preset recall is ignored while _judgeCroppingMode is anything other than -1.
            if (_owner._commonData._judgeCroppingMode != -1)
            {
                return;
            }

            try
            {
                if (e != null)
                {
                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    LiveIP.SvCamPresetReqData data = new LiveIP.SvCamPresetReqData();

                    data.areaMode = (int)_G._areaMode;
                    if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                    {
                        data.selectArea = 0;
                    }
                    else
                    {
                        data.selectArea = _G._selectArea;
                    }
                    // Outside preset-delete mode the key's number is the preset ID. In delete mode
                    // it is an index into _viPresetList and that entry's PresetID is sent; an
                    // empty or null list, or an index past the end, sends 0. For example, with
                    // three entries, 2 sends the third entry's PresetID and 3 sends 0.
                    if (_G._presetDeleteVisible == false)
                    {
                        data.presetId = e.Number;
                    }
                    else
                    {
                        //削除用プリセットの場合 VIAPIのプリセットIDに置換える
                            if (_G._viPresetList != null && _G._viPresetList.Count != 0 && e.Number < _G._viPresetList.Count)
                        {
                            ASM970.Lib.VIApi.PresetInfo presetInfo =
                                (ASM970.Lib.VIApi.PresetInfo)_G._viPresetList[e.Number];
                            data.presetId = presetInfo.PresetID;
                        }
                        else
                        {
                            data.presetId = 0;
                        }
                    }
                    // Recall goes out as a PRESET request with false, whereas night mode and
                    // registration use SET with true.
                    LiveIP_Assist.WcfCtl.CamPresetReq(LiveIP.SvCamPresetReqData.PresetType.PRESET, data.areaMode, data.selectArea, data.presetId, false, "");
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_PRESET", true, true, false, this._G, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// プリセット登録コマンド送付(CU950)
        /// </summary>
        public void picRegistrationPresetForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            if (_owner._commonData._judgeCroppingMode != -1)
            {
                return;
            }
            try
            {
                if (e != null)
                {
                    // The number is kept in _presetId for CamCtlJudgeImaegNtyEvent, which
                    // registers only when it is not 0. Only the SAVE judgement request is sent
                    // here; the preset command itself is not.
                    _presetId = e.Number;
                    _owner.cameraControl.JudgeImaegReq(ClCamCtlJudgeImaegNtyData.MethodType.SAVE, (int)_G._areaMode, _G._selectArea);

                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // This handler never sets Wait or turns JudgmentFlag off, but finally still sets
                // Arrow and turns the flag on.
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion

        #region オーグジリアリー1・2・4 ON/OFFコマンド送付

        #region オーグジリアリー1 ON/OFFコマンド送付
        /// <summary>
        /// オーグジリアリー1 ONコマンド送付
        /// </summary>
        public void picOpenAux1OnForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                // AUX commands are sent only while nothing is playing.
                if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // AUX commands carry the AUX number, 1 here, and address area 0 in single-area
                    // mode or the selected area otherwise.
                    LiveIP_Assist.WcfCtl.CamAuxNty(
                        LiveIP.SvCamAuxNtyData.AuxType.AUXON,
                        (int)_G._areaMode,
                        _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea,
                        1);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_AUX1_OPEN", true, true, false, this._G, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// オーグジリアリー1 OFFコマンド送付
        /// </summary>
        public void picCloseAux1OffForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // Same request as AUX 1 ON with AUXOFF; a separate log key records the close.
                    LiveIP_Assist.WcfCtl.CamAuxNty(
                        LiveIP.SvCamAuxNtyData.AuxType.AUXOFF,
                        (int)_G._areaMode,
                        _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea,
                        1);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_AUX1_CLOSE", true, true, false, this._G, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion

        #region オーグジリアリー2 ON/OFFコマンド送付
        /// <summary>
        /// オーグジリアリー2 ONコマンド送付
        /// </summary>
        public void picOpenAux2OnForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // AUX number 2, addressed with the same single-area rule.
                    LiveIP_Assist.WcfCtl.CamAuxNty(LiveIP.SvCamAuxNtyData.AuxType.AUXON, (int)_G._areaMode, _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea, 2);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_AUX2_OPEN", true, true, false, this._G, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// オーグジリアリー2 OFFコマンド送付
        /// </summary>
        public void picCloseAux2OffForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // AUX 2 OFF mirrors the ON handler apart from the type and the log key.
                    LiveIP_Assist.WcfCtl.CamAuxNty(LiveIP.SvCamAuxNtyData.AuxType.AUXOFF, (int)_G._areaMode, _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea, 2);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_AUX2_CLOSE", true, true, false, this._G, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion

        #region オーグジリアリー4 ON/OFFコマンド送付
        /// <summary>
        /// オーグジリアリー4 OFFコマンド送付
        /// </summary>
        public void picCloseAux4OffForController(object sender, FW.ControllerLib.Cu950.Cu950KeyEventArgs e)
        {
            try
            {
                if (_G.PlayState == ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    // AUX 4 OFF is sent only while nothing is playing and VideoTecMode is 1;
                    // picWiperOnForController also calls it in place of the wiper, passing its own
                    // sender and event.
                    if (ConstantManager.Instance.GetAsInt("VideoTecMode") == 1)
                    {
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }
                        this.Cursor = Cursors.Wait;
                        LiveIP_Assist.WcfCtl.CamAuxNty(LiveIP.SvCamAuxNtyData.AuxType.AUXOFF, (int)_G._areaMode, _G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA ? 0 : _G._selectArea, 4);
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_AUX4_CLOSE", true, true, false, this._G, false);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion

        #endregion

        #region Fast&Slowボタン押下時のイベント(CU950)
        /// <summary>
        /// Fastボタン押下時のイベント
        /// </summary>
        public void picDirectFastPlayForController(int directStep)
        {
            try
            {
                // Speed keys act only while something is playing.
                if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING)
                {
                    //オプション機能のEnhancement Controlがチェックされている場合
                    if (FW.Common.ConstantManager.OptionList.Contains
                        (FW.Common.LicenceKeyManage.OptionFunction.EnhancementControl))
                    {
                        //Enhancement Controlを有効にする
                        if (directStep == 1)
                        {
                            // With the EnhancementControl option, enhancement is enabled only at
                            // step 1 and disabled at any other step.
                            _owner.commonControl.ChangeEnhancementEnable(true, _G._areaMode, _G._selectArea);
                        }
                        else
                        {
                            _owner.commonControl.ChangeEnhancementEnable(false, _G._areaMode, _G._selectArea);
                        }
                    }

                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // Forward playback at directStep; the destination is decided by
                    // DirectFastPlaySetting.
                    DirectFastPlaySetting(true, directStep);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL",
                                                                   true,
                                                                   true,
                                                                   true,
                                                                   this._G,
                                                                   false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// Slowボタン押下時のイベント
        /// </summary>
        public void picDirectBackFastPlayForController(int directStep)
        {
            try
            {
                // As with Fast, the key acts only while something is playing.
                if (_G.PlayState != ImageAreaUC.PlayStateType.NOT_PLAYING )
                {
                    //オプション機能のEnhancement Controlがチェックされている場合
                    if (FW.Common.ConstantManager.OptionList.Contains
                        (FW.Common.LicenceKeyManage.OptionFunction.EnhancementControl))
                    {
                        //Enhancement Controlを無効にする
                        _owner.commonControl.ChangeEnhancementEnable(false, _G._areaMode, _G._selectArea);
                    } 

                    if (cu950ControllerEventManager != null)
                    {
                        cu950ControllerEventManager.JudgmentFlag = false;
                    }
                    this.Cursor = Cursors.Wait;
                    // Backward playback; for IPS equipment or during export this sends nothing,
                    // since DirectFastPlaySetting handles only forward there.
                    DirectFastPlaySetting(false, directStep);
                    CommonControlEvent.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL",
                                                                   true,
                                                                   true,
                                                                   true,
                                                                   this._G,
                                                                   false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }

        /// <summary>
        /// Fast/Slowボタン押下時共通制御
        /// </summary>
        private void DirectFastPlaySetting(bool playFlags, int directStep)
        {
            // For recorder playback (not exporting and the selected area not IPS) the PC-MOR check
            // comes first: when the check flag is set and JudgeAllLiveIPPCMORMode returns true, an
            // error is shown and nothing is sent. Otherwise the direction and step go to
            // DirectFirstPlayNty.
            if (_G.PlayState != ImageAreaUC.PlayStateType.EXPORT && _G._areaInfo[_G._selectArea].imageInfo.equipmentType != (int)ConstantManager.EquipmentTypeId.IPS) //EdgeかSDか
            {
                if (_G._pcMorCheckFlag && _owner.hddControl.JudgeAllLiveIPPCMORMode())
                {
                    _owner.hddControl.PCMORErrorMassageDisplay();
                    return;
                }
                LiveIP_Assist.WcfCtl.DirectFirstPlayNty(playFlags, directStep);
            }
            else
            {
                //カメラSD再生は順方向の場合のみ再生制御を行う。
                if (playFlags)
                {
                    // For IPS equipment, or while exporting, only forward speed is sent, with the
                    // step capped at 5, so step 8 becomes 5; backward presses do nothing.
                    if (directStep > 5)
                    {
                        directStep = 5;
                    }
                    // The SD play control message is built for the selected area as normal play at
                    // the capped step.
                    LiveIP_Assist.WcfCtl.EdgeRecordingCtlNty(
                                EdgeCommonManager.Instance.GetCameraSDPlayControlMessage2(
                                     _G._selectArea,
                                     EdgeCommonManager.CameraSDPalyModeType.NORMAL_PLAY,
                                     directStep, -1, null));
                }
            }
        }
        #endregion

        #region プリセット登録判定通知(CU950)
        /// <summary>
        /// カメラ制御カメラパネルでプリセットを選択後、プリセット登録ボタンが押され
        /// 「カメラの映像を止める」と返信された場合のイベント
        /// </summary>
        public void CamCtlJudgeImaegNtyEvent(
            ClCamCtlJudgeImaegNtyData.MethodType type, ClCamCtlJudgeImaegNtyData judgeImaegData)
        {
            try
            {
                // A null notification changes nothing; otherwise its judgeImage is stored in _G
                // whatever its value.
                if (judgeImaegData != null)
                {
                    _G._JudgeImage = judgeImaegData.judgeImage;

                    // The dialog appears only when the judgement is true, preset-delete mode is
                    // off and a registration key has stored a nonzero _presetId.
                    if (_G._JudgeImage == true && _G._presetDeleteVisible == false
                        && _presetId != 0)
                    {
                        if (cu950ControllerEventManager != null)
                        {
                            cu950ControllerEventManager.JudgmentFlag = false;
                        }

                        //描画のタイミング取得強制
                        LiveIP_Assist.WcfCtl.AreaRefleshNty(true);
                        //「プリセットを登録しますか？」ダイアログ
                        if (MessageBox.Show(Properties.MainAPResource.MF_MSG_PRESET_REGISTRATION,
                                Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            // The modal dialog blocks until it is answered, and JudgmentFlag stays
                            // off meanwhile. OK, which is also the default button, sends a SET
                            // request with the stored preset number.
                            this.Cursor = Cursors.Wait;
                            LiveIP.SvCamPresetReqData data = new LiveIP.SvCamPresetReqData();

                            data.areaMode = (int)_G._areaMode;
                            if (_G._areaMode == ImageAreaUC.AreaModeType.SINGLE_AREA)
                            {
                                data.selectArea = 0;
                            }
                            else
                            {
                                data.selectArea = _G._selectArea;
                            }
                            data.presetId = _presetId;
                            // The area follows the single-area rule, and the preset number is the
                            // one the registration key stored.
                            LiveIP_Assist.WcfCtl.CamPresetReq(LiveIP.SvCamPresetReqData.PresetType.SET, data.areaMode, data.selectArea, data.presetId, true, "");
                            CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_CLICK_PRESET_RESIST", true, true, false, this._G, false);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The cursor and JudgmentFlag are restored whether the dialog was answered OK or
                // Cancel, or not shown at all.
                this.Cursor = Cursors.Arrow;
                if (cu950ControllerEventManager != null)
                {
                    cu950ControllerEventManager.JudgmentFlag = true;
                }
            }
        }
        #endregion
    }
    #endregion

}
