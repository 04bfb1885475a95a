/*
 * Switches the live monitor display to a chosen camera of a chosen piece of equipment, as part of
 * the DisplayControl class. EquipmentsLive first turns off image, audio and cropping
 * notifications. It then takes one of two paths: a camera-select or Mrep display collapses to a
 * single Normal1 area showing the camera, and any other case places the camera into the selected
 * area, either by rebuilding the layout around one area or by replacing one pane of the current
 * layout. Both paths rewrite the shared 64-slot _G._areaInfo table, notify the live server through
 * LiveIP_Assist.WcfCtl, resume or stop playback, and start a timeline data fetch around the
 * timeline's display date. The controller event manager's DisposeDataMode flag is raised for the
 * whole call and lowered in the finally block.
 */
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.LiveIP;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    public partial class DisplayControl : WcfCall
    {
        /// <summary>
        /// Chooses its path from GetCameraSelectDisplay and _G._areaMode. It mutates shared _G
        /// state (_areaMode, _selectArea, _singleAreaMode, PlayState, _areaInfo) that later calls
        /// read. Any exception inside the try is logged and rethrown to the caller.
        /// </summary>
        public void EquipmentsLive(int cameraId, int cameraCh, int equipmentId, string equipmentName, int equipmentType, string cameraName, ConstantManager.CallControls callControl)
        {
            APLog.Print("MainForm", APLog.LogLevel.Error, "EquipmentsLive()");
            // The null check lets the call proceed when no controller event manager exists. The
            // flag set here stays true until the finally block below resets it.
            if (_owner.cu950Control.cu950ControllerEventManager != null)
            {
                _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = true;
            }

            StopControlTimer();

            try
            {
                ImageInfo area = new ImageInfo();

                // 画像や音声関連クライアント側通知処理
                StopImageAreaReportEntry();
                // Extraction audio and cropping notifications are sent with "0" as their string
                // argument before any area is rewritten. Cropping uses NoTransmission, and the
                // audio type is the STROKES_SWITCH_64_TAGNO constant cast to AudioType.
                LiveIP_Assist.WcfCtl.ExtractionAudioNty((SvExtractionAudioNtyData.AudioType)STROKES_SWITCH_64_TAGNO, "0");
                LiveIP_Assist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.NoTransmission, "0");
                // _lastGroupID is reset to 0 on every call, whichever path follows.
                _G._lastGroupID = 0;
                // Pages 2 and 3 of the camera control panel are left by calling the mic-return
                // click handler directly with a null sender and null arguments, so that handler is
                // reached here without a real mouse event.
                if (_G.cameraControlPanelPage == 2 ||
                    _G.cameraControlPanelPage == 3)
                {
                    _owner.commonControl.picMicReturn_MouseClick(null, null);
                }
                area.equipmentID = equipmentId;
                area.equipmentName = equipmentName;
                area.equipmentType = equipmentType;
                area.cameraID = cameraId;
                area.cameraCH = cameraCh;
                area.cameraName = cameraName;
                area.type = "NW";
                area.iconType = EquipmentManager.Instance.GetInfo(equipmentId, "IconType");
                area.additionImageInfo.alarmMessage = "";
                area.getTarget = 0;

                // These locals start at 0. The pane path below never reassigns areaMode, so
                // PaneChange is sent with areaMode 0.
                int selectPos = 0;
                int areaMode = 0;
                int equipmentID = 0;
                int cameraID = 0;

                // A camera-select display, or an Mrep layout, forces a single-area view. Any other
                // case keeps the current layout and only changes the target area.
                if (GetCameraSelectDisplay() || (_G._areaMode == AreaModeType.Mrep))
                {//カメラセレクトと64マスからカメラ指定は単画面
                    // PrevAreaMode is moved off Mrep when either the current or the previous mode
                    // is Mrep, so it is never left as Mrep after this branch.
                    if (_G._areaMode == AreaModeType.Mrep || PrevAreaMode == AreaModeType.Mrep)
                    {
                        PrevAreaMode = AreaModeType.Normal1;
                    }
                    areaMode = 1;
                    equipmentID = equipmentId;
                    cameraID = cameraId;
                    selectPos = 0;
                    _G._selectArea = 0;

                    // Area image notification is switched off here and back on only after the 64
                    // slots and playback are settled, bracketing the whole layout change.
                    LiveIP_Assist.WcfCtl.AreaImageNty(false);

                    LiveIP_Assist.WcfCtl.StopAllAreaNty(0);

                    // _areaMode is Normal1 before liveMainFormIP_resize and before LiveStartNty,
                    // which sends areaMode 1 and position 0.
                    _G._areaMode = AreaModeType.Normal1;
                    liveMainFormIP_resize();
                    LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.AreaChange, areaMode, selectPos, equipmentId, cameraId, "");

                    // All 64 slots are rewritten: slot 0 gets the new camera and every other slot
                    // is emptied, so no earlier camera remains in any slot after switching to one
                    // area.
                    for (int i = 0; i < 64; i++)
                    {
                        if (i == selectPos)
                        {
                            // カメラアングル情報取得要求
                            CameraModel camera = null;
                            _G._areaInfo[i].imageInfo.equipmentID = equipmentID;
                            // Name, type, channel and camera name are looked up again from the IDs
                            // rather than copied from the method arguments.
                            _G._areaInfo[i].imageInfo.equipmentName = GetEquipmentName(equipmentID);
                            _G._areaInfo[i].imageInfo.equipmentType = GetEquipmentType(equipmentID);
                            _G._areaInfo[i].imageInfo.cameraID = cameraID;
                            _G._areaInfo[i].imageInfo.cameraCH = GetCameraCh(cameraID);
                            _G._areaInfo[i].imageInfo.cameraName = GetCameraName(cameraID);
                            _G._areaInfo[i].imageInfo.type = "NW";
                            _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                            _G._areaInfo[i].imageInfo.getTarget = 0;

                            // Equipment ID 0 means no equipment. The icon is blank and no camera
                            // lookup happens, leaving getTarget at 0.
                            if (equipmentID == 0)
                            {
                                _G._areaInfo[i].imageInfo.iconType = "";
                            }
                            else
                            {
                                _G._areaInfo[i].imageInfo.iconType = EquipmentManager.Instance.GetInfo(equipmentID, "IconType");
                                // getTarget is copied from the camera record only when
                                // GetCameraInfo returns 0. Any other result leaves the 0 set
                                // above.
                                if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[i].imageInfo.cameraID, ref camera) == 0)
                                {
                                    _G._areaInfo[i].imageInfo.getTarget = camera.GetTarget;
                                }
                            }

                        }
                        else
                        {
                            _G._areaInfo[i].imageInfo.equipmentID = 0;
                            _G._areaInfo[i].imageInfo.equipmentName = string.Empty;
                            _G._areaInfo[i].imageInfo.equipmentType = 0;
                            _G._areaInfo[i].imageInfo.cameraID = 0;
                            _G._areaInfo[i].imageInfo.cameraCH = 0;
                            _G._areaInfo[i].imageInfo.cameraName = string.Empty;
                            _G._areaInfo[i].imageInfo.type = "NW";
                            _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                            _G._areaInfo[i].imageInfo.iconType = "";
                            _G._areaInfo[i].imageInfo.getTarget = 0;
                        }
                    }
                    // _selectArea was set to 0 above, so this call receives Normal1 with position
                    // 0 together with the caller's callControl.
                    ChangeRaiseNumberOfArea(_G._areaMode, _G._selectArea, callControl);

                    // Playback continues on the new equipment only when something is playing and
                    // the registry's continue setting is on. Otherwise the state is forced to
                    // Stop.
                    if (_G.PlayState != PlayStateType.Stop 
                        && RegistryAssistant.Instance.PlayContiniue)
                    {
                        PlayContinue(equipmentId);
                    }
                    else
                    {
                        _G.PlayState = PlayStateType.Stop;    // タグ１１
                    }

                    LiveIP_Assist.WcfCtl.AreaImageNty(true);

                    // Clearing single-area mode means the next call that is not a camera-select
                    // goes through the pane path.
                    _G._singleAreaMode = false;

                    // The timeline window runs from one day before DisplayDate to one second
                    // before two days after it. For a DisplayDate of midnight on day D, that is
                    // D-1 00:00:00 through D+1 23:59:59. Each read is marshalled to the UI thread
                    // with a synchronous Invoke.
                    DateTime dt = _owner.Dispatcher.Invoke(() => _owner.TimeLine.DisplayDate).AddDays(-1);
                    DateTime dt2 = _owner.Dispatcher.Invoke(() => _owner.TimeLine.DisplayDate).AddDays(2).AddSeconds(-1);

                    StartTimeLineDataGetThread(dt, dt2);

                }
                else
                {
                    //単画面以外(エリアモードに関わらず)
                    if (PrevAreaMode == AreaModeType.Mrep)
                    {
                        PrevAreaMode = AreaModeType.Normal1;
                    }

                    // Reassignment is skipped only when playback is running, continue-play is
                    // enabled and the selected area already shows this camera. In that case only
                    // the caption, refresh and timeline steps below run.
                    if ( (_G.PlayState == PlayStateType.Stop) || (_G._areaInfo[_G._selectArea].imageInfo.cameraID != cameraId) || !(RegistryAssistant.Instance.PlayContiniue) )
                    {
                        List<ImageAreaInfoData> areaList = new List<ImageAreaInfoData>();
                        equipmentID = equipmentId;
                        cameraID = cameraId;

                        // _singleAreaMode chooses between rebuilding the layout around one area
                        // and replacing a single pane within the current layout.
                        if (_G._singleAreaMode)
                        {
                            //エリア単位
                            for (int i = 0; i < 64; i++)
                            {
                                // Any slot already showing this camera is emptied first, so the
                                // camera ends up in only one slot. The selected slot is then
                                // filled even if it was just cleared.
                                if (_G._areaInfo[i].imageInfo.cameraID == cameraID)
                                {
                                    _G._areaInfo[i].imageInfo.equipmentID = 0;
                                    _G._areaInfo[i].imageInfo.equipmentName = string.Empty;
                                    _G._areaInfo[i].imageInfo.equipmentType = 0;
                                    _G._areaInfo[i].imageInfo.cameraID = 0;
                                    _G._areaInfo[i].imageInfo.cameraCH = 0;
                                    _G._areaInfo[i].imageInfo.cameraName = string.Empty;
                                    _G._areaInfo[i].imageInfo.type = "NW";
                                    _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                                    _G._areaInfo[i].imageInfo.iconType = "";
                                    _G._areaInfo[i].imageInfo.getTarget = 0;
                                }

                                if (i == _G._selectArea)
                                {
                                    CameraModel camera = null;
                                    _G._areaInfo[i].imageInfo.equipmentID = equipmentID;
                                    _G._areaInfo[i].imageInfo.equipmentName = GetEquipmentName(equipmentID);
                                    _G._areaInfo[i].imageInfo.equipmentType = GetEquipmentType(equipmentID);
                                    _G._areaInfo[i].imageInfo.cameraID = cameraID;
                                    _G._areaInfo[i].imageInfo.cameraCH = GetCameraCh(cameraID);
                                    _G._areaInfo[i].imageInfo.cameraName = GetCameraName(cameraID);
                                    _G._areaInfo[i].imageInfo.type = "NW";
                                    _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                                    _G._areaInfo[i].imageInfo.getTarget = 0;
                                    if (equipmentID == 0)
                                    {
                                        _G._areaInfo[i].imageInfo.iconType = "";
                                    }
                                    else
                                    {
                                        _G._areaInfo[i].imageInfo.iconType = EquipmentManager.Instance.GetInfo(equipmentID, "IconType");
                                        if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[i].imageInfo.cameraID, ref camera) == 0)
                                        {
                                            _G._areaInfo[i].imageInfo.getTarget = camera.GetTarget;
                                        }
                                    }
                                }
                            }

                            // The message sent to the server has 64 entries. Entry 0 carries the
                            // geometry and image of the selected area, and the other 63 are zeroed
                            // with empty strings.
                            for (int i = 0; i < 64; i++)
                            {
                                ImageAreaInfoData info = new ImageAreaInfoData();

                                if (i == 0)
                                {
                                    info.width = _G._areaInfo[_G._selectArea].width;
                                    info.height = _G._areaInfo[_G._selectArea].height;
                                    info.locationX = _G._areaInfo[_G._selectArea].locationX;
                                    info.locationY = _G._areaInfo[_G._selectArea].locationY;
                                    info.equipmentID = _G._areaInfo[_G._selectArea].imageInfo.equipmentID;
                                    info.cameraID = _G._areaInfo[_G._selectArea].imageInfo.cameraID;
                                    info.cameraCH = _G._areaInfo[_G._selectArea].imageInfo.cameraCH;
                                    info.getTarget = _G._areaInfo[_G._selectArea].imageInfo.getTarget;
                                    info.type = _G._areaInfo[_G._selectArea].imageInfo.type;
                                    info.alarmMessage = _G._areaInfo[_G._selectArea].imageInfo.additionImageInfo.alarmMessage;
                                    areaList.Add(info);

                                    // _selectArea drops to 0 only after entry 0 has copied the
                                    // selected slot. Changing it earlier would make entry 0 read
                                    // slot 0 instead, and the notify below sends selectArea 0.
                                    _G._selectArea = 0;
                                }
                                else
                                {
                                    info.width = 0;
                                    info.height = 0;
                                    info.locationX = 0;
                                    info.locationY = 0;
                                    info.equipmentID = 0;
                                    info.cameraID = 0;
                                    info.cameraCH = 0;
                                    info.getTarget = 0;
                                    info.type = string.Empty;
                                    info.alarmMessage = string.Empty;
                                    areaList.Add(info);
                                }
                            }
                            // Both notifications below are sent while holding the shared message
                            // mutex. The finally block releases it even if a send throws.
                            AsmMutex.WaitMutex(AsmMutex.MutexMessage, -1);
                            try
                            {
                                SvImageInfoNtyData data = new SvImageInfoNtyData();
                                data.areaMode = (int)_G._areaMode;
                                data.selectArea = _G._selectArea;
                                data.area = areaList;

                                LiveIP_Assist.WcfCtl.StopAllAreaNty(0); // ALLクリア
                                // ImageInfoNty follows the clear, so the server receives the new
                                // 64-entry layout after every area has been stopped.
                                LiveIP_Assist.WcfCtl.ImageInfoNty(data);
                            }
                            finally
                            {
                                AsmMutex.ReleaseMutex(AsmMutex.MutexMessage);
                            }

                            if (_G.PlayState != PlayStateType.Stop 
                                && RegistryAssistant.Instance.PlayContiniue)
                            {
                                PlayContinue(equipmentId);
                            }
                            else
                            {
                                _G.PlayState = PlayStateType.Stop;    // タグ１１
                            }
                        }
                        else
                        {
                            //ペイン単位
                            for (int i = 0; i < 64; i++)
                            {
                                // Unlike the single-area path, each cleared slot is also reported
                                // to the server with AreaClearSearchNty for the current mode and
                                // that slot's index.
                                if (_G._areaInfo[i].imageInfo.cameraID == cameraID)
                                {
                                    LiveIP_Assist.WcfCtl.AreaClearSearchNty((int)_G._areaMode, i);
                                    _G._areaInfo[i].imageInfo.equipmentID = 0;
                                    _G._areaInfo[i].imageInfo.equipmentName = string.Empty;
                                    _G._areaInfo[i].imageInfo.equipmentType = 0;
                                    _G._areaInfo[i].imageInfo.cameraID = 0;
                                    _G._areaInfo[i].imageInfo.cameraCH = 0;
                                    _G._areaInfo[i].imageInfo.cameraName = string.Empty;
                                    _G._areaInfo[i].imageInfo.type = "NW";
                                    _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                                    _G._areaInfo[i].imageInfo.iconType = "";
                                    _G._areaInfo[i].imageInfo.getTarget = 0;
                                }
                            }

                            // The child position within monitor liveMonitorIPIdx is mapped to an
                            // index across all areas. A negative result keeps the current
                            // _selectArea.
                            int fullAreaNo = childAreaNoToFullAreaNo(_G._areaMode, _G.liveMonitorIPIdx, _G.selectPositon);

                            if (fullAreaNo > -1)
                            {
                                _G._selectArea = fullAreaNo;
                            }

                            selectPos = _G._selectArea;

                            LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.PaneChange, areaMode, selectPos, equipmentId, cameraId, "");
                        
                            // Only the selected slot is filled. Other slots keep their contents,
                            // apart from those cleared above for holding the same camera.
                            for (int i = 0; i < 64; i++)
                            {
                                if (i == selectPos)
                                {
                                    // カメラアングル情報取得要求
                                    CameraModel camera = null;
                                    _G._areaInfo[i].imageInfo.equipmentID = equipmentID;
                                    _G._areaInfo[i].imageInfo.equipmentName = GetEquipmentName(equipmentID);
                                    _G._areaInfo[i].imageInfo.equipmentType = GetEquipmentType(equipmentID);
                                    _G._areaInfo[i].imageInfo.cameraID = cameraID;
                                    _G._areaInfo[i].imageInfo.cameraCH = GetCameraCh(cameraID);
                                    _G._areaInfo[i].imageInfo.cameraName = GetCameraName(cameraID);
                                    _G._areaInfo[i].imageInfo.type = "NW";
                                    _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                                    _G._areaInfo[i].imageInfo.getTarget = 0;
                                    if (equipmentID == 0)
                                    {
                                        _G._areaInfo[i].imageInfo.iconType = "";
                                    }
                                    else
                                    {
                                        _G._areaInfo[i].imageInfo.iconType = EquipmentManager.Instance.GetInfo(equipmentID, "IconType");
                                        if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_G._areaInfo[i].imageInfo.cameraID, ref camera) == 0)
                                        {
                                            _G._areaInfo[i].imageInfo.getTarget = camera.GetTarget;
                                        }
                                    }
                                }
                            }

                            if (_G.PlayState != PlayStateType.Stop
                                && RegistryAssistant.Instance.PlayContiniue)
                            {
                                PlayContinue(equipmentId);
                            }
                            else
                            {
                                _G.PlayState = PlayStateType.Stop;    // タグ１１
                            }
                        }
                    }
                    // The caption update is queued on the UI thread without waiting and applies
                    // only to tab 0. It reads _selectArea when it runs, not when it is queued.
                    _owner.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (_owner.TabId == 0)
                        {
                            _owner.RecorderAndCamNameTextBlock.Text = GetEquipmentName(_G._areaInfo[_G._selectArea].imageInfo.equipmentID) +
                                                " " + GetCameraName(_G._areaInfo[_G._selectArea].imageInfo.cameraID);
                        }
                    }));

                    // Reached on both the pane and single-area paths, and also when reassignment
                    // was skipped.
                    LiveIP_Assist.WcfCtl.AreaRefleshNty(true);

                    DateTime dt = _owner.Dispatcher.Invoke(() => _owner.TimeLine.DisplayDate).AddDays(-1);
                    DateTime dt2 = _owner.Dispatcher.Invoke(() => _owner.TimeLine.DisplayDate).AddDays(2).AddSeconds(-1);

                    StartTimeLineDataGetThread(dt, dt2);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with a bare throw, so the caller sees the
                // original stack trace. The finally block still runs.
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Error = " + ex);
                throw;
            }
            finally
            {
                // Resetting here lowers DisposeDataMode whether the method returns normally or
                // rethrows.
                if (_owner.cu950Control.cu950ControllerEventManager != null)
                {
                    _owner.cu950Control.cu950ControllerEventManager.DisposeDataMode = false;
                }
            }
        }
    }
}
