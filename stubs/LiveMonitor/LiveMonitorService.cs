// Stand-in for the live-monitor process: the service the program talks to. It keeps the cameras
// of the areas and the settings it is told, answers the requests from that state and
// sends back through the callback channel the notifications a request implies. It renders nothing;
// it connects to the address and port of each camera it shows, as the renderer would, to report the
// cameras that don't answer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace LiveMonitor
{
    /// <summary>
    /// One live monitor: 64 areas, the selected area and what of the program's notifications a later
    /// answer is computed from. The cameras shown are tried on their equipment's address and HTTP port
    /// (read from the database service) when they are placed and every few seconds; a camera that stops
    /// or starts answering is reported to the program (ClNetworkErrorNty ERROR or RECOVER).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class LiveMonitorService : IServer, IDisposable
    {
        /// <summary>Number of areas of the image area.</summary>
        public const int AREA_COUNT = 64;

        /// <summary>How often the cameras shown are tried.</summary>
        public const int CHECK_INTERVAL_MS = 5000;

        private const int CONNECT_TIMEOUT_MS = 2000;

        /// <summary>NetworkErrorStatus of the program: the camera is connected, disconnected.</summary>
        private const int CONNECT = 0;
        private const int DISCONNECT = 1;

        private readonly object _lock = new object();
        private readonly ImageAreaInfoData[] _areas = new ImageAreaInfoData[AREA_COUNT];
        // the areas the last stop-all stopped, until a restart-all brings them back or other cameras are placed
        private ImageAreaInfoData[] _stopped;
        private readonly Rectangle[] _layout = new Rectangle[AREA_COUNT];
        private readonly HashSet<Tuple<int, int>> _unreachable = new HashSet<Tuple<int, int>>();
        private readonly Timer _checkTimer;
        private int _checking;
        private int _areaMode;
        private readonly int[] _decodeModes = new int[AREA_COUNT];
        private readonly Dictionary<int, Dictionary<int, string>> _presets = new Dictionary<int, Dictionary<int, string>>();
        private readonly Dictionary<int, string> _cameraTexts = new Dictionary<int, string>();
        private IClient _client;
        private int _selectArea;
        private bool _drawing = true;
        private bool _pcMor;

        /// <summary>Raised when the program closes the live monitor (SvCloseNty).</summary>
        public event EventHandler Closed;

        /// <summary>Raised when the program has connected (Initialize).</summary>
        public event EventHandler Initialized;

        public LiveMonitorService()
        {
            for (int i = 0; i < AREA_COUNT; i++)
            {
                _areas[i] = EmptyArea();
            }
            _checkTimer = new Timer(state => CheckCameras(), null, CHECK_INTERVAL_MS, CHECK_INTERVAL_MS);
        }

        #region Session and exclusion

        public void Initialize()
        {
            IClient client = OperationContext.Current.GetCallbackChannel<IClient>();
            lock (_lock)
            {
                _client = client;
            }
            Initialized?.Invoke(this, EventArgs.Empty);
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

        public void SvEquipExclusionClearNty() { }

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
                _selectArea = data.selectArea;
                _areaMode = data.areaMode;
                _stopped = null;
                for (int i = 0; i < AREA_COUNT; i++)
                {
                    _areas[i] = data.area != null && i < data.area.Count && data.area[i] != null ? data.area[i] : EmptyArea();
                    _layout[i] = new Rectangle(_areas[i].locationX, _areas[i].locationY, _areas[i].width, _areas[i].height);
                }
            }
            CheckSoon();
        }

        public void SvLiveStartNty(SvLiveStartNtyData.LiveType type, SvLiveStartNtyData data)
        {
            lock (_lock)
            {
                if (IsArea(data.selectArea))
                {
                    _selectArea = data.selectArea;
                    ImageAreaInfoData area = _areas[data.selectArea];
                    area.equipmentID = data.equipmentID;
                    area.cameraID = data.cameraID;
                    area.alarmMessage = data.alarmMessage ?? string.Empty;
                    area.type = "NW";
                }
                _stopped = null;
                _drawing = true;
            }
            CheckSoon();
        }

        public void SvLiveAlarmExecNty(SvLiveAlarmExecNtyData data)
        {
            lock (_lock)
            {
                if (IsArea(data.dispScrNo))
                {
                    ImageAreaInfoData area = _areas[data.dispScrNo];
                    area.equipmentID = data.equipmentID;
                    area.cameraID = data.cameraID;
                    area.alarmMessage = data.message ?? string.Empty;
                    area.type = "NW";
                }
            }
            CheckSoon();
        }

        public void SvStopAllAreaNty(int value, bool isClose)
        {
            // a stop-all stops what was shown, whether the monitor closes next (isClose) or shows other cameras
            lock (_lock)
            {
                _stopped = (ImageAreaInfoData[])_areas.Clone();
                for (int i = 0; i < AREA_COUNT; i++)
                {
                    _areas[i] = EmptyArea();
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

        public void SvSelectCamIdNty(SvSelectCamIdNtyData data) { }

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

        public void SvGroupChangeNty(SvGroupChangeNtyData data) { }

        public void SvSetStartGroupNty(SvSetStartGroupNtyData data)
        {
            Callback(c => c.ClGroupChangeNty(new ClGroupChangeNtyData { GroupNo = data.groupId, callControl = data.callControl }));
        }

        public void SvSetStartSequenceNty(SvSetStartSequenceNtyData data)
        {
            Callback(c => c.ClSequenceNty(new ClSequenceNtyData { SequenceSeq = data.sequenceId, callControl = data.callControl }, ClSequenceNtyData.SequenceType.Start));
        }

        public void SvSequenceNty(SvSequenceNtyData data, SvSequenceNtyData.SequenceType type) { }

        public void SvSequenceStateNty(SvSequenceStateNtyData data) { }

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

        public void SvCamZoomNty(SvCamZoomNtyData.ZoomType type, SvCamZoomNtyData data) { }

        public void SvCamFocusNty(SvCamFocusNtyData.FocusType type, SvCamFocusNtyData data) { }

        public void SvCamAutoMoveNty(SvCamAutoMoveNtyData.MoveType type, SvCamAutoMoveNtyData data) { }

        public void SvCamLumiNty(SvCamLumiNtyData.LumiType type, SvCamLumiNtyData data) { }

        public void SvCamAuxNty(SvCamAuxNtyData.AuxType type, SvCamAuxNtyData data) { }

        public void SvCamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType type, SvCamPantiltNtyData data) { }

        public void SvCtrlerPantiltNty(SvCtrlerPantiltNtyData.PantiltType type, SvCtrlerPantiltNtyData data) { }

        public void SvCamSuperdynamicNty(SvCamSuperdynamicNtyData.SuperdynamicType type, SvCamSuperdynamicNtyData data) { }

        public void SvCamAutoBackForcusNty(SvCamAutoBackForcusNtyData data) { }

        public void SvCamCompensationNty(SvCamCompensationNtyData.CompensationType type, SvCamCompensationNtyData data) { }

        public void SvCamPrivacyModeNty(SvCamPrivacyModeNtyData.PrivacyModeType type, SvCamPrivacyModeNtyData data) { }

        public void SvWiperNty(SvWiperNtyData.Type type, SvWiperNtyData data) { }

        public void SvFisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType type, SvFisheyeCtlNtyData data) { }

        public void SvASR500PantiltCloseNty() { }

        public void SvPresetLinkageNty(SvPresetLinkageNtyData data) { }

        public void SvCamDateChangeNty(SvCamDateChangeNtyData data) { }

        public void SvCamDateTimeReq(SvCamDateTimeReqData data) { }

        public void SvSetCipherKeyNty(SvSetCipherKeyNtyData data) { }

        public void SvGetEnhancementNty(SvGetEnhancementNtyData data) { }

        public void SvVisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType type, SvVisibleEnhancementNtyData data) { }

        #endregion

        #region Display, audio and playback settings

        public void SvFullScreenNty(int value) { }

        public void SvCamLayoutNty(int value) { }

        public void SvAreaRefleshNty(bool visible) { }

        public void SvAreaChangeNty() { }

        public void SvSetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType type) { }

        public void SvCloseContextMenuEventNty() { }

        public void SvMenuPanelNty(bool open) { }

        public void SvSetDisplayScaleNty(double scale) { }

        public void SvSetSeqModeNty(int screenMode) { }

        public void SvSetImageInfoDisplayNty(SvSetImageInfoDisplayNtyData data) { }

        public void SvAlarmFrameNty(SvAlarmFrameNtyData data) { }

        public void SvClearFrameNty(SvClearFrameNtyData data) { }

        public void SvCroppingNty(SvCroppingNtyData.CroppingAreaType type, SvCroppingNtyData data) { }

        public void SvMoniCheckNty(SvMoniCheckNtyData.MoniCheckType type, SvMoniCheckNtyData data) { }

        public void SvAvmdCheckNty(SvAvmdCheckNtyData.AvmdType type, SvAvmdCheckNtyData data) { }

        public void SvFaceflameCheckNty(SvFaceflameCheckNtyData data) { }

        public void SvEvmodeCheckNty(SvEvmodeCheckNtyData.EvmodeCheckType type, SvEvmodeCheckNtyData data) { }

        public void SvVideoOffNty(SvVideoOffNtyData.VideoOffType type, SvVideoOffNtyData data) { }

        public void SvVideoClearNty(SvVideoClearNtyData data) { }

        public void SvExtractionAudioNty(SvExtractionAudioNtyData.AudioType type, SvExtractionAudioNtyData data) { }

        public void SvVolumeNty(SvVolumeNtyData.VolumeType type, SvVolumeNtyData data) { }

        public void SvResetSelNty(SvResetSelNtyData.ResetType type, SvResetSelNtyData data) { }

        public void SvSoundNty(SvSoundNtyData.SoundType type, SvSoundNtyData data) { }

        public void SvAudioStopNty(SvAudioStopNtyData.AudioStatus status) { }

        public void SvStillPictureNty(SvStillPictureNtyData.PicutureType type, SvStillPictureNtyData data) { }

        public void SvImageSendNty(SvImageSendNtyData.SendType type) { }

        public void SvAlarmAutoRetNty(SvAlarmAutoRetNtyData data) { }

        public void SvAlarmLinkageNty(int value) { }

        public void SvHealthCheckNty(SvHealthCheckNtyData.HealthCheckSetType type, SvHealthCheckNtyData data) { }

        public void SvForcusCamExistNty(SvForcusCamExistNtyData data) { }

        public void SvFlgDownloadNty(SvFlgDownloadNtyData data) { }

        public void SvHddCommandNty(SvHddCommandNtyData.CommandType type, SvHddCommandNtyData data) { }

        public void SvSdBackupNty(SvSdBackupNtyData data) { }

        public void SvSdRecordingCtlNty(SvSdRecordingCtlNtyData.SdRecordingType type, SvSdRecordingCtlNtyData data) { }

        public void SvEdgeRecordingNty(SvEdgeRecordingNtyData data) { }

        public void SvEdgeRecordingCtlNty(SvEdgeRecordingCtlNtyData data) { }

        public void SvSearchPlayNty(SvSearchPlayNtyData.SearchPlayType type, SvSearchPlayNtyData data) { }

        public void SvPlayTimeNty(SvPlayTimeNtyData data) { }

        public void SvPlayMultiNty(SvPlayMultiNtyData data) { }

        public void SvPlayContinueNty(SvPlayContinueNtyData data) { }

        public void SvDirectFirstPlayNty(SvDirectFirstPlayNtyData data) { }

        public void SvRestartAllAreaNty(SvRestartAllAreaNtyData data)
        {
            lock (_lock)
            {
                _drawing = true;
                if (_stopped != null)
                {
                    Array.Copy(_stopped, _areas, AREA_COUNT);
                    _stopped = null;
                }
            }
            CheckSoon();
        }

        public void SvRestartNogoodNty(SvRestartNogoodNtyData data) { }

        public void SvMoniRestartNty(SvMoniRestartNtyData.RestartType type, SvMoniRestartNtyData data) { }

        #endregion

        /// <summary>
        /// A click in the window at (x, y), whose client area is width x height: the area under it, in the
        /// places the program gave the areas of its layout (SvImageInfoNty, scaled to the window), becomes
        /// the selected area and the program is told (ClAreaSelectNty). Outside every area nothing happens.
        /// </summary>
        public void AreaClick(int x, int y, int width, int height)
        {
            int area;
            int areaMode;
            lock (_lock)
            {
                int right = _layout.Max(r => r.Right);
                int bottom = _layout.Max(r => r.Bottom);
                if (width <= 0 || height <= 0 || right <= 0 || bottom <= 0)
                {
                    return;
                }
                var point = new Point(x * right / width, y * bottom / height);
                area = Array.FindIndex(_layout, r => r.Contains(point));
                if (area < 0)
                {
                    return;
                }
                _selectArea = area;
                areaMode = _areaMode;
            }
            Console.WriteLine("click: area " + area);
            Callback(c => c.ClAreaSelectNty(areaMode, area));
        }

        public void Dispose()
        {
            _checkTimer.Dispose();
        }

        /// <summary>Tries the cameras shown now (they changed) rather than at the next round.</summary>
        private void CheckSoon()
        {
            _checkTimer.Change(0, CHECK_INTERVAL_MS);
        }

        /// <summary>
        /// Tries each camera shown (and each reported down) on its equipment's address and HTTP port and tells the
        /// program of each camera that stopped answering (ERROR, disconnected) or answers again (RECOVER, connected).
        /// </summary>
        private void CheckCameras()
        {
            if (Interlocked.Exchange(ref _checking, 1) == 1)
            {
                return;
            }
            try
            {
                List<Tuple<int, int>> shown;
                lock (_lock)
                {
                    // a camera reported down is tried until it answers again, shown or not
                    shown = _areas.Where(a => a.cameraID != 0).Select(a => Tuple.Create(a.equipmentID, a.cameraID)).Union(_unreachable).ToList();
                }
                var answers = new Dictionary<int, bool?>();
                foreach (Tuple<int, int> camera in shown)
                {
                    bool? answer;
                    if (!answers.TryGetValue(camera.Item1, out answer))
                    {
                        answer = Answers(camera.Item1);
                        answers[camera.Item1] = answer;
                    }
                    bool changed;
                    lock (_lock)
                    {
                        changed = answer == true ? _unreachable.Remove(camera) : answer == false && _unreachable.Add(camera);
                    }
                    if (changed)
                    {
                        NotifyNetworkError(camera.Item1, camera.Item2, answer == true);
                    }
                }
            }
            finally
            {
                Interlocked.Exchange(ref _checking, 0);
            }
        }

        /// <summary>
        /// Whether the equipment answers on its address and HTTP port; null when the database service doesn't
        /// give its address.
        /// </summary>
        private static bool? Answers(int equipmentId)
        {
            EquipmentModel equipment = null;
            try
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipment);
            }
            catch (Exception ex)
            {
                Console.WriteLine("equipment " + equipmentId + " not read from the database service: " + ex.Message);
                return null;
            }
            if (equipment == null)
            {
                return null;
            }
            using (var tcp = new TcpClient())
            {
                try
                {
                    return tcp.ConnectAsync(equipment.IPAddress, equipment.HttpPortNo).Wait(CONNECT_TIMEOUT_MS);
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }

        private void NotifyNetworkError(int equipmentId, int cameraId, bool recovered)
        {
            AsDateTime now = AsDateTime.FromNow();
            var data = new ClNetworkErrorNtyData
            {
                equipmentID = equipmentId,
                cameraId = cameraId,
                messageID = recovered ? "NW_LOG_CAMERAUID_OK" : "NW_LOG_CAMERA_TIMEOUT_ERR",
                networkErrorInfo = recovered ? CONNECT : DISCONNECT,
                occurTime = now.Gmt,
                timeZone = now.TimeZone,
                summertime = now.Summertime,
                appExeState = true
            };
            ClNetworkErrorNtyData.NetworkErrorType type = recovered ? ClNetworkErrorNtyData.NetworkErrorType.RECOVER : ClNetworkErrorNtyData.NetworkErrorType.ERROR;
            Console.WriteLine("network " + type + ": equipment " + equipmentId + " camera " + cameraId);
            Callback(c => c.ClNetworkErrorNty(data, type));
        }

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
