using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Image areas of a tab: the split, the cameras shown in each area, groups and sequences, play, sent to the live monitor.
    /// This piece holds the constructor, the state and the members the other pieces and the tab share.
    /// </summary>
    public partial class DisplayControl
    {
        /// <summary>
        /// Tag number of the 64-screen switch, sent as the audio extraction state when a camera takes the whole screen.
        /// </summary>
        public const int STROKES_SWITCH_64_TAGNO = 64;

        /// <summary>
        /// Command asked of the permission controller to read camera information.
        /// </summary>
        private const string COMMAND_TYPE_CAMERAINFO = "CameraInfo";

        /// <summary>
        /// Most image areas of a screen.
        /// </summary>
        public const int MAX_AREA = 64;

        private static readonly Regex SCREEN_COUNT = new Regex(@"_(\d+)");

        /// <summary>
        /// Creates the image area control of a tab.
        /// </summary>
        public DisplayControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
            PrevAreaMode = ScreenCntToAreaMode(1);
        }

        /// <summary>
        /// Timer of the sequence shown (null: none).
        /// </summary>
        public SequenceTimer SequenceTimer { get; set; }

        /// <summary>
        /// Split shown before the present one.
        /// </summary>
        public AreaModeType PrevAreaMode { get; set; }

        /// <summary>
        /// Connects the control to the tab's live-monitor processes.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
            if (!reboot)
            {
                _G._areaMode = ScreenCntToAreaMode(1);
                _G._selectArea = 0;
            }
        }

        /// <summary>Name of a piece of equipment ("" when unknown).</summary>
        public static string GetEquipmentName(int equipmentId)
        {
            EquipmentModel equipment = ReadEquipment(equipmentId);
            return equipment == null ? string.Empty : equipment.EquipmentName;
        }

        /// <summary>Type of a piece of equipment (0 when unknown).</summary>
        public static int GetEquipmentType(int equipmentId)
        {
            EquipmentModel equipment = ReadEquipment(equipmentId);
            return equipment == null ? 0 : equipment.EquipmentType;
        }

        /// <summary>Channel of a camera (0 when unknown).</summary>
        public static int GetCameraCh(int cameraId)
        {
            CameraModel camera = ReadCamera(cameraId);
            return camera == null ? 0 : camera.ChannelId;
        }

        /// <summary>Name of a camera ("" when unknown).</summary>
        public static string GetCameraName(int cameraId)
        {
            CameraModel camera = ReadCamera(cameraId);
            return camera == null ? string.Empty : camera.CameraName;
        }

        /// <summary>The camera, or null when unknown.</summary>
        public CameraModel GetCameraInfo(int cameraId)
        {
            return ReadCamera(cameraId);
        }

        /// <summary>The equipment, or an empty one when unknown.</summary>
        public EquipmentModel getEquipmentModelInfo(int equipmentId)
        {
            return ReadEquipment(equipmentId) ?? new EquipmentModel();
        }

        /// <summary>Equipment of a camera (0 when unknown).</summary>
        public int GetEquipmentID(int cameraId)
        {
            CameraModel camera = ReadCamera(cameraId);
            return camera == null ? 0 : camera.EquipmentId;
        }

        /// <summary>
        /// Number of screens of a split (the number its name carries; 1 for the single splits).
        /// </summary>
        public int AreaModeToScreenCnt(AreaModeType areaMode)
        {
            return ScreenCount(areaMode);
        }

        /// <summary>
        /// Number of screens of a split (an alias is counted by its SCREEN_* name).
        /// </summary>
        public static int ScreenCount(AreaModeType areaMode)
        {
            string name = Enum.GetNames(typeof(AreaModeType)).FirstOrDefault(n => n.StartsWith("SCREEN_") && Enum.Parse(typeof(AreaModeType), n).Equals(areaMode));
            Match match = SCREEN_COUNT.Match(name ?? areaMode.ToString());
            int count;
            if (match.Success && int.TryParse(match.Groups[1].Value, out count) && count > 0)
            {
                return Math.Min(count, MAX_AREA);
            }
            return 1;
        }

        /// <summary>
        /// The split that shows a number of screens (SCREEN_n; one screen: the single split).
        /// </summary>
        public AreaModeType ScreenCntToAreaMode(int screenCount)
        {
            return ScreenMode(screenCount);
        }

        /// <summary>
        /// The split that shows a number of screens, or the split a layout code (201: 2A ... 701: 7A) names.
        /// </summary>
        public static AreaModeType ScreenMode(int screenCount)
        {
            AreaModeType mode;
            if (screenCount > 1 && Enum.TryParse("SCREEN_" + screenCount, out mode))
            {
                return mode;
            }
            foreach (AreaModeType value in Enum.GetValues(typeof(AreaModeType)))
            {
                if (screenCount > 1 && (ScreenCount(value) == screenCount || (screenCount > 100 && GetScreenCount(ScreenCount(value), value) == screenCount)))
                {
                    return value;
                }
            }
            return AreaModeType.SINGLE_AREA;
        }

        /// <summary>
        /// Area numbers of a split, in screen order (on the 8 x 8 grid of the 64 areas, as the group and HTTP command tables number them).
        /// </summary>
        public List<int> GetLiveIPAreas(AreaModeType areaMode)
        {
            return _G._screenComponent.GetAreaNo(GetScreenCount(ScreenCount(areaMode), areaMode)).Take(ScreenCount(areaMode)).ToList();
        }

        /// <summary>
        /// Keeps the selected area inside the areas of the split.
        /// </summary>
        public void selectAreaNoCheck(AreaModeType areaMode, ref int selectArea)
        {
            if (!GetLiveIPAreas(areaMode).Contains(selectArea))
            {
                selectArea = 0;
            }
        }

        /// <summary>
        /// Area number in the whole screen of an area of one live-monitor process.
        /// </summary>
        /// <param name="areaMode">The split.</param>
        /// <param name="ipIdx">Index of the process.</param>
        /// <param name="childAreaNo">Area number inside the process.</param>
        /// <returns>The area number, or -1 outside the split.</returns>
        public int childAreaNoToFullAreaNo(AreaModeType areaMode, int ipIdx, int childAreaNo)
        {
            int count = ScreenCount(areaMode);
            int full = ipIdx * count + childAreaNo;
            return childAreaNo >= 0 && GetLiveIPAreas(areaMode).Contains(full) ? full : -1;
        }

        /// <summary>
        /// Position in a group's camera list of a screen area.
        /// </summary>
        /// <param name="screenCount">Screens of the group.</param>
        /// <param name="fullAreaNo">Area number in the whole screen.</param>
        /// <param name="areaNo">Area number of each position of the layout.</param>
        /// <param name="existCameraFlag">True when the position is one of the group's screens.</param>
        /// <returns>The position, or -1 when the area is not in the layout.</returns>
        public int fullAreaNoToGroupLayoutNo(int screenCount, int fullAreaNo, int[] areaNo, out bool existCameraFlag)
        {
            existCameraFlag = false;
            if (areaNo == null)
            {
                return -1;
            }
            int position = Array.IndexOf(areaNo, fullAreaNo);
            if (position >= 0)
            {
                existCameraFlag = position < screenCount;
            }
            return position;
        }

        /// <summary>
        /// Stops the timer that holds the controls while a live start is drawn.
        /// </summary>
        public void StopControlTimer()
        {
            if (_controlTimer != null)
            {
                _controlTimer.Stop();
                _controlTimer = null;
            }
        }

        private System.Windows.Threading.DispatcherTimer _controlTimer;

        /// <summary>
        /// Lays the image areas out for the split over the image area of the tab and places the live-monitor windows there.
        /// </summary>
        public void liveMainFormIP_resize()
        {
            if (_owner == null)
            {
                return;
            }
            Action layout = () =>
            {
                int count = ScreenCount(_G._areaMode);
                int columns = (int)Math.Ceiling(Math.Sqrt(count));
                int rows = (int)Math.Ceiling(count / (double)columns);
                List<int> areas = GetLiveIPAreas(_G._areaMode);
                int width;
                int height;
                LiveIpProcessAssistant.GetProcessDisplayArea(Window.GetWindow(_owner), _owner.ImageAreaGrid, out width, out height);
                for (int i = 0; i < _G._areaInfo.Length; i++)
                {
                    int position = areas.IndexOf(i);
                    if (position >= 0)
                    {
                        _G._areaInfo[i].width = width / columns;
                        _G._areaInfo[i].height = height / rows;
                        _G._areaInfo[i].locationX = (position % columns) * (width / columns);
                        _G._areaInfo[i].locationY = (position / columns) * (height / rows);
                    }
                    else
                    {
                        _G._areaInfo[i].width = 0;
                        _G._areaInfo[i].height = 0;
                        _G._areaInfo[i].locationX = 0;
                        _G._areaInfo[i].locationY = 0;
                    }
                }
                if (LiveIP_Assist != null)
                {
                    LiveIP_Assist.ShowChildProcess(Window.GetWindow(_owner), _owner.ImageAreaGrid);
                    if (LiveIP_Assist.WcfCtl != null)
                    {
                        LiveIP_Assist.WcfCtl.AreaChangeNty();
                    }
                }
            };
            if (_owner.Dispatcher.CheckAccess())
            {
                layout();
            }
            else
            {
                _owner.Dispatcher.Invoke(layout);
            }
        }

        /// <summary>
        /// Keeps the split and the selected area and tells the live monitor.
        /// </summary>
        public void ChangeRaiseNumberOfArea(AreaModeType areaMode, int selectArea, ConstantManager.CallControls callControl = ConstantManager.CallControls.None)
        {
            _G._areaMode = areaMode;
            selectAreaNoCheck(areaMode, ref selectArea);
            _G._selectArea = selectArea;
            LiveIP_Assist.WcfCtl.ChangeRaiseNumberOfAreaNty((int)areaMode, selectArea, callControl);
        }

        /// <summary>
        /// The split of the screen changed.
        /// </summary>
        public void imageArea_AreaModeChange(AreaModeType areaMode, ConstantManager.CallControls callControl)
        {
            if (_G._areaMode != areaMode)
            {
                PrevAreaMode = _G._areaMode;
            }
            _G._areaMode = areaMode;
            selectAreaNoCheck(areaMode, ref _G._selectArea);
            _G._singleAreaMode = ScreenCount(areaMode) == 1;
            LiveIP_Assist.WcfCtl.ChangeRaiseNumberOfAreaNty((int)areaMode, _G._selectArea, callControl);
        }

        /// <summary>
        /// An area was selected: the live monitor is told which camera is selected.
        /// </summary>
        public void imageArea_AreaClick()
        {
            ImageInfo info = _G._areaInfo[_G._selectArea].imageInfo;
            LiveIP_Assist.WcfCtl.ChangeSelectAreaNty(info.cameraID);
        }

        /// <summary>
        /// Continues the play of the recorder after the camera of the selected area changed.
        /// </summary>
        public void PlayContinue(int equipmentId)
        {
            LiveIP_Assist.WcfCtl.PlayContinueNty(equipmentId, (int)_G.PlayState, 1);
        }

        /// <summary>
        /// Asks, on a thread of its own, the recorder of the selected area's camera what the camera recorded between two
        /// times, and shows it on the time line of the tab.
        /// </summary>
        public void StartTimeLineDataGetThread(DateTime from, DateTime to)
        {
            APLog.Print("DisplayControl", APLog.LogLevel.Debug, "StartTimeLineDataGetThread() " + from + " - " + to);
            ImageInfo info = _G._areaInfo[_G._selectArea].imageInfo;
            int equipmentId = info.equipmentID;
            int cameraCh = info.cameraCH;
            Task.Run(() =>
            {
                List<Tuple<DateTime, DateTime>> periods = FW.Equipments.EquipmentManager.Instance.GetRecordedPeriods(equipmentId, cameraCh, from, to);
                _owner.Dispatcher.BeginInvoke(new Action(() => _owner.TimeLine.SetRecordings(periods)));
            });
        }

        /// <summary>
        /// Changes the split.
        /// </summary>
        public void mnuStrokesSwitch(AreaModeType areaMode, ConstantManager.CallControls callControl)
        {
            mnuStrokesSwitch(areaMode, callControl, true, false);
        }

        /// <summary>
        /// Changes the split and sends the cameras of its areas to the live monitor.
        /// </summary>
        /// <param name="areaMode">The split.</param>
        /// <param name="callControl">Who asked.</param>
        /// <param name="notify">True to send the areas to the live monitor.</param>
        /// <param name="keepSelect">True to keep the selected area as it is.</param>
        public void mnuStrokesSwitch(AreaModeType areaMode, ConstantManager.CallControls callControl, bool notify, bool keepSelect)
        {
            imageArea_AreaModeChange(areaMode, callControl);
            if (!keepSelect)
            {
                selectAreaNoCheck(areaMode, ref _G._selectArea);
            }
            liveMainFormIP_resize();
            if (notify)
            {
                SendImageInfo();
            }
        }

        /// <summary>
        /// Changes the split and puts the given cameras in its areas.
        /// </summary>
        public void mnuStrokesSwitchEx(SvImageInfoNtyData imageInfo, ConstantManager.CallControls callControl)
        {
            AreaModeType areaMode = ScreenMode(imageInfo.areaMode);
            imageArea_AreaModeChange(areaMode, callControl);
            for (int i = 0; i < _G._areaInfo.Length; i++)
            {
                ImageAreaInfoData area = imageInfo.area != null && i < imageInfo.area.Count ? imageInfo.area[i] : null;
                SetAreaCamera(i, area == null ? 0 : area.equipmentID, area == null ? 0 : area.cameraID);
            }
            liveMainFormIP_resize();
            SendImageInfo();
        }

        /// <summary>
        /// Shows the camera group of the given number.
        /// </summary>
        public void StartLiveForGroup(int groupSeq, ConstantManager.CallControls callControl)
        {
            AsmTreeViewModel item = _owner.GetGroupTreeViewItem(_owner.GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, groupSeq);
            if (item != null && item.GroupInfo != null)
            {
                StartGroupLive(item.GroupInfo, true, callControl);
            }
        }

        /// <summary>
        /// Shows the cameras of a camera group in the areas of its split.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="notify">True to tell the live monitor the group changed.</param>
        /// <param name="callControl">Who asked.</param>
        public void StartGroupLive(CameraGroupModel group, bool notify, ConstantManager.CallControls callControl)
        {
            if (group == null)
            {
                return;
            }
            int screens = LayoutAssistant.GetScreenCount(group.ScreenCount);
            AreaModeType areaMode = ScreenMode(screens);
            // a group of a split layout (201: 2A ... 701: 7A) is shown in that split
            foreach (AreaModeType layout in Enum.GetValues(typeof(AreaModeType)))
            {
                if (group.ScreenCount > 100 && GetScreenCount(ScreenCount(layout), layout) == group.ScreenCount)
                {
                    areaMode = layout;
                    screens = ScreenCount(layout);
                }
            }
            imageArea_AreaModeChange(areaMode, callControl);
            List<int> areas = GetLiveIPAreas(areaMode);
            for (int i = 0; i < _G._areaInfo.Length; i++)
            {
                SetAreaCamera(i, 0, 0);
            }
            for (int i = 0; i < group.CameraGroupData.Count; i++)
            {
                CameraGroupDataModel data = group.CameraGroupData[i];
                int position = data.AreaNo >= 1 && data.AreaNo <= screens ? data.AreaNo - 1 : i;
                if (position < areas.Count)
                {
                    SetAreaCamera(areas[position], data.EquipmentId, data.CameraId);
                }
            }
            _G._lastGroupID = group.GroupSeq;
            _G._selectArea = 0;
            liveMainFormIP_resize();
            if (notify)
            {
                LiveIP_Assist.WcfCtl.GroupChangeNty(group.GroupSeq);
            }
            SendImageInfo();
        }

        /// <summary>
        /// Starts a sequence: its groups are shown one after the other.
        /// </summary>
        public void StartSequence(SequenceListModel sequence, int intervalSeconds, ConstantManager.CallControls callControl, bool notify = true)
        {
            if (SequenceTimer != null)
            {
                SequenceTimer.Stop();
            }
            SequenceTimer = new SequenceTimer(sequence.SeqCameraGroupData, intervalSeconds, group => StartGroupLive(group, false, callControl));
            SequenceTimer.ShowNextGroup(false);
            SequenceTimer.Start();
            if (notify)
            {
                LiveIP_Assist.WcfCtl.SequenceStateNty(true);
            }
        }

        /// <summary>
        /// Leaves the full screen of the sequence.
        /// </summary>
        public void FullScreenFormHide()
        {
            if (_G._flgFullScreenForm)
            {
                _G._flgFullScreenForm = false;
                _owner.SetMasterWindowFullScreen(false);
            }
        }

        /// <summary>
        /// Ends the play of recordings and goes back to live images.
        /// </summary>
        public void StopPlay()
        {
            LiveIP_Assist.WcfCtl.HddCommandNty(SvHddCommandNtyData.CommandType.STOP, IntPtr.Zero);
            LiveIP_Assist.WcfCtl.RestartAllAreaNty((int)PlayStateType.Live);
            _G.PlayState = PlayStateType.Stop;
        }

        /// <summary>
        /// Clears the cameras of all areas.
        /// </summary>
        public void ClearImageArea()
        {
            for (int i = 0; i < _G._areaInfo.Length; i++)
            {
                SetAreaCamera(i, 0, 0);
            }
            LiveIP_Assist.WcfCtl.ImageAreaClearNty();
            _G.PlayState = PlayStateType.STOP;
        }

        /// <summary>
        /// Plays the recording of the selected area from a date and time (SD recording when the SD box is checked).
        /// </summary>
        /// <param name="playDate">Local time to play from.</param>
        /// <param name="externalCommand">True when an external command asked.</param>
        public void DatePlayCommand(DateTime playDate, bool externalCommand)
        {
            ImageInfo info = _G._areaInfo[_G._selectArea].imageInfo;
            if (info.cameraID == 0)
            {
                return;
            }
            var time = FW.Equipments.EquipmentManager.ToAsDateTime(info.equipmentID, playDate);
            _G._playTime = time;
            if (_owner.SdPlayCheckBox.IsChecked == true)
            {
                _owner.sdControl.EdgeRecording(info, time, Logic.Equipments.SdSearchStatus.TIME, null);
            }
            else
            {
                var data = new SvSearchPlayNtyData();
                data.searchTime = time.Gmt;
                data.sdSearchStatus = (int)Logic.Equipments.SdSearchStatus.NONE;
                _G.PlayState = PlayStateType.HDD;
                LiveIP_Assist.WcfCtl.SearchPlayNty(SvSearchPlayNtyData.SearchPlayType.AH_SEARCHPLAY_HDD_START, data);
            }
            LiveIP_Assist.WcfCtl.AreaImageNty(true);
            if (!externalCommand)
            {
                Controllers.CommonControlEvent.OperationLogWriterLap("OPE_LOG_PLAY_CLICK_DATE_PLAY", info.equipmentID, info.cameraID, _G._flgFullScreenForm, false, false);
            }
        }

        /// <summary>
        /// Shows or hides the cropping frames of the images.
        /// </summary>
        /// <param name="mode">0: hidden, otherwise shown.</param>
        public void CroppingRectDisplayMode(int mode)
        {
            LiveIP_Assist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.RECT_DISPLAY, mode.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        internal void SetAreaCamera(int area, int equipmentId, int cameraId)
        {
            _G._areaInfo[area].imageInfo.equipmentID = equipmentId;
            _G._areaInfo[area].imageInfo.cameraID = cameraId;
            _G._areaInfo[area].imageInfo.equipmentName = equipmentId == 0 ? string.Empty : GetEquipmentName(equipmentId);
            _G._areaInfo[area].imageInfo.equipmentType = equipmentId == 0 ? 0 : GetEquipmentType(equipmentId);
            _G._areaInfo[area].imageInfo.cameraCH = cameraId == 0 ? 0 : GetCameraCh(cameraId);
            _G._areaInfo[area].imageInfo.cameraName = cameraId == 0 ? string.Empty : GetCameraName(cameraId);
            _G._areaInfo[area].imageInfo.type = "NW";
            _G._areaInfo[area].imageInfo.getTarget = 0;
        }

        internal void SendImageInfo()
        {
            var areas = new List<ImageAreaInfoData>();
            for (int i = 0; i < _G._areaInfo.Length; i++)
            {
                var data = new ImageAreaInfoData();
                data.width = _G._areaInfo[i].width;
                data.height = _G._areaInfo[i].height;
                data.locationX = _G._areaInfo[i].locationX;
                data.locationY = _G._areaInfo[i].locationY;
                data.equipmentID = _G._areaInfo[i].imageInfo.equipmentID;
                data.cameraID = _G._areaInfo[i].imageInfo.cameraID;
                data.getTarget = _G._areaInfo[i].imageInfo.getTarget;
                data.type = _G._areaInfo[i].imageInfo.type;
                data.alarmMessage = _G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage;
                areas.Add(data);
            }
            var info = new SvImageInfoNtyData();
            info.areaMode = (int)_G._areaMode;
            info.selectArea = _G._selectArea;
            info.area = areas;
            AsmMutex.WaitMutex(AsmMutex.MutexMessage);
            try
            {
                LiveIP_Assist.WcfCtl.StopAllAreaNty(0);
                LiveIP_Assist.WcfCtl.ImageInfoNty(info);
            }
            finally
            {
                AsmMutex.ReleaseMutex(AsmMutex.MutexMessage);
            }
            LiveIP_Assist.WcfCtl.AreaRefleshNty(true);
        }

        private static EquipmentModel ReadEquipment(int equipmentId)
        {
            EquipmentModel equipment = null;
            if (equipmentId == 0 || ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipment) != 0)
            {
                return null;
            }
            return equipment;
        }

        private static CameraModel ReadCamera(int cameraId)
        {
            CameraModel camera = null;
            if (cameraId == 0 || ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref camera) != 0)
            {
                return null;
            }
            return camera;
        }
    }
}
