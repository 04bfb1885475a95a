using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Notifications from the tab's live-monitor processes (registered by <see cref="ClientWcfCtrl"/>).
    /// Each one runs on the dispatcher of the content.
    /// </summary>
    public partial class OperationContent
    {
        /// <summary>
        /// True while the live monitor exports a video. It keeps DownloadBtn disabled whatever
        /// DLButtonIsValidCheck says.
        /// </summary>
        private bool _isDownloadingForm;

        /// <summary>
        /// The alarms of the live monitor were reset: the alarm frames are cleared.
        /// </summary>
        public void ClAlarmResetNtyEvent()
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
                _liveIP_Assist.WcfCtl.ClearFrameNty(new SvClearFrameNtyData { mode = -1, area = -1 }));
        }

        /// <summary>
        /// The image of an area was turned off: the area is empty now.
        /// </summary>
        /// <param name="value">The area.</param>
        public void ClVideoOffNtyEvent(int value)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () => ClearAreaInfo(value));
        }

        /// <summary>
        /// The live monitor shows (1, 2) or hides (0) the AVMD frames: the menu states follow.
        /// </summary>
        public void ClMoniVisibleNtyEvent(int value)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // 1 and 2 each check one of the two menu items, and 0 clears both. Any other value
                // also clears both, but it is still stored in _avmdFrameValid.
                _mnuAvmdFrame_Checked = value == 1;
                _mnuAvmdFrame2_Checked = value == 2;
                _commonData._avmdFrameValid = value;
            });
        }

        /// <summary>
        /// A hardware error of a piece of equipment: it is written to the system error log and shown in the hardware error list.
        /// </summary>
        public void ClHardwareErrorNtyEvent(int equipmentId, int cameraId, int state)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("NW_LOG_HARDWARE_ERROR", equipmentId, cameraId, 0);
                AddErrorListItem(HardwareErrorListBox, AsDateTime.FromNow(), "NW_LOG_HARDWARE_ERROR", equipmentId, cameraId);
            });
        }

        /// <summary>
        /// Puts an error at the top of one of the menu's error lists (hardware or network errors): when, what, and on which
        /// equipment and camera. Called on the dispatcher of the content.
        /// </summary>
        /// <param name="list">HardwareErrorListBox or NetworkErrorListBox</param>
        /// <param name="time">when the error happened</param>
        /// <param name="messageId">the log message of the error</param>
        public void AddErrorListItem(ListBox list, AsDateTime time, string messageId, int equipmentId, int cameraId)
        {
            EquipmentModel equipment = null;
            CameraModel camera = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipment);
            // The camera is only looked up for a positive id. For 0, a negative id or a failed
            // lookup, the camera name is empty, and likewise the equipment name when that lookup
            // leaves null.
            if (cameraId > 0)
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref camera);
            }
            // Inserting at 0 keeps the newest error first. When the resource has no text for
            // messageId, the id itself is shown.
            list.Items.Insert(0, new ErrorListViewItemViewModel(time, time.LocalTime, time.ToString(),
                LogResource.ResourceManager.GetString(messageId) ?? messageId,
                equipment != null ? equipment.EquipmentName : string.Empty, camera != null ? camera.CameraName : string.Empty,
                equipmentId, cameraId, -1));
        }

        /// <summary>
        /// The live monitor asks whether the selected area shows a camera: the answer is sent back.
        /// </summary>
        public void ClForcusCamExistChkNtyEvent()
        {
            // _selectArea is used as an index without a range check, so it must lie within
            // _areaInfo. The answer is true when a nonzero camera id is there.
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
                _liveIP_Assist.WcfCtl.ForcusCamExistNty(_commonData._areaInfo[_commonData._selectArea].imageInfo.cameraID != 0));
        }

        /// <summary>
        /// The live monitor exports a video (1) or stopped doing so (0): the download button follows.
        /// </summary>
        public void ClFlgDownloadNtyEvent(int flg)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // Any nonzero flag counts as exporting.
                _isDownloadingForm = flg != 0;
                DownloadBtn.IsEnabled = !_isDownloadingForm && DLButtonIsValidCheck();
            });
        }

        /// <summary>
        /// The live monitor judged whether the play continues on the camera put in the selected area.
        /// </summary>
        public void ClJudgeContinueNtyEvent(bool judge)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // Playback continues only when the live monitor judged yes, the state is not Stop,
                // and the continue-play setting is on.
                if (judge && _commonData.PlayState != PlayStateType.Stop && RegistryAssistant.Instance.PlayContiniue)
                {
                    _displayControl.PlayContinue(_commonData._areaInfo[_commonData._selectArea].imageInfo.equipmentID);
                }
            });
        }

        /// <summary>
        /// The live monitor asks to show the live image of a camera in a window of its own: the camera is shown alone.
        /// </summary>
        public void ClPopupNtyEvent(int equipmentId, int cameraId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
                StartLive(equipmentId, cameraId, ConstantManager.CallControls.Ope));
        }

        /// <summary>
        /// The live monitor is being set up (false) or done (true): the content is disabled meanwhile.
        /// </summary>
        public void ClFormEnableSetNtyEvent(bool enable)
        {
            // IsEnabled on the Border disables all its content for the whole setup.
            OnNotification(MethodBase.GetCurrentMethod().Name, () => IsEnabled = enable);
        }

        /// <summary>
        /// Face tracking started on a camera: the face frames are shown.
        /// </summary>
        public void ClFaceTrackStartNtyEvent(int equipmentId, int cameraId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () => _liveIP_Assist.WcfCtl.FaceflameCheckNty(1));
        }

        /// <summary>
        /// The live monitor asks the program to end.
        /// </summary>
        public void ClMainExitNtyEvent()
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // When MainWindow is not a MasterWindow, nothing happens. FrmClosingFlg is set
                // before Close so the closing handlers can see the request.
                var master = Application.Current.MainWindow as MasterWindow;
                if (master != null)
                {
                    master.FrmClosingFlg = true;
                    master.Close();
                }
            });
        }

        /// <summary>
        /// A cropped area was clicked in the live monitor ("mode,roi,cropping,area"): its area becomes the selected one.
        /// </summary>
        public void ClCroppingAreaClickNtyEvent(string msgdata)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                int area;
                // A null message counts as empty, and only the last comma field is read. For
                // example "0,1,2,5" selects area 5. A non-numeric last field is ignored.
                string[] parts = (msgdata ?? string.Empty).Split(',');
                if (parts.Length > 0 && int.TryParse(parts[parts.Length - 1], out area))
                {
                    SelectArea(area);
                }
            });
        }

        /// <summary>
        /// The live monitor judges the cropping mode of the selected area (-1: done).
        /// </summary>
        public void ClJudgeCroppingModeNtyEvent(int mode)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () => _commonData._judgeCroppingMode = mode);
        }

        /// <summary>
        /// The PC MOR mode of the live monitor changed (0: off).
        /// </summary>
        public void ClPcMorModeNtyEvent(int mode)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                _commonData._pcMorCheckFlag = mode != 0;
                // The mic setup controls are usable only while the mode is 0.
                MicSetupControlEnable(mode == 0);
            });
        }

        /// <summary>
        /// The live monitor asks for distortion correction of the selected area (or its end).
        /// </summary>
        public void ClDistortionCorrectionNtyEvent(bool correction)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // A false flag sends nothing from here.
                if (correction)
                {
                    _liveIP_Assist.WcfCtl.DistortionCorrectionReq((int)_commonData._areaMode, _commonData._selectArea);
                }
            });
        }

        /// <summary>
        /// The MOR rectangle editor closed: the split shown before it comes back.
        /// </summary>
        public void ClMorRectEditPrevAreaModeNtyEvent(int areaMode)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
                _displayControl.mnuStrokesSwitch((AreaModeType)areaMode, ConstantManager.CallControls.Ope));
        }

        /// <summary>
        /// The play state of the selected area changed in the live monitor.
        /// </summary>
        public void ClStateChangeNtyEvent(int state)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // The int is cast without a range check. ToString shows the member name, or the
                // bare number for an undefined state.
                _commonData.PlayState = (PlayStateType)state;
                PlayStatusTextBlock.Text = _commonData.PlayState.ToString();
            });
        }

        /// <summary>
        /// The live monitor asks to export the recording of a camera: the download panel opens with the camera checked.
        /// </summary>
        public void ClDownloadNtyEvent(int equipmentId, int cameraId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                DownloadExpander.IsExpanded = true;
                CheckDownloadCamera(DownloadTreeView.ItemsSource as System.Collections.Generic.IEnumerable<ViewModel.CheckTreeViewModel>, cameraId);
                // The button state is recomputed after the tick, so it reflects the new selection.
                DownloadBtn.IsEnabled = !_isDownloadingForm && DLButtonIsValidCheck();
            });
        }

        /// <summary>
        /// An area was selected in the live monitor.
        /// </summary>
        public void ClAreaSelectNtyEvent(int areaMode, int selectArea)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // selectPositon is stored even when SelectArea rejects an out-of-range area.
                _commonData.selectPositon = selectArea;
                SelectArea(selectArea);
            });
        }

        /// <summary>
        /// An area was cleared in the live monitor.
        /// </summary>
        public void ClAreaClearNtyEvent(int area)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                ClearAreaInfo(area);
                // Only the selected area's name text is blanked. The check runs after
                // ClearAreaInfo, which does not change _selectArea.
                if (area == _commonData._selectArea)
                {
                    RecorderAndCamNameTextBlock.Text = " ";
                }
            });
        }

        /// <summary>
        /// The SD recording of a camera asked for has no stream.
        /// </summary>
        public void ClSdStreamErrorNtyEvent(int equipmentId, int cameraId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // The SD play mode is reset before the modal box, because MessageBox.Show blocks
                // until OK is pressed.
                _commonControl.SetDisplaySdPlayMode(Logic.Equipments.SdSearchStatus.NONE);
                MessageBox.Show(Window.GetWindow(this), Properties.MainAPResource.MF_MSG_SD_RECORD_CONNECT_ERR,
                    Properties.MainAPResource.MF_MSG_SD_RECORD_LIST_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
            });
        }

        /// <summary>
        /// The sequence is closed (from the live monitor or an external command).
        /// </summary>
        /// <param name="callControl">Who closed it.</param>
        public void ClSequenceCloseNtyEvent(ConstantManager.CallControls callControl)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // The timer is dropped as well as stopped, so the null check in
                // ClSetSequenceTimerNty will not start it again.
                if (_displayControl.SequenceTimer != null)
                {
                    _displayControl.SequenceTimer.Stop();
                    _displayControl.SequenceTimer = null;
                }
                _sequenceStatus = false;
                _sequenceSeq = -1;
                _commonData._flgFullScreenForm = false;
                SequenceIconGrid.Visibility = Visibility.Collapsed;
                _liveIP_Assist.WcfCtl.SequenceStateNty(false);
                _liveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_SEQ_CLICK_SEQ_STOP", false, false, false, _commonData);
            });
        }

        /// <summary>
        /// The live monitor changed the split and the selected area: they are kept.
        /// </summary>
        public void ClChangeRaiseNumberOfAreaNtyEvent(int areaMode, int selectArea)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // selectAreaNoCheck may change _selectArea through ref to fit the new split.
                _commonData._areaMode = (AreaModeType)areaMode;
                _commonData._selectArea = selectArea;
                _displayControl.selectAreaNoCheck(_commonData._areaMode, ref _commonData._selectArea);
            });
        }

        /// <summary>
        /// The live monitor asks for the image enhancement controls of a camera.
        /// </summary>
        public void ClGetEnhancementNtyEvent(int equipmentId, int cameraId)
        {
            // The enhancement controls are enabled only for a nonzero camera.
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
                _commonControl.ChangeEnhancementEnable(cameraId != 0, _commonData._areaMode, _commonData._selectArea));
        }

        /// <summary>
        /// The live monitor answered whether the selected image can be controlled.
        /// </summary>
        public void ClCamCtlJudgeImaegNtyEvent(ClCamCtlJudgeImaegNtyData.MethodType type, ClCamCtlJudgeImaegNtyData data)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () => _cu950Control.CamCtlJudgeImaegNtyEvent(type, data));
        }

        /// <summary>
        /// A live-monitor process answered the status request of a camera: the process is alive.
        /// </summary>
        public void ClGetStatusNtyEvent(int equipmentId, int cameraId, int status)
        {
            // Unlike the others, this sets only slot 0 directly on the calling thread, without
            // going through the dispatcher queue.
            _commonData._IPLifeCheck[0] = 1;
        }

        /// <summary>
        /// A preset was registered by the camera.
        /// </summary>
        public void ClPresetSuccessNtyEvent(int presetId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // The log uses the selected area's ids. presetId is not written.
                ImageInfo info = _commonData._areaInfo[_commonData._selectArea].imageInfo;
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_CAM_PRESET_SUCCESS", info.equipmentID, info.cameraID, _commonData._flgFullScreenForm, false, false);
            });
        }

        /// <summary>
        /// The live monitor asks to run the sequence timer of a tab again.
        /// </summary>
        public void ClSetSequenceTimerNty(int tabId)
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // Only this tab's group is resumed, and only while a sequence timer exists.
                if (_displayControl.SequenceTimer != null && tabId == _tabGrpId)
                {
                    _displayControl.SequenceTimer.IsPause = false;
                    _displayControl.SequenceTimer.Start();
                }
            });
        }

        /// <summary>
        /// The live monitor asks whether an operation is still held: when none is, it is told to clear its frame.
        /// </summary>
        public void ClCheckExclusionControlNty()
        {
            OnNotification(MethodBase.GetCurrentMethod().Name, () =>
            {
                // A tab with no exclusion entry sends nothing. The frame is cleared only when the
                // event, GUI and external-remote holds are all free.
                if (!ExclusionControlManage.Instance.ExclusionControlDic.ContainsKey(_tabGrpId))
                {
                    return;
                }
                var exclusion = ExclusionControlManage.Instance.ExclusionControlDic[_tabGrpId];
                if (!exclusion.Event.IsExclusion() && !exclusion.Gui.IsExclusion() && !exclusion.ExternalRemote.IsExclusion())
                {
                    _liveIP_Assist.WcfCtl.EndExclusionCtlNty(ConstantManager.CallControls.None);
                }
            });
        }

        /// <summary>
        /// Depth-first search for a leaf (no child items) with this camera id. The first match is
        /// checked, and so is every ancestor on its path, because each level sets IsChecked when
        /// the recursive call returns true. A null list or no match returns false.
        /// </summary>
        private static bool CheckDownloadCamera(System.Collections.Generic.IEnumerable<ViewModel.CheckTreeViewModel> items, int cameraId)
        {
            if (items == null)
            {
                return false;
            }
            foreach (ViewModel.CheckTreeViewModel item in items)
            {
                if ((item.CameraID == cameraId && item.Items.Count == 0) || CheckDownloadCamera(item.Items, cameraId))
                {
                    item.IsChecked = true;
                    return true;
                }
            }
            return false;
        }

        private void SelectArea(int area)
        {
            // Out-of-range areas are ignored without any message.
            if (area < 0 || area >= _commonData._areaInfo.Length)
            {
                return;
            }
            _commonData._selectArea = area;
            imageArea_AreaClick();
        }

        /// <summary>
        /// Only the camera identity fields are reset. Size, location, type and equipmentType keep
        /// their values.
        /// </summary>
        private void ClearAreaInfo(int area)
        {
            if (area < 0 || area >= _commonData._areaInfo.Length)
            {
                return;
            }
            _commonData._areaInfo[area].imageInfo.equipmentID = 0;
            _commonData._areaInfo[area].imageInfo.cameraID = 0;
            _commonData._areaInfo[area].imageInfo.cameraCH = 0;
            _commonData._areaInfo[area].imageInfo.equipmentName = string.Empty;
            _commonData._areaInfo[area].imageInfo.cameraName = string.Empty;
        }

        /// <summary>
        /// START is logged on the calling thread at once. The action is queued with BeginInvoke so
        /// the sender is not blocked. Queued actions run in call order, since they share the
        /// default priority. An exception is logged with its message only, so one failing
        /// notification does not stop later ones.
        /// </summary>
        private void OnNotification(string name, Action action)
        {
            APLog.Print("WCF   ←", APLog.LogLevel.Invariant, name + " START");
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    APLog.Print("TRACE", APLog.LogLevel.SystemError, "[WCF] " + name + " " + ex.Message);
                }
            }));
        }
    }
}
