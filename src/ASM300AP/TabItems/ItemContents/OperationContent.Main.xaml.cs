using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Content of the operation tab and of the live tabs: the menu panel (devices, groups, sequences, quick play, search,
    /// download, logs), the live-monitor image area and the control panel. This piece holds the state, the constructor and
    /// the members the other pieces share.
    /// </summary>
    public partial class OperationContent
    {
        /// <summary>
        /// Form name written in the operation log of the live tabs.
        /// </summary>
        public const string OPELOG_FORM_LIVE = "OPE_LOG_FORMNAME_LIVE";

        /// <summary>
        /// Interval of the status timer (date and time, recorder state) in milliseconds.
        /// </summary>
        public const int STATUS_TIMER_INTERVAL = 1000;

        /// <summary>
        /// Interval of the error log timer in milliseconds.
        /// </summary>
        public const int LOG_TIMER_INTERVAL = 5000;

        /// <summary>
        /// Sequence intervals offered, in seconds.
        /// </summary>
        public static readonly int[] SEQUENCE_INTERVALS = { 3, 5, 10, 15, 20, 30, 60 };

        private const double ANIMATION_SECONDS = 0.3;

        private LiveIpProcessAssistant _liveIP_Assist;
        private CommonControl _commonControl;
        private HddControl _hddControl;
        private CameraControl _cameraControl;
        private SdControl _sdControl;
        private MorControl _morControl;
        private VisibilityEnhancementControl _visibilityEnhancementControl;
        private UserLevelResourceControl _userLevelResourceControl;
        private DownloadCommonControl _downloadCommonControl;
        private EquipmentContextMenuControl _equipmentContextMenuControl;
        private Timer.LiveIpLifeCheckTimer _liveIpLifeCheckTimer;

        private TabNameType _tabName = TabNameType.NO;
        /// <summary>
        /// -1 until the tab is assigned; 0 is the operation tab and 1-4 are the live tabs.
        /// </summary>
        private int _tabGrpId = -1;
        private SharedMemoryName _memName = SharedMemoryName.LiveMain;

        private bool _isMenuOpen = true;
        private bool _isControlOpen = true;
        private bool _isCameraSettingOpen;
        private bool _isMicSettingOpen;
        private GridLength _fromMenuWidth;
        private GridLength _toMenuWidth;
        private GridLength _fromControlHeight;
        private GridLength _toControlHeight;
        /// <summary>
        /// Opening eases out and closing eases in, both over ANIMATION_SECONDS.
        /// </summary>
        private readonly IEasingFunction _easeOpen = new CubicEase { EasingMode = EasingMode.EaseOut };
        private readonly IEasingFunction _easeClose = new CubicEase { EasingMode = EasingMode.EaseIn };
        private readonly Duration _duration = new Duration(TimeSpan.FromSeconds(ANIMATION_SECONDS));

        private bool _mnuAvmdFrame_Checked;
        private bool _mnuAvmdFrame2_Checked;
        private bool _mnuAvmdTraceLine_Checked;
        private bool _mnuExtractionAudio_Checked;

        private bool _groupStatus;
        private bool _sequenceStatus;
        /// <summary>
        /// -1 means no group or sequence is shown.
        /// </summary>
        private int _groupSeq = -1;
        private int _sequenceSeq = -1;
        private bool _fullStatus;
        private bool _bWaitStartLive;
        private Window _faceMonitor;
        private SvSetImageInfoDisplayNtyData _imageInfoDisplay;

        /// <summary>
        /// True while the second SD search result is shown.
        /// </summary>
        public bool _secondSdSearch;

        /// <summary>
        /// Creates the content of a tab.
        /// </summary>
        public OperationContent()
        {
            InitializeComponent();

            // The shared data is created first because every control below is built on it.
            // _downloadCommonControl must exist before FillDateTimeComboBoxes, which calls it. The
            // timers are only created and wired up here; nothing in this constructor starts them.
            _commonData = new OperationContentData();
            _displayControl = new DisplayControl(this, _commonData);
            _cu950Control = new CU950Control(this, _commonData);
            _commonControl = new CommonControl(this, _commonData);
            _hddControl = new HddControl(this, _commonData);
            _cameraControl = new CameraControl(this, _commonData);
            _sdControl = new SdControl(this, _commonData);
            _morControl = new MorControl(this, _commonData);
            _visibilityEnhancementControl = new VisibilityEnhancementControl(this, _commonData);
            _userLevelResourceControl = new UserLevelResourceControl(this);
            _downloadCommonControl = new DownloadCommonControl(this);
            _equipmentContextMenuControl = new EquipmentContextMenuControl(this);

            StatusTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(STATUS_TIMER_INTERVAL) };
            StatusTimer.Tick += StatusTimer_Tick;
            LogTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(LOG_TIMER_INTERVAL) };
            LogTimer.Tick += LogTimer_Tick;

            IsShown = true;
            DownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            StillPicturePath = DownloadPath;
            GraphPath = DownloadPath;

            SetDeviceTree();
            FillDateTimeComboBoxes();
            FillSequenceIntervals();
            _fromMenuWidth = MenuPanel.Width;
            _fromControlHeight = ControlPanel.Height;
            // Both control heights start at the current height, so the panel's open and closed
            // sizes match until they are changed.
            _toControlHeight = ControlPanel.Height;
            ControlSepalator.ChangeAllow(_isControlOpen);
            MenuSepalator.ChangeAllow(_isMenuOpen);
        }

        /// <summary>
        /// Which kind of tab this content is in.
        /// </summary>
        public TabNameType TabName
        {
            get { return _tabName; }
        }

        /// <summary>
        /// Tab group id (0: operation tab, 1-4: live tabs).
        /// </summary>
        public int TabId
        {
            get { return _tabGrpId; }
        }

        /// <summary>
        /// The live-monitor process assistant of the tab.
        /// </summary>
        public LiveIpProcessAssistant LiveIPAssist
        {
            get { return _liveIP_Assist; }
        }

        /// <summary>Image area control.</summary>
        public DisplayControl displayControl
        {
            get { return _displayControl; }
        }

        /// <summary>CU950 controller operations.</summary>
        public CU950Control cu950Control
        {
            get { return _cu950Control; }
        }

        /// <summary>Shared operations.</summary>
        public CommonControl commonControl
        {
            get { return _commonControl; }
        }

        /// <summary>Recording play operations.</summary>
        public HddControl hddControl
        {
            get { return _hddControl; }
        }

        /// <summary>Camera operations.</summary>
        public CameraControl cameraControl
        {
            get { return _cameraControl; }
        }

        /// <summary>SD recording play operations.</summary>
        public SdControl sdControl
        {
            get { return _sdControl; }
        }

        /// <summary>PC MOR operations.</summary>
        public MorControl morControl
        {
            get { return _morControl; }
        }

        /// <summary>Panels shown by user level.</summary>
        public UserLevelResourceControl userLevelResourceControl
        {
            get { return _userLevelResourceControl; }
        }

        /// <summary>Recording download.</summary>
        public DownloadCommonControl DownloadCommonControl
        {
            get { return _downloadCommonControl; }
        }

        /// <summary>Context menu of the device tree.</summary>
        public EquipmentContextMenuControl EquipmentContextMenuControl
        {
            get { return _equipmentContextMenuControl; }
        }

        /// <summary>The report entry form while it is open.</summary>
        public FromMain.ReportEntryForm ReportEntryForm
        {
            get { return _reportEntryForm; }
        }

        /// <summary>The reporting window while it is open.</summary>
        public ReportingWindow ReportingWindow
        {
            get { return _reportingWindow; }
        }

        /// <summary>The POS list while it is open.</summary>
        public FromMain.PosListControl PosControl
        {
            get { return _posControl; }
        }

        /// <summary>The PC MOR rectangle editor while it is open.</summary>
        public Parts.MORDisplayPart PcMorRectEditControl
        {
            get { return _pcMorRectEditControl; }
        }

        /// <summary>The face monitor window while it is open.</summary>
        public Window FaceMonitor
        {
            get { return _faceMonitor; }
        }

        /// <summary>Timer of the status display (operation tab).</summary>
        public DispatcherTimer StatusTimer { get; private set; }

        /// <summary>Timer of the error log display (operation tab).</summary>
        public DispatcherTimer LogTimer { get; private set; }

        /// <summary>True once the live-monitor processes of the tab run.</summary>
        public bool IsLiveIpCreated { get; set; }

        /// <summary>True while the tab is open.</summary>
        public bool IsShown { get; set; }

        /// <summary>
        /// Starts the live monitors of a tab with no slot chosen (the operation tab, or the first free live slot).
        /// </summary>
        /// <param name="tabName">Kind of the tab.</param>
        /// <param name="reboot">True when the monitors are started again after ending.</param>
        public void CreateLiveIP(TabNameType tabName, bool reboot)
        {
            // -1 means no slot is chosen.
            CreateLiveIP(tabName, reboot, -1);
        }

        /// <summary>True while the tab is the selected one.</summary>
        public bool TabSelected { get; set; }

        /// <summary>True while the second SD search result is shown.</summary>
        public bool SwitchSdResultSecound { get; set; }

        /// <summary>Folder recordings were last downloaded to.</summary>
        public string DownloadPath { get; set; }

        /// <summary>Folder still pictures were last saved to.</summary>
        public string StillPicturePath { get; set; }

        /// <summary>Folder log graphs were last saved to.</summary>
        public string GraphPath { get; set; }

        /// <summary>
        /// How the live monitor shows image information; setting it sends it to the live monitor.
        /// </summary>
        public SvSetImageInfoDisplayNtyData ImageInfoDisplay
        {
            get { return _imageInfoDisplay; }
            set
            {
                _imageInfoDisplay = value;
                // The value is always stored, but it is sent only when there is a live monitor
                // connection to take it; a null value is stored and never sent.
                if (value != null && _liveIP_Assist != null && _liveIP_Assist.WcfCtl != null)
                {
                    _liveIP_Assist.WcfCtl.SetImageInfoDisplayNty(value);
                }
            }
        }

        /// <summary>
        /// The tab item the element is in.
        /// </summary>
        /// <param name="element">An element of the tab.</param>
        /// <returns>The tab item, or null.</returns>
        public static TabItem GetParentTabItem(FrameworkElement element)
        {
            // The logical parent is tried first and the visual parent only when there is none. The
            // walk stops at the nearest TabItem and returns null for a null element or when none
            // is found.
            DependencyObject current = element;
            while (current != null)
            {
                var item = current as TabItem;
                if (item != null)
                {
                    return item;
                }
                DependencyObject parent = LogicalTreeHelper.GetParent(current);
                current = parent ?? VisualTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// The group tree item of a group.
        /// </summary>
        public AsmTreeViewModel GetGroupTreeViewItem(IEnumerable<AsmTreeViewModel> items, int groupSeq)
        {
            return FindTreeItem(items, m => m.GroupInfo != null && m.GroupInfo.GroupSeq == groupSeq);
        }

        /// <summary>
        /// The sequence tree item of a sequence.
        /// </summary>
        public AsmTreeViewModel GetSequenceTreeViewItem(IEnumerable<AsmTreeViewModel> items, int sequenceSeq)
        {
            return FindTreeItem(items, m => m.SequenceInfo != null && m.SequenceInfo.SequenceSeq == sequenceSeq);
        }

        /// <summary>
        /// The item of a sequence in the tab's sequence tree.
        /// </summary>
        public AsmTreeViewModel GetSequenceTreeViewItem(int sequenceSeq)
        {
            return GetSequenceTreeViewItem(SequenceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, sequenceSeq);
        }

        private static AsmTreeViewModel FindTreeItem(IEnumerable<AsmTreeViewModel> items, Func<AsmTreeViewModel, bool> match)
        {
            // The search is depth-first: a parent is tested before its children, and the first
            // match wins. A null child collection ends that branch.
            if (items == null)
            {
                return null;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if (match(item))
                {
                    return item;
                }
                AsmTreeViewModel found = FindTreeItem(item.Items, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the camera groups the user may see into the group tree.
        /// </summary>
        public void SetGroupTree()
        {
            GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupCameraTreeViewItems(_commonData._operationMaxScreenNumber,
                ResourceAssistant.GetMiddleFontSize(), GroupListBoxItem_PreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// Reads the sequences the user may see into the sequence tree.
        /// </summary>
        public void SetSequenceTree()
        {
            SequenceTreeView.ItemsSource = TreeViewItemAssistant.GetSequenceTreeViewItems(ResourceAssistant.GetMiddleFontSize(),
                SequenceListBoxItem_PreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// A camera group was clicked: its cameras are shown.
        /// </summary>
        /// <param name="sender">The group tree item.</param>
        /// <param name="e">The click (null when called from code).</param>
        public void GroupListBoxItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            var model = sender as AsmTreeViewModel;
            if (model == null || model.GroupInfo == null || _liveIP_Assist == null)
            {
                return;
            }
            _groupStatus = true;
            _sequenceStatus = false;
            _groupSeq = model.GroupInfo.GroupSeq;
            _sequenceSeq = -1;
            // A running sequence is stopped and the live monitor told so before the group starts.
            // The live monitor is sent SequenceStateNty(false) only when a sequence timer was
            // actually running.
            if (_displayControl.SequenceTimer != null)
            {
                _displayControl.SequenceTimer.Stop();
                _displayControl.SequenceTimer = null;
                _liveIP_Assist.WcfCtl.SequenceStateNty(false);
            }
            // The shared data marks "no sequence" with 0, while the _sequenceSeq field uses -1.
            _commonData.GroupSeq = model.GroupInfo.GroupSeq;
            _commonData.SequenceSeq = 0;
            _liveIP_Assist.WcfCtl.GroupChangeNty(model.GroupInfo.GroupSeq);
            _displayControl.StartGroupLive(model.GroupInfo, true, ConstantManager.CallControls.Ope);
            CommonControlEvent.OperationLogWriterLap("OPE_LOG_GROUP_CLICK_GROUP", false, false, false, _commonData);
        }

        /// <summary>
        /// A sequence was clicked: the sequence starts.
        /// </summary>
        /// <param name="sender">The sequence tree item.</param>
        /// <param name="e">The click (null when called from code).</param>
        public void SequenceListBoxItem_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            var model = sender as AsmTreeViewModel;
            if (model == null || model.SequenceInfo == null || _liveIP_Assist == null)
            {
                return;
            }
            _groupStatus = false;
            _groupSeq = -1;
            _sequenceStatus = true;
            _sequenceSeq = model.SequenceInfo.SequenceSeq;
            // The interval is read from the tab's own combo box before the sequence starts. The
            // live monitor is told the state and the start only after StartSequence.
            int interval = GetSequenceInterval();
            _commonData.SequenceSeq = model.SequenceInfo.SequenceSeq;
            _commonData.SequenceInterval = interval;
            _commonData.GroupSeq = 0;
            _displayControl.StartSequence(model.SequenceInfo, interval, ConstantManager.CallControls.Ope);
            _liveIP_Assist.WcfCtl.SequenceStateNty(true);
            _liveIP_Assist.WcfCtl.SequenceNty(SvSequenceNtyData.SequenceType.Start, model.SequenceInfo.SequenceSeq);
            CommonControlEvent.OperationLogWriterLap("OPE_LOG_SEQ_CLICK_SEQ_START", false, false, false, _commonData);
        }

        /// <summary>
        /// Sequence interval chosen for the tab, in seconds.
        /// </summary>
        public int GetSequenceInterval()
        {
            ComboBox box = SequenceIntervalComboBox;
            // Tab ids other than the four live tabs, including -1 before a tab is assigned, read
            // the operation tab's box.
            switch (_tabGrpId)
            {
                case (int)TabIdKind.TabGrpLive1:
                    box = SequenceIntervalComboBoxLive1;
                    break;
                case (int)TabIdKind.TabGrpLive2:
                    box = SequenceIntervalComboBoxLive2;
                    break;
                case (int)TabIdKind.TabGrpLive3:
                    box = SequenceIntervalComboBoxLive3;
                    break;
                case (int)TabIdKind.TabGrpLive4:
                    box = SequenceIntervalComboBoxLive4;
                    break;
            }
            // Falls back to the first interval, 3 s, whenever the selected value is not an int,
            // for example when nothing is selected.
            return box.SelectedValue is int ? (int)box.SelectedValue : SEQUENCE_INTERVALS[0];
        }

        /// <summary>
        /// Shows what the tab shows at start: the start group or sequence of the settings. The operation tab of a user
        /// who starts on a sequence keeps it as the tab's start sequence and plays it.
        /// </summary>
        public void SetStartMonitor()
        {
            UserDataModel user = null;
            // The user record is only read for the operation tab, and user is only dereferenced
            // when GetUserInfo returned 0. The && chain keeps that order.
            if (_tabName == TabNameType.OPE
                && ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user) == 0
                && user.StartMonitorStatus == 1 && user.StartMonitorSequence != 0)
            {
                _commonData._startSequenceSeq = user.StartMonitorSequence;
                StartMonitorSequence();
                // starting the sequence stops the expiry watch, which watches the trial licence: it goes on watching
                ((MasterWindow)Application.Current.MainWindow).ExpirationTimer.ExpirationStart(DateTime.Now);
                return;
            }
            StartMonitor();
        }

        /// <summary>
        /// Start in the HS mode: the cameras and the play time kept at the last end are shown again, otherwise the start group.
        /// </summary>
        public void HSBCStartMonitor()
        {
            // The saved play time is only used when the saved cameras could be shown again.
            // Otherwise the tab falls back to the normal start group or sequence.
            if (!StartMonitorCameraHsMode())
            {
                SetStartMonitor();
                return;
            }
            if (!string.IsNullOrEmpty(RegistryAssistant.Instance.OpeData.HsOpePlayTime))
            {
                StartGotoDateHsMode(SdPlayCheckBox.IsChecked == true);
            }
        }

        /// <summary>
        /// Shows the recording play panel only while a recorder camera is selected (on the dispatcher of the content).
        /// </summary>
        public void DisplayPartialHddPanel()
        {
            if (_commonData == null)
            {
                return;
            }
            // Callers may be on other threads. The call is queued on the content's dispatcher,
            // which returns before the panels change.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(DisplayPartialHddPanel));
                return;
            }
            // A camera id of 0 marks an empty area, and then the whole recording play panel is
            // hidden.
            int cameraId = _commonData._areaInfo[_commonData._selectArea].imageInfo.cameraID;
            if (cameraId != 0)
            {
                SetHddPanelVisibility(cameraId);
            }
            else
            {
                SetVisibilityAll(ManualAlarmGrid, Visibility.Hidden);
                SetVisibilityAll(HdTextGrid, Visibility.Hidden);
                SetVisibilityAll(HdPlaySpeedGrid, Visibility.Hidden);
                HddRecBorder.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sends the audio extraction menu state to the live monitor.
        /// </summary>
        public void mnuExtractionAudioMode()
        {
            _liveIP_Assist.WcfCtl.ExtractionAudioNty(
                _mnuExtractionAudio_Checked ? SvExtractionAudioNtyData.AudioType.LiveAudio : SvExtractionAudioNtyData.AudioType.EXTRACTION_AUDIO_DOWN, "");
        }

        /// <summary>
        /// The screen split changed: the display control lays the areas out again.
        /// </summary>
        public void imageArea_AreaModeChange(AreaModeType areaMode, ConstantManager.CallControls callControl)
        {
            _displayControl.imageArea_AreaModeChange(areaMode, callControl);
            DisplayPartialHddPanel();
        }

        /// <summary>
        /// An image area was selected: the name line and the panels follow the selected camera.
        /// </summary>
        public void imageArea_AreaClick()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(imageArea_AreaClick));
                return;
            }
            _displayControl.imageArea_AreaClick();
            ImageInfo info = _commonData._areaInfo[_commonData._selectArea].imageInfo;
            RecorderAndCamNameTextBlock.Text = info.cameraID == 0 ? " " : info.equipmentName + " " + info.cameraName;
            DisplayPartialHddPanel();
        }

        /// <summary>
        /// Prefixes the panel headers with the name of a live tab.
        /// </summary>
        /// <param name="tabGrpId">Tab group id.</param>
        public void SetExpanderGroupName(int tabGrpId)
        {
            // Tab id 2 gives the live tab name followed by "2 " in front of each header, while tab
            // ids 0 or below get no prefix. Only the combo box of the tab's own id is shown, so
            // ids above 4 show none.
            string prefix = tabGrpId > 0 ? TabNameExt.DisplayName(TabNameType.LIVE) + tabGrpId.ToString(CultureInfo.InvariantCulture) + " " : string.Empty;
            GroupExpander.Header = prefix + Properties.Resources.OPERATION_CONTENT_GROUP;
            SequenceExpander.Header = prefix + Properties.Resources.OPERATION_CONTENT_SEQUENCE;
            SequenceIntervalComboBox.Visibility = tabGrpId <= 0 ? Visibility.Visible : Visibility.Collapsed;
            SequenceIntervalComboBoxLive1.Visibility = tabGrpId == 1 ? Visibility.Visible : Visibility.Collapsed;
            SequenceIntervalComboBoxLive2.Visibility = tabGrpId == 2 ? Visibility.Visible : Visibility.Collapsed;
            SequenceIntervalComboBoxLive3.Visibility = tabGrpId == 3 ? Visibility.Visible : Visibility.Collapsed;
            SequenceIntervalComboBoxLive4.Visibility = tabGrpId == 4 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the tool bar buttons of the tab kind.
        /// </summary>
        /// <param name="tabName">Kind of tab.</param>
        /// <param name="type">Setting that made the tool bar be set up.</param>
        /// <param name="clear">True to clear the image areas.</param>
        public void InitializeToolbar(TabNameType tabName, SettingsType type, bool clear)
        {
            // The list is cleared first so that repeated calls do not add the screen counts twice.
            // Each Tag holds the count as an int, which ToolBarListBox_SelectionChanged casts
            // back.
            ToolBarListBox.Items.Clear();
            foreach (int screens in new[] { 1, 4, 9, 16 })
            {
                ToolBarListBox.Items.Add(new ListBoxItem { Content = screens.ToString(CultureInfo.InvariantCulture), Tag = screens });
            }
            ToolBarGrid.Visibility = tabName == TabNameType.OPE ? Visibility.Visible : Visibility.Collapsed;
            // The outside interface is set up only once, for the operation tab, while no HTTP
            // command handler exists yet.
            if (tabName == TabNameType.OPE && _hclHttpCommand == null)
            {
                SetOutSideInterface();
            }
            if (clear)
            {
                // Areas are emptied by setting their ids to 0, the same value that
                // DisplayPartialHddPanel and imageArea_AreaClick treat as "no camera".
                for (int i = 0; i < _commonData._areaInfo.Length; i++)
                {
                    _commonData._areaInfo[i].imageInfo.equipmentID = 0;
                    _commonData._areaInfo[i].imageInfo.cameraID = 0;
                }
            }
        }

        /// <summary>
        /// The live-monitor processes of a live tab started again: the tab's settings and cameras are sent to them.
        /// </summary>
        /// <param name="maxScreen">Most screens of the tab.</param>
        public void ResetLiveIpForLive(int maxScreen)
        {
            // The work is handed to WcfCtl as a deferred action rather than run here. Inside it,
            // the settings go out first, the split is then checked against maxScreen, and only
            // then the layout is resized and the cameras are sent. If SendImageInfo ran before the
            // reset, area ids would be sent that the new layout no longer has. For example, a
            // 16-area split with maxScreen 9 goes back to one empty area.
            Action action = () =>
            {
                _liveIP_Assist.WcfCtl.AreaImageNty(false);
                _liveIP_Assist.WcfCtl.VolumeNty(SvVolumeNtyData.VolumeType.AUDIO, _commonData._volume);
                _liveIP_Assist.WcfCtl.AvmdCheckNty(SvAvmdCheckNtyData.AvmdType.AVMD_FRAME, _commonData._avmdFrameValid);
                _liveIP_Assist.WcfCtl.ResetSelNty(SvResetSelNtyData.ResetType.MUTE, _commonData._mute);
                if (_displayControl.AreaModeToScreenCnt(_commonData._areaMode) > maxScreen)
                {
                    InitializeFromResetLiveIP();
                }
                _displayControl.liveMainFormIP_resize();
                _displayControl.SendImageInfo();
            };
            _liveIP_Assist.WcfCtl.SetAction(action);
        }

        /// <summary>
        /// The split no longer fits after a restart: the tab goes back to one empty screen.
        /// </summary>
        public void InitializeFromResetLiveIP()
        {
            _commonData._areaMode = _displayControl.ScreenCntToAreaMode(1);
            // A single-area layout has only area 0, so the selection is moved there and is never
            // left pointing past the layout.
            _commonData._selectArea = 0;
            for (int i = 0; i < _commonData._areaInfo.Length; i++)
            {
                _commonData._areaInfo[i].imageInfo.equipmentID = 0;
                _commonData._areaInfo[i].imageInfo.cameraID = 0;
            }
        }

        /// <summary>
        /// Hides the face frames after a restart of the live monitor.
        /// </summary>
        public void ResetFaceFrame()
        {
            _liveIP_Assist.WcfCtl.FaceflameCheckNty(0);
        }

        /// <summary>
        /// Sends the EV mode after a restart of the live monitor.
        /// </summary>
        public void ResetEvMode()
        {
            // The flag is sent as 1 or 0.
            _liveIP_Assist.WcfCtl.EvmodeCheckNty(SvEvmodeCheckNtyData.EvmodeCheckType.EVMODE, _commonData._imageInformation ? 1 : 0);
        }

        /// <summary>
        /// Stops the report entry, reporting and POS images.
        /// </summary>
        public void StopImageAreaReportEntry()
        {
            _displayControl.StopImageAreaReportEntry();
        }

        /// <summary>
        /// Shows the browser menu of the device tree at the place its icon kind has.
        /// </summary>
        /// <param name="iconIndex">Icon kind of the equipment (-1: none).</param>
        public void ChangeStartBrowserPlace(int iconIndex)
        {
            int index = TreeViewContextMenu.Items.IndexOf(EquipmentStartBrowser);
            int wanted = iconIndex < 0 ? TreeViewContextMenu.Items.Count - 1 : 0;
            // An index of -1 means the browser item is not in the menu, so nothing is moved. When
            // it already sits where it should, it is left alone.
            if (index != wanted && index >= 0)
            {
                TreeViewContextMenu.Items.Remove(EquipmentStartBrowser);
                // Removing the item first shrinks the list by one, and Math.Min keeps the insert
                // index within bounds. With five items and the browser item at 0, an iconIndex of
                // -1 gives wanted 4; after the remove four items are left, and the insert at
                // Math.Min(4, 4) puts the item last.
                TreeViewContextMenu.Items.Insert(Math.Min(wanted, TreeViewContextMenu.Items.Count), EquipmentStartBrowser);
            }
        }

        /// <summary>
        /// Sets the main window full screen or back.
        /// </summary>
        public void SetMasterWindowFullScreen(bool fullScreen)
        {
            var master = Window.GetWindow(this) as MasterWindow;
            if (master != null)
            {
                master.SetFullscreenMode(fullScreen);
            }
        }

        /// <summary>
        /// Closes the result tabs of the SD search.
        /// </summary>
        public void SetInitializeCloseResultTabMenu()
        {
            // Both flags are cleared together, so they stay in step.
            _secondSdSearch = false;
            SwitchSdResultSecound = false;
            SdResultTabCtrlArea.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the face monitor window.
        /// </summary>
        public void FM_Show()
        {
            if (_faceMonitor == null)
            {
                _faceMonitor = new Window
                {
                    Title = Properties.MainAPResource.FACE_MONITOR_TITLE,
                    Owner = Window.GetWindow(this),
                    Width = 640,
                    Height = 480,
                    Content = new ListBox(),
                };
                // Dropping the reference on Closed makes the next call build a new window, since
                // WPF cannot show a window again once it has been closed. Until then the same
                // window is reused and brought to the front.
                _faceMonitor.Closed += (s, e) => _faceMonitor = null;
            }
            _faceMonitor.Show();
            _faceMonitor.Activate();
        }

        /// <summary>
        /// Switches the full screen of the window the tab is in.
        /// </summary>
        public void FullScreenButton_Click(object sender, RoutedEventArgs e)
        {
            Window parent = Window.GetWindow(this);
            var master = parent as MasterWindow;
            if (master != null)
            {
                // The main window handles its own full screen switch, while a child window simply
                // toggles its current mode.
                master.FullScreenButton_Click(sender, e);
                return;
            }
            var child = parent as ChildWindow;
            if (child != null)
            {
                child.SetFullscreenMode(!child.IsFullscreenMode);
            }
        }

        /// <summary>
        /// Opens the reporting window (alarm logs).
        /// </summary>
        public void reportingButton_Click(object sender, RoutedEventArgs e)
        {
            if (_reportingWindow == null)
            {
                _reportingWindow = new ReportingWindow(this);
                _reportingWindow.Owner = Window.GetWindow(this);
                // Same pattern as the face monitor: one window per content, rebuilt after it is
                // closed.
                _reportingWindow.Closed += (s, args) => _reportingWindow = null;
            }
            _reportingWindow.Show();
            _reportingWindow.Activate();
        }

        /// <summary>
        /// An HTTP command arrived (on the listener's thread): it is carried out on the dispatcher.
        /// </summary>
        private void ASM30HttpCommand_HttpCommandArrval(object sender, FW.HttpCommandLib.HttpCommandEventArgs e)
        {
            // BeginInvoke does not wait, so the listener thread returns before the command is
            // carried out.
            Dispatcher.BeginInvoke(new Action(() => ASM300HttpCommandArrvalExecution(sender, e)));
        }

        private void EquipmentStartBrowser_Click(object sender, RoutedEventArgs e)
        {
            _equipmentContextMenuControl.StartBrowser(GetContextTarget(), false);
        }

        private void MicStartBrowser_Click(object sender, RoutedEventArgs e)
        {
            _equipmentContextMenuControl.StartBrowser(GetContextTarget(), true);
        }

        private void EquipmentResetIcon_Click(object sender, RoutedEventArgs e)
        {
            AsmTreeViewModel target = GetContextTarget();
            if (target != null)
            {
                _equipmentContextMenuControl.ResetEquipmentTreeCameraIcon(target.CameraID);
            }
        }

        private AsmTreeViewModel GetContextTarget()
        {
            Point position = Mouse.GetPosition(DeviceTreeView);
            // The item under the mouse wins, and the selected item is used only when there is
            // none.
            return TreeViewItemAssistant.GetTreeViewItemFromPoint(DeviceTreeView, position) ?? DeviceTreeView.SelectedItem as AsmTreeViewModel;
        }

        private void QuickPlayButton_Click(object sender, RoutedEventArgs e)
        {
            // With no date, hour or minute chosen the click does nothing. The play time has whole
            // minutes, so its seconds are always 0.
            if (QuickPlayDatePicker.SelectedDate == null || HourComboBox.SelectedValue == null || MinuteComboBox.SelectedValue == null)
            {
                return;
            }
            DateTime time = QuickPlayDatePicker.SelectedDate.Value.Date
                .AddHours((int)HourComboBox.SelectedValue)
                .AddMinutes((int)MinuteComboBox.SelectedValue);
            _displayControl.DatePlayCommand(time, SdPlayCheckBox.IsChecked == true);
        }

        private void LatestVideoButton_Click(object sender, RoutedEventArgs e)
        {
            _hddControl.picGoToLast(sender, e, ConstantManager.CallControls.Ope, true);
        }

        // camera operation panel: a pan/tilt, zoom or focus button moves the camera of the selected area while held down

        /// <summary>Selected area as the live monitor takes it for camera operations (0 in the single-area layout).</summary>
        private int CameraOperationArea
        {
            get { return _commonData._areaMode == AreaModeType.SINGLE_AREA ? 0 : _commonData._selectArea; }
        }

        private void PanTiltButton_Down(object sender, MouseButtonEventArgs e)
        {
            // The Tag must hold two comma-separated integers. Anything else makes int.Parse or the
            // indexing throw.
            int[] direction = ((string)((FrameworkElement)sender).Tag).Split(',').Select(int.Parse).ToArray();
            _liveIP_Assist.WcfCtl.CamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType.MOVE, (int)_commonData._areaMode, CameraOperationArea, direction[0], direction[1]);
        }

        private void PanTiltButton_Up(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button always sends STOP with no direction, whichever way the camera
            // was moving.
            _liveIP_Assist.WcfCtl.CamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType.STOP, (int)_commonData._areaMode, CameraOperationArea, 0, 0);
        }

        private void ZoomButton_Down(object sender, MouseButtonEventArgs e)
        {
            // The Tag must name a ZoomType member exactly, since Enum.Parse is case-sensitive here
            // and throws otherwise. The focus and brightness buttons follow the same rule.
            var type = (SvCamZoomNtyData.ZoomType)Enum.Parse(typeof(SvCamZoomNtyData.ZoomType), (string)((FrameworkElement)sender).Tag);
            _liveIP_Assist.WcfCtl.CamZoomNty(type, (int)_commonData._areaMode, CameraOperationArea);
        }

        private void ZoomButton_Up(object sender, MouseButtonEventArgs e)
        {
            _liveIP_Assist.WcfCtl.CamZoomNty(SvCamZoomNtyData.ZoomType.STOP, (int)_commonData._areaMode, CameraOperationArea);
        }

        private void FocusButton_Down(object sender, MouseButtonEventArgs e)
        {
            var type = (SvCamFocusNtyData.FocusType)Enum.Parse(typeof(SvCamFocusNtyData.FocusType), (string)((FrameworkElement)sender).Tag);
            _liveIP_Assist.WcfCtl.CamFocusNty(type, (int)_commonData._areaMode, CameraOperationArea);
        }

        private void FocusButton_Up(object sender, MouseButtonEventArgs e)
        {
            _liveIP_Assist.WcfCtl.CamFocusNty(SvCamFocusNtyData.FocusType.STOP, (int)_commonData._areaMode, CameraOperationArea);
        }

        private void LumiButton_Click(object sender, RoutedEventArgs e)
        {
            var type = (SvCamLumiNtyData.LumiType)Enum.Parse(typeof(SvCamLumiNtyData.LumiType), (string)((FrameworkElement)sender).Tag);
            _liveIP_Assist.WcfCtl.CamLumiNty(type, (int)_commonData._areaMode, CameraOperationArea);
        }

        private void DownloadBtn_Click(object sender, RoutedEventArgs e)
        {
            _downloadCommonControl.DownloadProcess(DownloadTreeView, DLStartDatePicker, DLStartHourComboBox, DLStartMinComboBox, DLStartSecComboBox,
                DLEndDatePicker, DLEndHourComboBox, DLEndMinComboBox, DLEndSecComboBox,
                ViewerCheckBox, AudioCheckBox, ReservedSDCheckBox, FileNameChangeCheckBox, FormatTypeComboBox);
        }

        private void DLDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The button state is only recomputed once both dates and the tree source are set;
            // until then it keeps its last state.
            if (DLStartDatePicker.SelectedDate != null && DLEndDatePicker.SelectedDate != null && DownloadTreeView.ItemsSource != null)
            {
                DownloadBtn.IsEnabled = DLButtonIsValidCheck();
            }
        }

        private void ToolBarListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = ToolBarListBox.SelectedItem as ListBoxItem;
            // Split changes are ignored until the live-monitor processes of the tab run.
            if (item == null || _liveIP_Assist == null || !IsLiveIpCreated)
            {
                return;
            }
            AreaModeType areaMode = _displayControl.ScreenCntToAreaMode((int)item.Tag);
            _displayControl.mnuStrokesSwitch(areaMode, ConstantManager.CallControls.Ope);
        }

        private void ImageAreaGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only the selected tab resizes its live monitor; hidden tabs keep their size until
            // they are selected.
            if (IsLiveIpCreated && GetParentTabItem(this) != null && GetParentTabItem(this).IsSelected)
            {
                AdjustLiveIpSize();
            }
        }

        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            DateTimeTextBlock.Text = DateTime.Now.ToString("G", CultureInfo.CurrentCulture);
            PlayStatusTextBlock.Text = _commonData.PlayState.ToString();
        }

        private void LogTimer_Tick(object sender, EventArgs e)
        {
            var logs = new System.Collections.ObjectModel.Collection<LogInfoModel>();
            if (ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLog2(false, ref logs) == 0)
            {
                // Logs with ReportId 0 count as unreported. When the query fails, the button keeps
                // the count from the last successful tick.
                int unreported = logs.Count(log => log.ReportId == 0);
                ReportingButton.Content = Properties.Resources.OPERATION_CONTENT_ALARMLOG + " (" + unreported.ToString(CultureInfo.InvariantCulture) + ")";
            }
        }

        private void FillDateTimeComboBoxes()
        {
            for (int hour = 0; hour < 24; hour++)
            {
                AddDateTimeComboBoxHourContents(new KeyValuePair<int, string>(hour, hour.ToString("00", CultureInfo.InvariantCulture)));
            }
            for (int minute = 0; minute < 60; minute++)
            {
                AddDateTimeComboBoxMinuteContents(new KeyValuePair<int, string>(minute, minute.ToString("00", CultureInfo.InvariantCulture)));
                // Seconds share the 0-59 range with minutes, so both lists are filled in the same
                // loop.
                AddDateTimeComboBoxSecondContents(new KeyValuePair<int, string>(minute, minute.ToString("00", CultureInfo.InvariantCulture)));
            }
            DateTime now = DateTime.Now;
            QuickPlayDatePicker.SelectedDate = now.Date;
            // Selecting by index relies on the hour and minute lists being filled in order from 0,
            // so that the index equals the value.
            HourComboBox.SelectedIndex = now.Hour;
            MinuteComboBox.SelectedIndex = now.Minute;
            // The download range defaults to the last hour. At 14:20 it runs from 13:20 to 14:20,
            // and at 00:30 the start falls on 23:30 of the previous day because AddHours carries
            // the date.
            _downloadCommonControl.SeDisplaytDateTime(now.AddHours(-1), DLStartDatePicker, DLStartHourComboBox, DLStartMinComboBox, DLStartSecComboBox);
            _downloadCommonControl.SeDisplaytDateTime(now, DLEndDatePicker, DLEndHourComboBox, DLEndMinComboBox, DLEndSecComboBox);
        }

        private void FillSequenceIntervals()
        {
            int saved = RegistryAssistant.Instance.OpeData.SequenceInterval;
            foreach (ComboBox box in new[] { SequenceIntervalComboBox, SequenceIntervalComboBoxLive1, SequenceIntervalComboBoxLive2, SequenceIntervalComboBoxLive3, SequenceIntervalComboBoxLive4 })
            {
                foreach (int seconds in SEQUENCE_INTERVALS)
                {
                    box.Items.Add(new ComboBoxItem { Content = seconds.ToString(CultureInfo.InvariantCulture), Tag = seconds });
                }
                box.SelectedIndex = 0;
            }
            // The saved value is an index into SEQUENCE_INTERVALS, not a number of seconds. A
            // saved 2 selects 10 s. It is applied only to the operation tab's box, so the live tab
            // boxes always start at 3 s, and values out of range leave the operation box at 3 s as
            // well.
            if (saved >= 0 && saved < SEQUENCE_INTERVALS.Length)
            {
                SequenceIntervalComboBox.SelectedIndex = saved;
            }
        }
    }
}
