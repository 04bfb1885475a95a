using System;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Operations of the tab that several panels share: play mode, image areas, microphone panel, notifications from the main window.
    /// </summary>
    public class CommonControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public CommonControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// Connects the control to the tab's live-monitor processes.
        /// </summary>
        /// <param name="liveIpAssist">The live-monitor process assistant.</param>
        /// <param name="reboot">True when the processes were started again.</param>
        /// <param name="equipmentId">Equipment shown first (0: none).</param>
        /// <param name="cameraId">Camera shown first (0: none).</param>
        /// <param name="selectArea">Area selected first.</param>
        /// <param name="adminType">Kind of user.</param>
        public void Init(LiveIpProcessAssistant liveIpAssist, bool reboot, int equipmentId, int cameraId, int selectArea, AdminType adminType)
        {
            LiveIP_Assist = liveIpAssist;
            if (!reboot)
            {
                _G._selectArea = selectArea;
            }
        }

        /// <summary>
        /// Shows whether the tab plays SD recordings, HDD recordings or live images.
        /// </summary>
        /// <param name="status">The SD search status of the play.</param>
        public void SetDisplaySdPlayMode(SdSearchStatus status)
        {
            if (_owner == null)
            {
                return;
            }
            _owner.Dispatcher.BeginInvoke(new Action(() =>
            {
                bool sd = status == SdSearchStatus.SD || status == SdSearchStatus.TIME;
                _owner.SdPlayCheckBox.IsChecked = sd;
                _owner.SdGrid.Visibility = sd ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Leaves the microphone panel and shows the camera control panel again.
        /// </summary>
        public void picMicReturn_MouseClick(object sender, RoutedEventArgs e)
        {
            if (_G.cameraControlPanelPage == 2 || _G.cameraControlPanelPage == 3)
            {
                _G.cameraControlPanelPage = 0;
                if (LiveIP_Assist != null && LiveIP_Assist.WcfCtl != null)
                {
                    LiveIP_Assist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.EXTRACTION_AUDIO_DOWN, "");
                }
                if (_owner != null)
                {
                    _owner.MicSetupPanelClose(sender, e);
                }
            }
        }

        /// <summary>
        /// Enables or disables the image enhancement controls of the selected area.
        /// </summary>
        public void ChangeEnhancementEnable(bool enable, AreaModeType areaMode, int selectArea)
        {
            if (!enable)
            {
                return;
            }
            var data = new SvGetEnhancementNtyData();
            data.areaMode = (int)areaMode;
            data.selectArea = selectArea;
            LiveIP_Assist.WcfCtl.GetEnhancement(data);
        }

        /// <summary>
        /// Clears the given image areas.
        /// </summary>
        /// <param name="areas">Area numbers.</param>
        public void SpecificAreaClear(int[] areas)
        {
            foreach (int area in areas)
            {
                if (area < 0 || area >= _G._areaInfo.Length)
                {
                    continue;
                }
                _G._areaInfo[area].imageInfo.equipmentID = 0;
                _G._areaInfo[area].imageInfo.cameraID = 0;
                _G._areaInfo[area].imageInfo.cameraCH = 0;
                _G._areaInfo[area].imageInfo.equipmentName = string.Empty;
                _G._areaInfo[area].imageInfo.cameraName = string.Empty;
                LiveIP_Assist.WcfCtl.AreaClearNty(area);
            }
            LiveIP_Assist.WcfCtl.AreaRefleshNty(true);
        }

        /// <summary>
        /// Tells the live monitor whether the audio extraction icons are shown (only users allowed to extract audio see them).
        /// </summary>
        public void SetExtractionAudioIconMode()
        {
            bool allowed = FW.Account.PermissionController.Instance.QueryCommandCategory("extractionAudio");
            LiveIP_Assist.WcfCtl.ExtractionAudioNty(
                allowed ? SvExtractionAudioNtyData.AudioType.LiveAudio : SvExtractionAudioNtyData.AudioType.NONE, "");
        }

        /// <summary>
        /// Plays a search result on the selected area in one stroke.
        /// </summary>
        /// <param name="imageInfo">Camera of the result.</param>
        /// <param name="playTime">Time to play from.</param>
        /// <param name="sdSearchStatus">SD or HDD play.</param>
        /// <param name="writeLog">True to write the operation log.</param>
        public void OneStrokePlayForSearch(ImageInfo imageInfo, AsDateTime playTime, SdSearchStatus sdSearchStatus, bool writeLog)
        {
            APLog.Print("CommonControl", APLog.LogLevel.Debug, "OneStrokePlayForSearch() camera=" + imageInfo.cameraID);
            Action action = () =>
            {
                _G._areaInfo[_G._selectArea].imageInfo = imageInfo;
                _G._playTime = playTime;
                LiveIP_Assist.WcfCtl.LiveStartNty(SvLiveStartNtyData.LiveType.AreaChange, (int)_G._areaMode, _G._selectArea, imageInfo.equipmentID, imageInfo.cameraID, "");
                if (sdSearchStatus == SdSearchStatus.SD)
                {
                    _owner.sdControl.EdgeRecording(imageInfo, playTime, sdSearchStatus, null);
                }
                else
                {
                    var data = new SvSearchPlayNtyData();
                    data.searchTime = playTime.Gmt;
                    data.sdSearchStatus = (int)sdSearchStatus;
                    _G.PlayState = PlayStateType.HDD;
                    LiveIP_Assist.WcfCtl.SearchPlayNty(SvSearchPlayNtyData.SearchPlayType.AH_SEARCHPLAY_HDD_START, data);
                }
                SetDisplaySdPlayMode(sdSearchStatus);
                LiveIP_Assist.WcfCtl.AreaImageNty(true);
                if (writeLog)
                {
                    Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_SEARCH_PLAY", imageInfo.equipmentID, imageInfo.cameraID, _G._flgFullScreenForm, false, false);
                }
            };
            LiveIP_Assist.WcfCtl.SetAction(action);
        }

        /// <summary>
        /// Alarm logs were deleted: the alarm frames of the images are cleared.
        /// </summary>
        public void AlarmDeleteEventHandler(object sender, EventArgs e)
        {
            if (LiveIP_Assist == null || LiveIP_Assist.WcfCtl == null)
            {
                return;
            }
            LiveIP_Assist.WcfCtl.ClearFrameNty(new SvClearFrameNtyData { mode = -1, area = -1 });
        }

        /// <summary>
        /// Face tracking was asked for: the face frames are shown.
        /// </summary>
        public void FaceTrackEventHandler(object sender, EventArgs e)
        {
            if (LiveIP_Assist == null || LiveIP_Assist.WcfCtl == null)
            {
                return;
            }
            LiveIP_Assist.WcfCtl.FaceflameCheckNty(1);
        }

        /// <summary>
        /// Return from the alarm screen: the images of the tab are shown again.
        /// </summary>
        public void ReturnEventHandler(object sender, EventArgs e)
        {
            if (LiveIP_Assist == null || LiveIP_Assist.WcfCtl == null)
            {
                return;
            }
            LiveIP_Assist.WcfCtl.AreaRefleshNty(true);
        }

        /// <summary>
        /// The MOR rectangle editor asked for a snapshot of the selected area.
        /// </summary>
        public void GetSnapShotEventHandler(object sender, EventArgs e)
        {
            if (LiveIP_Assist == null || LiveIP_Assist.WcfCtl == null)
            {
                return;
            }
            LiveIP_Assist.WcfCtl.StillPictureNty(SvStillPictureNtyData.PicutureType.SAVE, 0);
        }
    }
}
