/*
 * Places live camera video into the image-area slots of the main display and keeps the LiveIP
 * server in step with them. StartLiveForEquipmentAndPosition fills areas from a drop position with
 * an equipment's or folder's cameras, and StartLiveForSwap exchanges the cameras of two areas.
 * Both rewrite the shared `_areaInfo` table and send a fixed sequence of WcfCtl notifications.
 * They pause Cu950 DB watching at the start and resume it at the end, restart timeline data
 * fetching and write operation-log entries. tvwEquipmentsTree_MouseMove builds the EquipmentModel
 * that a drag carries, stores it in DragDropMemoryMap and starts the WPF drag whose drop leads
 * into these methods.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.CameraIFControl;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.LogicMain.LiveMonitorIP.FromMain.CameraIFControl;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using ToolTip = System.Windows.Controls.ToolTip;

using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.FW.Account;

using System.Windows.Input;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using System.Windows.Forms;
using INT = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using static Lorvolin.Bus.Asx.FW.Common.ConstantManager;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// DisplayControl
    /// </summary>
    public partial class DisplayControl : WcfCall
    {
        /// <summary>
        /// ライブ開始
        /// </summary>
        public void StartLiveForEquipmentAndPosition(EquipmentModel eq, int position, CallControls callControl, bool exflg = false)
        {
            // Puts the non-audio cameras of eq into free areas, starting at position, and tells
            // the LiveIP server. One camera, or camera-select display, uses a single area; several
            // cameras fill successive areas. exflg only changes which operation-log key is written
            // at the end, and callControl is only passed on to imageArea_AreaModeChange.
            APLog.Print("MainForm", APLog.LogLevel.Information, "StartLiveForEquipmentAndPosition() position = " + position);
            
            // カメラ台数が0の場合
            if (eq.EquipmentType != 1 && eq.CameraList.Count == 0)
            {
                // Equipment of type 1 passes this check even with an empty camera list. The return
                // comes before DisposeDataMode is set, so there is nothing to restore on this
                // path.
                APLog.Print("MainForm", APLog.LogLevel.Information, "StartLiveForEquipmentAndPosition() No Camera.");
                return;
            }

            // Cu950のDB監視を停止
            if (_owner.cu950Control.cu950ControllerEventManager != null)
            {
                // Paired with the reset to false as the method's last step, so DB watching stays
                // paused while the area table is rewritten.
                _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = true;
            }
            // Timer-driven control work is stopped before any area is changed.
            StopControlTimer();

            // ライブの前にVW変更通知を停止する
            StopImageAreaReportEntry();

            // LiveIPサーバヘ通知
            // 音声ミュート状態にする
            LiveIP_Assist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.LiveAudio, "0");
            // PTZメニューが開いていればクローズさせる
            LiveIP_Assist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.None, "0");
            // バーキャンセル
            _owner._commonData._lastGroupID = 0;

            // Only the Normal and MicLeft control-panel pages have the mic settings open; the
            // click handler is called directly with null sender and args.
            if (_owner._commonData.cameraControlPanelPage == (int)CameraControlPanelState.Normal || _owner._commonData.cameraControlPanelPage == (int)CameraControlPanelState.MicLeft)
            {
                // マイク設定画面を閉じる
                _owner.commonControl.picMicReturn_MouseClick(null, null);
            }
            if (_owner._commonData.PlayState != PlayStateType.Stop)
            {
                if (RegistryAssistant.Instance.PlayContiniue)
                {
                    // 再生が継続されるので再生指令を出さない
                }
            }

            // Captured at entry, so the LiveStartNty below reports the area mode that was active
            // before any later switch to single-area mode.
            int showMode = (int)_owner._commonData._areaMode;
            // Defaults to eq's own id; for a folder it is replaced below. It is only read later by
            // PlayContinue.
            int equipmentId = eq.EquipmentId;
            int equipmentType = eq.EquipmentType;
            // Maps equipment id to the camera ids handled in the placement loop; used only for the
            // operation log at the end.
            Dictionary<int, List<int>> logCameraIdDic = new Dictionary<int, List<int>>();
            // フォルダ指定の場合、カメラの設備に切り替えとく
            if (eq.EquipmentType == -1)
            {
                // For a folder (type -1) the loop stops at the first camera whose equipment has
                // type 0. If no camera matches, the last camera's equipment is kept. Example:
                // cameras whose equipment types are 2, 0, 2 stop at the second camera.
                foreach (KeyValuePair<int, CameraModel> pair in eq.CameraList)
                {
                    equipmentId = pair.Value.EquipmentId;
                    equipmentType = this.getEquipmentModelInfo(pair.Value.EquipmentId).EquipmentType;
                    if (this.getEquipmentModelInfo(pair.Value.EquipmentId).EquipmentType == 0)
                    {
                        break;
                    }
                }
            }

            // Target area indices. The placement loop removes one index for each camera placed.
            List<int> drag_areaNoList = new List<int>();
            // With a single camera or camera-select display, only one target is used: the selected
            // area in single-area mode, otherwise the drop position.
            if (eq.CameraList.Count == 1 || this.GetCameraSelectDisplay())
            {
                // カメラが1台、またはカメラ選択表示の場合
                if (_owner._commonData._areaMode == AreaModeType.AreaMode_1)
                {
                    // 1画面の場合は選択中のエリアに表示
                    drag_areaNoList.Add(_owner._commonData._selectArea);
                }
                else
                {
                    // ドロップ位置のエリアに表示する
                    drag_areaNoList.Add(position);
                }
            }
            else
            {
                // ドロップ位置以降のエリアに表示する
                drag_areaNoList = this.GetLiveIPAreas(_owner._commonData._areaMode);
                // Areas before the drop position are dropped so that cameras fill from the drop
                // point onward. Example: areas [0,1,2,3] and position 2 leave [2,3]. Removal goes
                // through a second list because changing a List<T> while a foreach enumerates it
                // throws InvalidOperationException.
                List<int> removeindex = new List<int>();
                foreach (int index in drag_areaNoList)
                {
                    if (index < position)
                    {
                        removeindex.Add(index);
                    }
                }
                foreach (int rindex in removeindex)
                {
                    drag_areaNoList.Remove(rindex);
                }
            }

            // カメラリストの生成
            List<int> dragArea = new List<int>();
            // Each non-audio camera takes the lowest-numbered target area still free. The loop
            // ends early once no target areas remain.
            foreach (KeyValuePair<int, CameraModel> pair in eq.CameraList)
            {
                // Audio-only entries get no area and are not added to the operation log.
                if (pair.Value.CompressType == (int)AsmCompressType._ISASMEX_COMPRESS_TYPE_AUDIO)
                {
                    continue;
                }
                int equipment_id = pair.Value.EquipmentId;
                int camera_id = pair.Value.CameraId;
                int camera_ch = pair.Value.ChannelId;
                string camera_name = pair.Value.CameraName;

                // ドラッグだったらカメラ情報クリア処理
                for (int i = 0; i < AsmConstants._AREA_INFOMATION_LENGTH_64; i++)
                {
                    // Scans all 64 areas and clears every one already showing this camera, so the
                    // camera ends up in only its new area. The server is told first, then each
                    // field is reset to its empty default.
                    if (_owner._commonData._areaInfo[i].imageInfo.cameraID == camera_id)
                    {
                        LiveIP_Assist.WcfCtl.AreaClearSearchNty((int)_owner._commonData._areaMode, i);
                        _owner._commonData._areaInfo[i].imageInfo.equipmentID = 0;
                        _owner._commonData._areaInfo[i].imageInfo.equipmentName = "";
                        _owner._commonData._areaInfo[i].imageInfo.equipmentType = 0;
                        _owner._commonData._areaInfo[i].imageInfo.cameraID = 0;
                        _owner._commonData._areaInfo[i].imageInfo.cameraCH = 0;
                        _owner._commonData._areaInfo[i].imageInfo.cameraName = "";
                        _owner._commonData._areaInfo[i].imageInfo.type = "NW";
                        _owner._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                        _owner._commonData._areaInfo[i].imageInfo.iconType = "";
                        // 顔検出ではない
                        _owner._commonData._areaInfo[i].imageInfo.getTarget = 0;
                    }
                }

                // 空きエリアを調べる
                for (int i = 0; i < AsmConstants._AREA_INFOMATION_LENGTH_64; i++)
                {
                    // Because i rises from 0 and membership is tested, the smallest remaining
                    // index wins whatever the list order. Example: a list of [3,2] gives area 2 to
                    // the first camera.
                    if (drag_areaNoList.Contains(i) == true)
                    {
                        // Filled by reference by GetCameraInfo below and read only when that call
                        // returns 0.
                        CameraModel cameraModel = null;

                        // Overwrites the area's identity in full, so nothing from a previous
                        // camera survives. Name and type are looked up again from the equipment
                        // id.
                        _owner._commonData._areaInfo[i].imageInfo.equipmentID = equipment_id;
                        _owner._commonData._areaInfo[i].imageInfo.equipmentName = GetEquipmentName(equipment_id);
                        _owner._commonData._areaInfo[i].imageInfo.equipmentType = GetEquipmentType(equipment_id);
                        _owner._commonData._areaInfo[i].imageInfo.cameraID = camera_id;
                        _owner._commonData._areaInfo[i].imageInfo.cameraCH = camera_ch;
                        _owner._commonData._areaInfo[i].imageInfo.cameraName = camera_name;
                        _owner._commonData._areaInfo[i].imageInfo.type = "NW";
                        _owner._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                        // 顔検出ではない
                        _owner._commonData._areaInfo[i].imageInfo.getTarget = 0;
                        // カメラIDを変えてから取得する
                        if (this.GetEquipmentID(camera_id) == 0)
                        {
                            // When GetEquipmentID finds no equipment for the camera (returns 0),
                            // the icon stays blank and getTarget keeps the 0 set above.
                            _owner._commonData._areaInfo[i].imageInfo.iconType = "";
                        }
                        else
                        {
                            _owner._commonData._areaInfo[i].imageInfo.iconType = EquipmentManager.Instance.GetInfo(equipment_id, "IconType");

                            // A return of 0 is treated as success. Only then is the face-detection
                            // flag copied from the camera; otherwise getTarget stays 0.
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_owner._commonData._areaInfo[i].imageInfo.cameraID, ref cameraModel) == 0)
                            {
                                // 顔認証が有効かどうかの判定
                                _owner._commonData._areaInfo[i].imageInfo.getTarget = cameraModel.GetTarget;
                            }
                        }

                        // Removing the used index and breaking out means each camera fills exactly
                        // one area and the next camera moves to the following free index.
                        drag_areaNoList.Remove(i);

                        dragArea.Add(i);

                        break;
                    }
                }
                // The camera is logged after the search, whether or not a matching area was found
                // for it.
                if (logCameraIdDic.ContainsKey(equipment_id) == false)
                {
                    logCameraIdDic.Add(equipment_id, new List<int>());
                }
                logCameraIdDic[equipment_id].Add(camera_id);

                // Cameras beyond the number of target areas are not shown. Example: 3 target areas
                // and 5 cameras place 3 cameras, then the loop exits.
                if (drag_areaNoList.Count == 0)
                {
                    // 空きエリアがなければ脱出
                    break;
                }
            }

            // ライブIPサーバへ通知
            if (eq.CameraList.Count == 1)
            {
                // 設備にカメラが1台のみの場合
                foreach (KeyValuePair<int, CameraModel> pair in eq.CameraList)
                {
                    // Single-camera path: the drop position is cleared on the server, live is
                    // started there with the mode captured at entry, and the selection moves to
                    // this camera.
                    LiveIP_Assist.WcfCtl.AreaClearSearchNty((int)_owner._commonData._areaMode,
                                position);
                    LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.LiveCamera,
                                            showMode,
                                            position,
                                            pair.Value.EquipmentId,
                                            pair.Value.CameraId,"");
                    LiveIP_Assist.WcfCtl.ChangeSelectAreaNty(
                                            pair.Value.CameraId);
                }
            }
            else
            {
                // 設備にカメラが複数の場合
                List<ImageAreaInfoData> areaList = new List<ImageAreaInfoData>();

                //LiveIPサーバへ送信するパラメータの作成
                if (_owner._commonData._areaMode == AreaModeType.AreaMode_1)
                {
                    // 1画面の場合はエリア1にしか表示しないため、そこ以外はクリアする
                    for (int i = 0; i < AsmConstants._AREA_INFOMATION_LENGTH_64; i++)
                    {
                        // In single-area mode the server gets all 64 entries. Entry 0 has area 0's
                        // geometry and the selected area's camera, and every other entry is zeroed
                        // so that nothing else is shown.
                        ImageAreaInfoData areaData = new ImageAreaInfoData();
                        if (i == 0)
                        {
                            areaData.width = _owner._commonData._areaInfo[0].width;
                            areaData.height = _owner._commonData._areaInfo[0].height;
                            areaData.locationX = _owner._commonData._areaInfo[0].locationX;
                            areaData.locationY = _owner._commonData._areaInfo[0].locationY;
                            // Reads _selectArea before it is reset to 0 after this loop. The
                            // camera written to the selected area above is thus what appears in
                            // area 0.
                            areaData.equipmentID = _owner._commonData._areaInfo[_owner._commonData._selectArea].imageInfo.equipmentID;
                            areaData.cameraID = _owner._commonData._areaInfo[_owner._commonData._selectArea].imageInfo.cameraID;
                            areaData.getTarget = _owner._commonData._areaInfo[_owner._commonData._selectArea].imageInfo.getTarget;
                            areaData.type = _owner._commonData._areaInfo[_owner._commonData._selectArea].imageInfo.type;
                            areaData.alarmMessage = _owner._commonData._areaInfo[_owner._commonData._selectArea].imageInfo.additionImageInfo.alarmMessage;
                            areaList.Add(areaData);
                        }
                        else
                        {
                            // Zero size and ids with empty strings mark the area as empty for the
                            // server.
                            areaData.width = 0;
                            areaData.height = 0;
                            areaData.locationX = 0;
                            areaData.locationY = 0;
                            areaData.equipmentID = 0;
                            areaData.cameraID = 0;
                            areaData.getTarget = 0;
                            areaData.type = string.Empty;
                            areaData.alarmMessage = string.Empty;
                            areaList.Add(areaData);
                        }
                    }

                    // 表示エリア番号を1に設定する
                    _owner._commonData._selectArea = 0;
                }
                else
                {
                    // 指定エリアにカメラを表示する
                    for (int i = 0; i < AsmConstants._AREA_INFOMATION_LENGTH_64; i++)
                    {
                        // エリアモードが1画面以外
                        ImageAreaInfoData areaData = new ImageAreaInfoData();
                        // In the other modes every area is copied as it is, including the areas
                        // cleared earlier and the ones just filled, together with their geometry.
                        areaData.width = _owner._commonData._areaInfo[i].width;
                        areaData.height = _owner._commonData._areaInfo[i].height;
                        areaData.locationX = _owner._commonData._areaInfo[i].locationX;
                        areaData.locationY = _owner._commonData._areaInfo[i].locationY;
                        areaData.equipmentID = _owner._commonData._areaInfo[i].imageInfo.equipmentID;
                        areaData.cameraID = _owner._commonData._areaInfo[i].imageInfo.cameraID;
                        areaData.getTarget = _owner._commonData._areaInfo[i].imageInfo.getTarget;
                        areaData.type = _owner._commonData._areaInfo[i].imageInfo.type;
                        areaData.alarmMessage = _owner._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage;
                        areaList.Add(areaData);
                    }

                    // The drop position becomes the selected area, matching the selectArea sent
                    // below.
                    _owner._commonData._selectArea = position;
                }

                // Layout is recalculated before the area list is sent.
                this.liveMainFormIP_resize();

                // 画像情報通知のMutex排他制御
                AsmMutex.WaitMutex(AsmMutex.MutexMessage);
                // The MutexMessage mutex is held while the image-info notifications are sent, and
                // the finally block releases it even if one of the calls throws.
                try
                {
                    // AreaImageNty(false) and AreaImageNty(true) bracket the stop-all and
                    // image-info notifications, in that order.
                    LiveIP_Assist.WcfCtl.AreaImageNty(false);

                    // LiveIPサーバへ送信するパラメータの作成
                    SvImageInfoNtyData wcfNty = new SvImageInfoNtyData();
                    // The payload carries the current mode, the selected area as set above, and
                    // the 64-entry list.
                    wcfNty.areaMode = (int)_owner._commonData._areaMode;
                    wcfNty.selectArea = _owner._commonData._selectArea;
                    wcfNty.area = areaList;

                    // All areas are stopped before the new image info is sent.
                    LiveIP_Assist.WcfCtl.StopAllAreaNty(0);

                    // 画像情報通知
                    LiveIP_Assist.WcfCtl.ImageInfoNty(wcfNty);

                    LiveIP_Assist.WcfCtl.AreaImageNty(true);
                }
                finally
                {
                    // 画像情報通知のMutex排他制御
                    AsmMutex.ReleaseMutex(AsmMutex.MutexMessage);
                }

                // 強制なので、送り直ししておく
                LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                // Raises the area-click handling for the newly selected area after the server has
                // the new layout.
                imageArea_AreaClick();
            }

            // Outside single-area mode the selected area is always the drop position. In
            // single-area mode it keeps whatever value the paths above left.
            if (_owner._commonData._areaMode != AreaModeType.AreaMode_1)
            {
                _owner._commonData._selectArea = position;
            }

            // ドラッグ
            if (GetCameraSelectDisplay() == true ||
                _G._areaMode == AreaModeType.AreaMode_GridView)
            {
                // From grid view, PrevAreaMode is set to single-area so that leaving the Priority
                // screen returns to the single view rather than the grid.
                if (_G._areaMode == AreaModeType.AreaMode_GridView)
                {
                    //Priority画面から戻ってくれるように保存
                    PrevAreaMode = AreaModeType.AreaMode_1;
                }

                // Switches the display to single-area mode using the CallMLive caller.
                mnuStrokesSwitch(AreaModeType.AreaMode_1,
                                  CallControls.CallMLive,
                                  true,
                                  false);
            }
            // Once in single-area mode, a stored grid-view previous mode is replaced so that
            // returning does not go back to the grid.
            if (_G._areaMode == AreaModeType.AreaMode_1 && PrevAreaMode == AreaModeType.AreaMode_GridView)
            {
                PrevAreaMode = AreaModeType.AreaMode_1;
            }

            // 再生状態かどうかチェック
            if (_owner._commonData.PlayState != PlayStateType.Stop && RegistryAssistant.Instance.PlayContiniue)
            {
                // Playback continues only when it was running and the registry setting allows it,
                // using the equipment resolved above (the folder's chosen camera equipment for
                // folders). Otherwise the state is forced to Stop.
                PlayContinue(equipmentId);
            }
            else
            {
                _owner._commonData.PlayState = PlayStateType.Stop;
            }

            // 強制なので、送り直ししておく
            LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

            // TimeLine情報を取得する
            DateTime displayDate = _owner.TimeLine.DisplayDate.AddDays(-1);
            // Requests a three-day window. With DisplayDate at midnight of day D, it runs from D−1
            // 00:00:00 to D+1 23:59:59. The mode-change notification follows.
            DateTime startDate = displayDate;
            DateTime endDate = _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1);
            this.StartTimeLineDataGetThread(startDate, endDate);

            // 画面切り替えを通知する
            imageArea_AreaModeChange(_owner._commonData._areaMode, callControl);

            // 操作ログ登録
            foreach (KeyValuePair<int, List<int>> equipmentCameraPair in logCameraIdDic)
            {
                // One log entry per camera recorded during placement, grouped by equipment id.
                foreach (int cameraId in equipmentCameraPair.Value)
                {
                    if (exflg)
                    {
                        // exflg selects the external-command key instead of the camera-icon-click
                        // key; the three flags are always false here.
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_EXTERNAL_COMMAND_POS", equipmentCameraPair.Key, cameraId,false,false,false);
                    }
                    else
                    {
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_EQUIP_CLICK_CAMERA_ICON", equipmentCameraPair.Key, cameraId, false, false,false);
                    }
                }
            }

            // Cu950のDB監視を開始
            if (_owner.cu950Control.cu950ControllerEventManager != null)
            {
                // Resumes the DB watching paused at the start.
                _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = false;
            }
        }

        /// <summary>
        /// ライブ開始
        /// </summary>
        public void StartLiveForSwap(EquipmentModel eq, int position, CallControls callControl)
        {
            // Swaps the camera in the area that currently shows one of eq's cameras with whatever
            // is at position, on the server and in `_G._areaInfo`. It does nothing but log when no
            // source area is found or the source equals position.
            APLog.Print("MainForm", APLog.LogLevel.Information, "StartLiveForEquipmentAndPosition() position = " + position);

            // -1 means no area shows any of eq's non-audio cameras.
            int SetFromArea = -1;

            // 移動元エリアを調べる
            foreach (KeyValuePair<int, CameraModel> pair in eq.CameraList)
            {
                if (pair.Value.CompressType == (int)AsmCompressType._ISASMEX_COMPRESS_TYPE_AUDIO)
                {
                    continue;
                }

                // Takes the first area showing each camera. A later camera in the list overwrites
                // the result, so with several matches the area of the last matched camera is used.
                for (int i = 0; i < AsmConstants._AREA_INFOMATION_LENGTH_64; i++)
                {
                    if (this._G._areaInfo[i].imageInfo.cameraID == pair.Value.CameraId)
                    {
                        SetFromArea = i;
                        break;
                    }
                }
            }

            // たまに誤反応するので
            if (SetFromArea != -1 && SetFromArea != position) {

                // Cu950のDB監視を停止
                if (_owner.cu950Control.cu950ControllerEventManager != null)
                {
                    // Everything from here runs only when a source area was found and differs from
                    // the drop position. DB watching is paused and resumed in the same way as in
                    // the method above.
                    _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = true;
                }
                StopControlTimer();

                // ライブの前にVW変更通知を停止する
                StopImageAreaReportEntry();

                // LiveIPサーバヘ通知
                // 音声ミュート状態にする
                LiveIP_Assist.WcfCtl.ExtractionAudioNty((SvExtractionAudioNtyData.AudioType)STROKES_SWITCH_64_TAGNO, "0");
                // PTZメニューが開いていればクローズさせる
                LiveIP_Assist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.None, "0");
                // バーキャンセル
                this._G._lastGroupID = 0;

                // Closes the mic setup panel whatever page is shown, unlike the page check in the
                // method above.
                _owner.MicSetupPanelClose(null, null);

                // 再生状態かどうかチェック
                if (_G.PlayState != PlayStateType.Stop)
                {
                    if (RegistryAssistant.Instance.PlayContiniue)
                    {
                        // 再生が継続されるので再生指令を出さない
                    }
                }

                // The mode is captured before the optional switch to single-area mode below.
                int showMode = (int)_G._areaMode;
                Dictionary<int, List<int>> logCameraIdDic = new Dictionary<int, List<int>>();

                int from = SetFromArea;
                int to = position;

                // Both areas' ids are read before the imageInfo exchange below, because after the
                // swap the entries would return each other's values.
                int from_equipment_id = _G._areaInfo[from].imageInfo.equipmentID;
                int to_equipment_id = _G._areaInfo[to].imageInfo.equipmentID;
                int from_camera_id = _G._areaInfo[from].imageInfo.cameraID;
                int to_camera_id = _G._areaInfo[to].imageInfo.cameraID;
                int from_camera_ch = _G._areaInfo[from].imageInfo.cameraCH;
                int to_camera_ch = _G._areaInfo[to].imageInfo.cameraCH;
                // ドラッグだったらカメラ情報クリア処理
                LiveIP_Assist.WcfCtl.AreaClearSearchNty((int)_G._areaMode, to);
                // Both areas are cleared on the server before the crossed starts. Example: area 1
                // with camera A and area 4 with camera B, dropped at 4, gives A in 4 and B in 1.
                LiveIP_Assist.WcfCtl.AreaClearSearchNty((int)_G._areaMode, from);

                // ライブIPサーバへ通知
                LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.LiveCamera,
                                            showMode,
                                            to,
                                            from_equipment_id,
                                            from_camera_id, "");

                // If the target area was empty, this notification carries equipment and camera id
                // 0 for the source area.
                LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.LiveCamera,
                                            showMode,
                                            from,
                                            to_equipment_id,
                                            to_camera_id, "");
                // Selection follows the camera that was moved to the drop position.
                LiveIP_Assist.WcfCtl.ChangeSelectAreaNty(
                                        from_camera_id);

                //左エリアの入れ替え前のエリア情報の退避
                ImageInfo imageInfoTemp = _G._areaInfo[from].imageInfo;
                //左エリアの情報を右エリアに置き換え
                _G._areaInfo[from].imageInfo = _G._areaInfo[to].imageInfo;
                //右エリアの情報を左エリアに設定
                _G._areaInfo[to].imageInfo = imageInfoTemp;
                // The local table is now swapped, and the target becomes the selected area.
                _G._selectArea = to;

                // Area-click handling runs here for the new selection and again after the timeline
                // request.
                imageArea_AreaClick();

                // In camera-select display the view goes to single-area mode on the drop position,
                // which equals `to`.
                if (GetCameraSelectDisplay() == true) {
                    _G._selectArea = position;

                    mnuStrokesSwitch(AreaModeType.AreaMode_1,
                                  CallControls.CallMLive,
                                  true,
                                  false);
                }

                // 再生状態かどうかチェック
                if (_G.PlayState != PlayStateType.Stop && RegistryAssistant.Instance.PlayContiniue)
                {
                    // 再生継続
                    PlayContinue(from_equipment_id);
                }
                else
                {
                    // Without continued playback the state is forced to Stop.
                    _G.PlayState = PlayStateType.Stop;
                }

                // TimeLine情報を取得する
                DateTime displayDate = _owner.TimeLine.DisplayDate.AddDays(-1);
                // Same three-day window as above, from the day before DisplayDate through its last
                // second on the following day.
                DateTime startDate = displayDate;
                DateTime endDate = _owner.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1);
                this.StartTimeLineDataGetThread(startDate, endDate);

                imageArea_AreaClick();
                // 画面切り替えを通知する
                imageArea_AreaModeChange(_G._areaMode, callControl);

                // 操作ログ登録
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_EQUIP_CLICK_CAMERA_ICON", from_equipment_id, from_camera_id, 
                    _G._flgFullScreenForm, false, false);
                // Both cameras are logged as icon clicks. When the target area was empty, this
                // second entry carries ids of 0.
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_EQUIP_CLICK_CAMERA_ICON", to_equipment_id, to_camera_id,
                    _G._flgFullScreenForm, false, false);

                // Cu950のDB監視を開始
                if (_owner.cu950Control.cu950ControllerEventManager != null)
                {
                    // Resumes the DB watching paused above.
                    _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = false;
                }
            }
        }

        /// <summary>
        /// Stops the image areas of the report-entry form, reporting window and position control.
        /// The work is queued through Dispatcher.BeginInvoke and the caller does not wait, so the
        /// stops can run after the live notifications that follow the call.
        /// </summary>
        public void StopImageAreaReportEntry()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Information, "Start");
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Each window is checked for null because any of them may not exist. The position
                // control is stopped only while it is visible.
                if (_owner.ReportEntryForm != null)
                    _owner.ReportEntryForm.StopImageArea();
                if (_owner.ReportingWindow != null)
                {
                    _owner.ReportingWindow.StopImageArea();
                }
                if (_owner.PosControl != null)
                {
                    if (_owner.PosControl.IsVisible == true)
                    _owner.PosControl.StopImageArea();
                }
                
            }));
        }

        /// <summary>
        /// ツリー/コンボの共通イベント
        /// </summary>
        /// <param name="tvwCommon"></param>
        /// <param name="e"></param>
        public void tvwEquipmentsTree_MouseMove(AsmTreeViewModel tvwCommon, System.Windows.Input.MouseEventArgs e)
        {
            // Turns a tree or combo node into an EquipmentModel holding the cameras a drop should
            // show, writes it to DragDropMemoryMap, and starts a WPF drag. The map is cleared when
            // the drop is rejected or the drag started outside the image area.
            APLog.Print("MainForm", APLog.LogLevel.Information, "tvwEquipmentsTree_MouseMove()");

            // ドラッグ開始処理
            if (tvwCommon != null)
            {
                int cameraID = tvwCommon.CameraID;
                int eqID = tvwCommon.EquipmentID;

                int tid = 0;
                int cid = 0;

                // mode encodes which ids are non-zero: 0 neither, 1 camera only, 2 equipment only,
                // 3 both.
                int mode = -1;
                if (cameraID == 0 && eqID == 0)
                {
                    mode = 0;
                }
                if (cameraID != 0 && eqID == 0)
                {
                    mode = 1;
                }
                if (cameraID == 0 && eqID != 0)
                {
                    mode = 2;
                }
                if (cameraID != 0 && eqID != 0)
                {
                    mode = 3;
                }

                // In every case tid and cid end up equal to eqID and cameraID, because mode 0
                // means both are already 0.
                switch (mode)
                {
                    case 1:
                    case 2:
                    case 3:
                        tid = eqID; //設備ID
                        cid = cameraID; // カメラID
                        break;
                    default:
                        break;
                }

                EquipmentModel dropEqModel;
                // A camera node yields its equipment model with that one camera added under its
                // channel id; tid may be 0 when the node has no equipment id.
                if (cid != 0)
                {
                    // 1カメラのみ
                    EquipmentModel model = this.getEquipmentModelInfo(tid);
                    CameraModel camera = this.GetCameraInfo(cid);
                    model.CameraList.Add(camera.ChannelId, camera);

                    dropEqModel = model;
                }
                else
                {
                    // ドラッグ表示可能最大台数の確認
                    int drawableCol = this.GetLiveIPAreas(_G._areaMode).Count;

                    // drawableCol is the number of live areas in the current mode and caps how
                    // many cameras the payload may carry.
                    if (tid != 0)
                    {
                        // 設備番号かチェック
                        dropEqModel = this.getEquipmentModelInfo(tid);

                        // モード取得後にCore処理を行う
                        CommandInfo cInfo;
                        // The camera list is loaded only when the permission query succeeds.
                        // Otherwise dropEqModel keeps the camera list it was returned with.
                        PermissionController.Instance.QueryCommand(COMMAND_TYPE_CAMERAINFO, null, out cInfo);
                        if (cInfo != null && cInfo.CommandStatus == CommandStatus.Successful)
                        {
                            Collection<CameraModel> localCameraModelList = new Collection<CameraModel>();

                            // GetCameraList returning 0 is treated as success.
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(tid, ref localCameraModelList) == 0)
                            {
                                foreach (CameraModel localCameraModel in localCameraModelList)
                                {
                                    // A camera is added only if the user's partition allows both
                                    // its equipment (wide scope) and the camera itself (narrow
                                    // scope).
                                    if (PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(EnumCameraPartitionType.EquipmentOfEquipmentWideScope, localCameraModel.EquipmentId)
                                        && PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(EnumCameraPartitionType.InEquipmentCameraOfEquipmentNarrowScope, localCameraModel.CameraId))
                                    {
                                        dropEqModel.CameraList.Add(
                                            localCameraModel.ChannelId,
                                            localCameraModel);

                                        // The count includes any cameras already in the list.
                                        // Example: 4 areas and 6 permitted cameras add 4, then
                                        // stop.
                                        if (dropEqModel.CameraList.Count >= drawableCol)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // 個別フォルダ指定
                        dropEqModel = new EquipmentModel();
                        // Type -1 marks a folder selection, which StartLiveForEquipmentAndPosition
                        // handles by taking the equipment from the cameras.
                        dropEqModel.EquipmentType = -1;

                        // ドラッグ可能なカメラを洗い出す
                        Dictionary<int, INT.CameraModel> cameraModelsForDrag = new Dictionary<int, CameraModel>();

                        // Child nodes with camera id 0 are skipped, cameras are de-duplicated by
                        // id, and collection stops once drawableCol cameras are found.
                        foreach (AsmTreeViewModel eqtreeItem in tvwCommon.Items)
                        {
                            // 無効なデータの場合のため
                            if (eqtreeItem.CameraID == 0)
                                continue;

                            CameraModel camera = this.GetCameraInfo(eqtreeItem.CameraID);
                            if (camera != null)
                            {
                                if (!cameraModelsForDrag.ContainsKey(camera.CameraId))
                                {
                                    cameraModelsForDrag.Add(camera.CameraId, camera);

                                    // ドラッグ可能台数と合致したら設定を終了
                                    if (cameraModelsForDrag.Count >= drawableCol)
                                        break;
                                }
                            }
                        }

                        // Keys become sequential indices rather than channel ids, so cameras from
                        // different equipment that share a channel number do not collide.
                        int index = 0;
                        foreach (KeyValuePair<int, INT.CameraModel> camera in cameraModelsForDrag)
                        {
                            dropEqModel.CameraList.Add(index, camera.Value);
                            index++;
                        }
                    }
                }

                APLog.Print("MainForm", APLog.LogLevel.Information, "tvwEquipmentsTree_MouseMove() Drop Start.");

                // ドラッグ&ドロップ開始
                Point mousePointForScreen = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                // The WinForms cursor position is in screen pixels; PointFromScreen turns it into
                // coordinates relative to _owner.
                Point mousePointForScreenWPF = _owner.PointFromScreen(mousePointForScreen);

                int pX, pY;
                // The image area's origin comes from GetProcessDisplayArea.
                LiveIpProcessAssistant.GetProcessDisplayArea(Window.GetWindow(_owner), _owner.ImageAreaGrid, out pX, out pY);

                // ActualWidth and ActualHeight are scaled by the window view model below. Example:
                // width 800 with ScaleX 1.25 gives 1000.
                int width = (int)(_owner.ImageAreaGrid.ActualWidth);
                int height = (int)(_owner.ImageAreaGrid.ActualHeight);

                Window mw = Window.GetWindow(_owner);
                double scaleX = 1.0;
                double scaleY = 1.0;
                // The scale stays 1.0 unless the window's DataContext is exactly
                // AsmWindowViewModel.
                if ((mw != null) && (mw.DataContext != null) && (mw.DataContext.GetType() == typeof(AsmWindowViewModel)))
                {
                    AsmWindowViewModel awvm = mw.DataContext as AsmWindowViewModel;
                    scaleX = awvm.ScaleX;
                    scaleY = awvm.ScaleY;
                }

                System.Drawing.Rectangle areaRect = new System.Drawing.Rectangle(pX, pY, (int)(width * scaleX), (int)(height * scaleY));

                // Computed once, from where the pointer is as the drag begins, not where it is
                // dropped.
                bool isPosInArea = areaRect.Contains((int)mousePointForScreenWPF.X, (int)mousePointForScreenWPF.Y);

                // Mappingにカメラ情報を書き込み（ドロップイベントで取得する）
                DragDropMemoryMap.WriteMemoryMap(dropEqModel, System.Windows.Forms.DragDropEffects.Copy);

                // The payload is already in the memory map for the drop side to read. The drag is
                // queued on the dispatcher, and DoDragDrop does not return until the drag ends.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.DragDropEffects effect = DragDrop.DoDragDrop(_owner, dropEqModel, System.Windows.DragDropEffects.Copy);

                    APLog.Print("MainForm", APLog.LogLevel.Information, "tvwEquipmentsTree_MouseMove() Drop End. Effect:" + effect + ", isPosInArea:" + isPosInArea);

                    // The map is left in place only for an accepted drop that started inside the
                    // image area; in every other case it is cleared.
                    if (effect == System.Windows.DragDropEffects.None || isPosInArea == false)
                    {
                        DragDropMemoryMap.ClearMemoryMap();
                        
                    }
                }));
            }
        }
    }
}
