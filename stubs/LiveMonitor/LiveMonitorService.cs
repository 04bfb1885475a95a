// Stand-in for the live-monitor process: the service the program talks to. It keeps the layout,
// the cameras of the areas and the settings it is told, answers the requests from that state and
// sends back through the callback channel the notifications a request implies. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace LiveMonitor
{
    /// <summary>
    /// One live monitor: 64 areas, the layout (area mode) and selected area, the play state and what
    /// the program last told it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class LiveMonitorService : IServer
    {
        /// <summary>Number of areas of the image area.</summary>
        public const int AREA_COUNT = 64;

        private readonly object _lock = new object();
        private readonly ImageAreaInfoData[] _areas = new ImageAreaInfoData[AREA_COUNT];
        private readonly int[] _decodeModes = new int[AREA_COUNT];
        private readonly Dictionary<int, Dictionary<int, string>> _presets = new Dictionary<int, Dictionary<int, string>>();
        private readonly Dictionary<int, string> _cameraTexts = new Dictionary<int, string>();
        private readonly Dictionary<string, object> _told = new Dictionary<string, object>();
        private IClient _client;
        private int _areaMode;
        private int _selectArea;
        private int _playState;
        private bool _drawing = true;
        private bool _pcMor;
        private int _groupSeq = -1;
        private int _sequenceSeq = -1;
        private bool _sequenceRunning;

        /// <summary>Raised when the program closes the live monitor (SvCloseNty).</summary>
        public event EventHandler Closed;

        public LiveMonitorService()
        {
            for (int i = 0; i < AREA_COUNT; i++)
            {
                _areas[i] = EmptyArea();
            }
        }

        #region Session and exclusion

        public void Initialize()
        {
            IClient client = OperationContext.Current.GetCallbackChannel<IClient>();
            lock (_lock)
            {
                _client = client;
            }
        }

        public void EndExclusionCtlExternalNty()
        {
            Callback(c => c.ClEndExclusionCtlExternalNty());
        }

        public void EndExclusionCtlGuiNty()
        {
            Callback(c => c.ClEndExclusionCtlGuiNty());
        }

        public void EndExclusionCtlEventNty()
        {
            Callback(c => c.ClEndExclusionCtlEventNty());
        }

        public void SvEquipExclusionClearNty()
        {
            Told(nameof(SvEquipExclusionClearNty), true);
        }

        public void SvCloseNty()
        {
            Callback(c => c.ClLiveCloseNty());
            Closed?.Invoke(this, EventArgs.Empty);
        }

        public int SvLifeCheckReq()
        {
            lock (_lock)
            {
                return _areas.Count(a => a.cameraID != 0);
            }
        }

        #endregion

        #region Layout and areas

        public void SvImageInfoNty(SvImageInfoNtyData data)
        {
            lock (_lock)
            {
                _areaMode = data.areaMode;
                _selectArea = data.selectArea;
                for (int i = 0; i < AREA_COUNT; i++)
                {
                    _areas[i] = data.area != null && i < data.area.Count && data.area[i] != null ? data.area[i] : EmptyArea();
                }
            }
        }

        public void SvLiveStartNty(SvLiveStartNtyData.LiveType type, SvLiveStartNtyData data)
        {
            lock (_lock)
            {
                _areaMode = data.areaMode;
                if (IsArea(data.selectArea))
                {
                    _selectArea = data.selectArea;
                    ImageAreaInfoData area = _areas[data.selectArea];
                    area.equipmentID = data.equipmentID;
                    area.cameraID = data.cameraID;
                    area.alarmMessage = data.alarmMessage ?? string.Empty;
                    area.type = "NW";
                }
                _drawing = true;
            }
        }

        public void SvLiveAlarmExecNty(SvLiveAlarmExecNtyData data)
        {
            lock (_lock)
            {
                _areaMode = data.areaMode;
                if (IsArea(data.dispScrNo))
                {
                    ImageAreaInfoData area = _areas[data.dispScrNo];
                    area.equipmentID = data.equipmentID;
                    area.cameraID = data.cameraID;
                    area.alarmMessage = data.message ?? string.Empty;
                    area.type = "NW";
                }
            }
        }

        public void SvStopAllAreaNty(int value, bool isClose)
        {
            lock (_lock)
            {
                _playState = value;
                if (isClose)
                {
                    for (int i = 0; i < AREA_COUNT; i++)
                    {
                        _areas[i] = EmptyArea();
                    }
                }
            }
        }

        public void SvAreaClearNty(SvAreaClearNtyData data)
        {
            ClearArea(data.area);
        }

        public void SvAreaClearSearchNty(SvAreaClearSearchNtyData data)
        {
            ClearArea(data.selectArea);
        }

        public void SvImageAreaClearNty()
        {
            lock (_lock)
            {
                for (int i = 0; i < AREA_COUNT; i++)
                {
                    _areas[i] = EmptyArea();
                }
            }
        }

        public void SvAreaSelectNty(SvAreaSelectNtyData data)
        {
            lock (_lock)
            {
                _areaMode = data.areaMode;
                if (IsArea(data.selectArea))
                {
                    _selectArea = data.selectArea;
                }
            }
        }

        public void SvChangeSelectAreaNty(SvChangeSelectAreaNtyData data)
        {
            lock (_lock)
            {
                int index = Array.FindIndex(_areas, a => a.cameraID != 0 && a.cameraID == data.CameraID);
                if (index >= 0)
                {
                    _selectArea = index;
                }
            }
        }

        public void SvSelectCamIdNty(SvSelectCamIdNtyData data)
        {
            Told(nameof(SvSelectCamIdNty), data.cameraId);
        }

        public void SvStopAreaNty(SvStopAreaNtyData data)
        {
            RemoveCamera(data.equipmentId, data.cameraId);
        }

        public void SvDelAndRestartNty(SvDelAndRestartNtyData data)
        {
            RemoveCamera(data.equipmentId, data.cameraId);
        }

        public void SvDelAreaImageInfoNty(SvDelAndRestartNtyData data)
        {
            RemoveCamera(data.equipmentId, data.cameraId);
        }

        public void SvAreaImageNty(bool flg)
        {
            lock (_lock)
            {
                _drawing = flg;
            }
        }

        public void SvChangeRaiseNumberOfAreaNty(SvChangeRaiseNumberOfAreaData data)
        {
            lock (_lock)
            {
                _areaMode = data.areaMode;
                if (IsArea(data.selectArea))
                {
                    _selectArea = data.selectArea;
                }
            }
        }

        public SvJudgeImaegReqDataRes SvJudgeImaegReq(SvJudgeImaegReqData data)
        {
            lock (_lock)
            {
                if (!IsArea(data.selectArea))
                {
                    return new SvJudgeImaegReqDataRes { result = false };
                }
                ImageAreaInfoData area = _areas[data.selectArea];
                return new SvJudgeImaegReqDataRes
                {
                    result = true,
                    judgeImage = _drawing && area.cameraID != 0,
                    equipmentID = area.equipmentID,
                    cameraID = area.cameraID
                };
            }
        }

        public void SvCamCtlJudgeImaegNty(ClCamCtlJudgeImaegNtyData.MethodType type, SvCamCtlJudgeImaegNtyData data)
        {
            bool judge;
            lock (_lock)
            {
                judge = _drawing && IsArea(data.selectArea) && _areas[data.selectArea].cameraID != 0;
            }
            Callback(c => c.ClCamCtlJudgeImaegNty(type, new ClCamCtlJudgeImaegNtyData { judgeImage = judge }));
        }

        public void SvGetStatusNty(SvGetStatusReqData data)
        {
            bool shown;
            lock (_lock)
            {
                shown = _areas.Any(a => a.cameraID != 0 && a.cameraID == data.cameraID && a.equipmentID == data.equipmentID);
            }
            Callback(c => c.ClGetStatusNty(data.equipmentID, data.cameraID, shown ? 1 : 0));
        }

        #endregion

        #region Groups and sequences

        public void SvGroupChangeNty(SvGroupChangeNtyData data)
        {
            lock (_lock)
            {
                _groupSeq = data.groupSeq;
                _sequenceRunning = false;
            }
        }

        public void SvSetStartGroupNty(SvSetStartGroupNtyData data)
        {
            Callback(c => c.ClGroupChangeNty(new ClGroupChangeNtyData { GroupNo = data.groupId, callControl = data.callControl }));
        }

        public void SvSetStartSequenceNty(SvSetStartSequenceNtyData data)
        {
            Callback(c => c.ClSequenceNty(new ClSequenceNtyData { SequenceSeq = data.sequenceId, callControl = data.callControl }, ClSequenceNtyData.SequenceType.Start));
        }

        public void SvSequenceNty(SvSequenceNtyData data, SvSequenceNtyData.SequenceType type)
        {
            lock (_lock)
            {
                switch (type)
                {
                    case SvSequenceNtyData.SequenceType.START:
                    case SvSequenceNtyData.SequenceType.Start:
                        _sequenceSeq = data.SequenceSeq;
                        _sequenceRunning = true;
                        _groupSeq = -1;
                        break;
                    case SvSequenceNtyData.SequenceType.STOP:
                        _sequenceRunning = false;
                        break;
                    case SvSequenceNtyData.SequenceType.StartStop:
                        _sequenceRunning = !_sequenceRunning;
                        break;
                }
            }
        }

        public void SvSequenceStateNty(SvSequenceStateNtyData data)
        {
            lock (_lock)
            {
                _sequenceRunning = data.statusIndication;
            }
        }

        public void SvSetSequenceTimerNty(int tabId)
        {
            Callback(c => c.ClSetSequenceTimerNty(tabId));
        }

        #endregion

        #region Camera control

        public void SvCamPresetReq(SvCamPresetReqData.PresetType type, SvCamPresetReqData data)
        {
            int cameraId;
            bool known;
            lock (_lock)
            {
                cameraId = IsArea(data.selectArea) ? _areas[data.selectArea].cameraID : 0;
                Dictionary<int, string> presets;
                if (!_presets.TryGetValue(cameraId, out presets))
                {
                    presets = new Dictionary<int, string>();
                    _presets[cameraId] = presets;
                }
                if (type == SvCamPresetReqData.PresetType.SET)
                {
                    presets[data.presetId] = data.presetName ?? string.Empty;
                }
                known = cameraId != 0 && presets.ContainsKey(data.presetId);
            }
            if (type == SvCamPresetReqData.PresetType.PRESET && known)
            {
                Callback(c => c.ClPresetSuccessNty(data.presetId));
            }
        }

        public void SvCamTextNty(string text)
        {
            lock (_lock)
            {
                _cameraTexts[_areas[_selectArea].cameraID] = text ?? string.Empty;
            }
        }

        public void SvCamTextReq(SvCamTextReqData data)
        {
            string text;
            lock (_lock)
            {
                _cameraTexts.TryGetValue(_areas[_selectArea].cameraID, out text);
            }
            Callback(c => c.ClCamTextReqNty(new ClCamTextReqNtyData { val = data.val, text = text ?? string.Empty }));
        }

        public void SvMorPcNty(SvMorPcNtyData.MorPcType type, SvMorPcNtyData data)
        {
            lock (_lock)
            {
                _pcMor = data.pcMorFlag;
            }
        }

        public SvJudgePcMorModeReqDataRes SvJudgePcMorModeReq()
        {
            lock (_lock)
            {
                return new SvJudgePcMorModeReqDataRes { result = true, judgePcMor = _pcMor };
            }
        }

        public void SvClearFisheyeDecNty(SvClearFisheyeDecNtyData data)
        {
            lock (_lock)
            {
                _decodeModes[_selectArea] = data.decodeMode;
            }
        }

        public SvDistortionCorrectionReqDataRes SvDistortionCorrectionReq(SvDistortionCorrectionReqData data)
        {
            lock (_lock)
            {
                if (!IsArea(data.selectArea))
                {
                    return new SvDistortionCorrectionReqDataRes { result = false };
                }
                return new SvDistortionCorrectionReqDataRes { result = true, getDisioration = _decodeModes[data.selectArea] != 0 };
            }
        }

        public void SvCamZoomNty(SvCamZoomNtyData.ZoomType type, SvCamZoomNtyData data) { Told(nameof(SvCamZoomNty), type); }

        public void SvCamFocusNty(SvCamFocusNtyData.FocusType type, SvCamFocusNtyData data) { Told(nameof(SvCamFocusNty), type); }

        public void SvCamAutoMoveNty(SvCamAutoMoveNtyData.MoveType type, SvCamAutoMoveNtyData data) { Told(nameof(SvCamAutoMoveNty), type); }

        public void SvCamLumiNty(SvCamLumiNtyData.LumiType type, SvCamLumiNtyData data) { Told(nameof(SvCamLumiNty), type); }

        public void SvCamAuxNty(SvCamAuxNtyData.AuxType type, SvCamAuxNtyData data) { Told(nameof(SvCamAuxNty), type); }

        public void SvCamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType type, SvCamPantiltNtyData data) { Told(nameof(SvCamPantiltNty), type); }

        public void SvCtrlerPantiltNty(SvCtrlerPantiltNtyData.PantiltType type, SvCtrlerPantiltNtyData data) { Told(nameof(SvCtrlerPantiltNty), type); }

        public void SvCamSuperdynamicNty(SvCamSuperdynamicNtyData.SuperdynamicType type, SvCamSuperdynamicNtyData data) { Told(nameof(SvCamSuperdynamicNty), type); }

        public void SvCamAutoBackForcusNty(SvCamAutoBackForcusNtyData data) { Told(nameof(SvCamAutoBackForcusNty), data.selectArea); }

        public void SvCamCompensationNty(SvCamCompensationNtyData.CompensationType type, SvCamCompensationNtyData data) { Told(nameof(SvCamCompensationNty), data.compensationValue); }

        public void SvCamPrivacyModeNty(SvCamPrivacyModeNtyData.PrivacyModeType type, SvCamPrivacyModeNtyData data) { Told(nameof(SvCamPrivacyModeNty), type); }

        public void SvWiperNty(SvWiperNtyData.Type type, SvWiperNtyData data) { Told(nameof(SvWiperNty), type); }

        public void SvFisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType type, SvFisheyeCtlNtyData data) { Told(nameof(SvFisheyeCtlNty), type); }

        public void SvASR500PantiltCloseNty() { Told(nameof(SvASR500PantiltCloseNty), true); }

        public void SvPresetLinkageNty(SvPresetLinkageNtyData data) { Told(nameof(SvPresetLinkageNty), data.ptzPreset); }

        public void SvCamDateChangeNty(SvCamDateChangeNtyData data) { Told(nameof(SvCamDateChangeNty), data.statusIndication); }

        public void SvCamDateTimeReq(SvCamDateTimeReqData data) { Told(nameof(SvCamDateTimeReq), data.val); }

        public void SvSetCipherKeyNty(SvSetCipherKeyNtyData data) { Told(nameof(SvSetCipherKeyNty), data.cameraId); }

        public void SvGetEnhancementNty(SvGetEnhancementNtyData data) { Told(nameof(SvGetEnhancementNty), data.selectArea); }

        public void SvVisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType type, SvVisibleEnhancementNtyData data) { Told(nameof(SvVisibleEnhancementNty), data.textDisp); }

        #endregion

        #region Display, audio and playback settings

        public void SvFullScreenNty(int value) { Told(nameof(SvFullScreenNty), value); }

        public void SvCamLayoutNty(int value) { Told(nameof(SvCamLayoutNty), value); }

        public void SvAreaRefleshNty(bool visible) { Told(nameof(SvAreaRefleshNty), visible); }

        public void SvAreaChangeNty() { Told(nameof(SvAreaChangeNty), true); }

        public void SvSetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType type) { Told(nameof(SvSetContextMenuNty), type); }

        public void SvCloseContextMenuEventNty() { Told(nameof(SvCloseContextMenuEventNty), true); }

        public void SvMenuPanelNty(bool open) { Told(nameof(SvMenuPanelNty), open); }

        public void SvSetDisplayScaleNty(double scale) { Told(nameof(SvSetDisplayScaleNty), scale); }

        public void SvSetSeqModeNty(int screenMode) { Told(nameof(SvSetSeqModeNty), screenMode); }

        public void SvSetImageInfoDisplayNty(SvSetImageInfoDisplayNtyData data) { Told(nameof(SvSetImageInfoDisplayNty), data.type); }

        public void SvAlarmFrameNty(SvAlarmFrameNtyData data) { Told(nameof(SvAlarmFrameNty), data.area); }

        public void SvClearFrameNty(SvClearFrameNtyData data) { Told(nameof(SvClearFrameNty), data.area); }

        public void SvCroppingNty(SvCroppingNtyData.CroppingAreaType type, SvCroppingNtyData data) { Told(nameof(SvCroppingNty), type); }

        public void SvMoniCheckNty(SvMoniCheckNtyData.MoniCheckType type, SvMoniCheckNtyData data) { Told(nameof(SvMoniCheckNty) + type, data.val); }

        public void SvAvmdCheckNty(SvAvmdCheckNtyData.AvmdType type, SvAvmdCheckNtyData data) { Told(nameof(SvAvmdCheckNty) + type, data.val); }

        public void SvFaceflameCheckNty(SvFaceflameCheckNtyData data) { Told(nameof(SvFaceflameCheckNty), data.val); }

        public void SvEvmodeCheckNty(SvEvmodeCheckNtyData.EvmodeCheckType type, SvEvmodeCheckNtyData data) { Told(nameof(SvEvmodeCheckNty), data.val); }

        public void SvVideoOffNty(SvVideoOffNtyData.VideoOffType type, SvVideoOffNtyData data) { Told(nameof(SvVideoOffNty), data.val); }

        public void SvVideoClearNty(SvVideoClearNtyData data) { Told(nameof(SvVideoClearNty), data.val); }

        public void SvExtractionAudioNty(SvExtractionAudioNtyData.AudioType type, SvExtractionAudioNtyData data) { Told(nameof(SvExtractionAudioNty), type); }

        public void SvVolumeNty(SvVolumeNtyData.VolumeType type, SvVolumeNtyData data) { Told(nameof(SvVolumeNty), data.volume); }

        public void SvResetSelNty(SvResetSelNtyData.ResetType type, SvResetSelNtyData data) { Told(nameof(SvResetSelNty) + type, data.val); }

        public void SvSoundNty(SvSoundNtyData.SoundType type, SvSoundNtyData data) { Told(nameof(SvSoundNty), data.val); }

        public void SvAudioStopNty(SvAudioStopNtyData.AudioStatus status) { Told(nameof(SvAudioStopNty), status); }

        public void SvStillPictureNty(SvStillPictureNtyData.PicutureType type, SvStillPictureNtyData data) { Told(nameof(SvStillPictureNty), data.saveType); }

        public void SvImageSendNty(SvImageSendNtyData.SendType type) { Told(nameof(SvImageSendNty), type); }

        public void SvAlarmAutoRetNty(SvAlarmAutoRetNtyData data) { Told(nameof(SvAlarmAutoRetNty), data.monitaStateType); }

        public void SvAlarmLinkageNty(int value) { Told(nameof(SvAlarmLinkageNty), value); }

        public void SvHealthCheckNty(SvHealthCheckNtyData.HealthCheckSetType type, SvHealthCheckNtyData data) { Told(nameof(SvHealthCheckNty), type); }

        public void SvForcusCamExistNty(SvForcusCamExistNtyData data) { Told(nameof(SvForcusCamExistNty), data.forcusCameraExistFlg); }

        public void SvFlgDownloadNty(SvFlgDownloadNtyData data) { Told(nameof(SvFlgDownloadNty), data.flgDlForm); }

        public void SvHddCommandNty(SvHddCommandNtyData.CommandType type, SvHddCommandNtyData data) { Told(nameof(SvHddCommandNty), type); }

        public void SvSdBackupNty(SvSdBackupNtyData data) { Told(nameof(SvSdBackupNty), data.val); }

        public void SvSdRecordingCtlNty(SvSdRecordingCtlNtyData.SdRecordingType type, SvSdRecordingCtlNtyData data) { Told(nameof(SvSdRecordingCtlNty), type); }

        public void SvEdgeRecordingNty(SvEdgeRecordingNtyData data) { Told(nameof(SvEdgeRecordingNty), data.searchTime); }

        public void SvEdgeRecordingCtlNty(SvEdgeRecordingCtlNtyData data) { Told(nameof(SvEdgeRecordingCtlNty), data.ctrlType); }

        public void SvSearchPlayNty(SvSearchPlayNtyData.SearchPlayType type, SvSearchPlayNtyData data) { Told(nameof(SvSearchPlayNty), data.searchTime); }

        public void SvPlayTimeNty(SvPlayTimeNtyData data) { Told(nameof(SvPlayTimeNty), data.searchTime); }

        public void SvPlayMultiNty(SvPlayMultiNtyData data) { Told(nameof(SvPlayMultiNty), data.searchTime); }

        public void SvPlayContinueNty(SvPlayContinueNtyData data) { Told(nameof(SvPlayContinueNty), data.playMode); }

        public void SvDirectFirstPlayNty(SvDirectFirstPlayNtyData data) { Told(nameof(SvDirectFirstPlayNty), data.directStep); }

        public void SvRestartAllAreaNty(SvRestartAllAreaNtyData data)
        {
            lock (_lock)
            {
                _playState = data.val;
                _drawing = true;
            }
        }

        public void SvRestartNogoodNty(SvRestartNogoodNtyData data) { Told(nameof(SvRestartNogoodNty), data.cameraId); }

        public void SvMoniRestartNty(SvMoniRestartNtyData.RestartType type, SvMoniRestartNtyData data) { Told(nameof(SvMoniRestartNty) + type, data.CameraId); }

        #endregion

        private static ImageAreaInfoData EmptyArea()
        {
            return new ImageAreaInfoData { type = string.Empty, alarmMessage = string.Empty };
        }

        private static bool IsArea(int area)
        {
            return area >= 0 && area < AREA_COUNT;
        }

        private void ClearArea(int area)
        {
            lock (_lock)
            {
                if (IsArea(area))
                {
                    _areas[area] = EmptyArea();
                }
            }
        }

        private void RemoveCamera(int equipmentId, int cameraId)
        {
            lock (_lock)
            {
                for (int i = 0; i < AREA_COUNT; i++)
                {
                    if (_areas[i].cameraID == cameraId && _areas[i].equipmentID == equipmentId)
                    {
                        _areas[i] = EmptyArea();
                    }
                }
            }
        }

        private void Told(string notification, object value)
        {
            lock (_lock)
            {
                _told[notification] = value;
            }
        }

        private void Callback(Action<IClient> notify)
        {
            IClient client;
            lock (_lock)
            {
                client = _client;
            }
            if (client == null)
            {
                return;
            }
            try
            {
                notify(client);
            }
            catch (CommunicationException)
            {
                DropClient(client);
            }
            catch (TimeoutException)
            {
                DropClient(client);
            }
            catch (ObjectDisposedException)
            {
                DropClient(client);
            }
        }

        private void DropClient(IClient client)
        {
            lock (_lock)
            {
                if (_client == client)
                {
                    _client = null;
                }
            }
        }
    }
}
