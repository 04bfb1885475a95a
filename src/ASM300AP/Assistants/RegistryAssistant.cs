using System;
using System.Globalization;
using Microsoft.Win32;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The settings of this PC kept in the user's registry (HKEY_CURRENT_USER\Software\Lorvolin\ASM300AP):
    /// display settings read at start, and the state of the operation and live monitors that the program
    /// keeps for its next start (panels, frames, and what was shown before a remote restart).
    /// A value missing from the registry takes its default.
    /// The settings the system and controller pages save are read from the server PC's registry at each use.
    /// </summary>
    public sealed class RegistryAssistant
    {
        /// <summary>Registry key of the program under HKEY_CURRENT_USER.</summary>
        public const string ROOT_KEY = @"Software\Lorvolin\ASM300AP";

        /// <summary>Section of the server PC's registry holding the settings of the controller and system pages.</summary>
        private const string SERVER_SECTION = "ASM300_Setting";

        /// <summary>How the operation monitor comes up after log-on.</summary>
        public enum StartScreenModeType
        {
            /// <summary>In the window.</summary>
            NormalStart = 0,
            /// <summary>In full-screen mode.</summary>
            FullScreenStart = 1,
        }

        private static readonly object _lock = new object();
        private static RegistryAssistant _instance;

        internal RegistryAssistant(string rootKey)
        {
            RootKey = rootKey;
            Load();
        }

        /// <summary>The settings of this PC, read once.</summary>
        public static RegistryAssistant Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new RegistryAssistant(ROOT_KEY);
                    }
                    return _instance;
                }
            }
        }

        /// <summary>The registry key the values are read from and written to.</summary>
        public string RootKey { get; }

        #region display settings (read)

        /// <summary>Minutes without mouse movement after which the user is logged off; 0 turns it off.</summary>
        public int AutoLogoff { get; private set; }

        /// <summary>Language of the help: "ja" or another language code.</summary>
        public string Culture { get; private set; }

        /// <summary>Whether the maker's logo is shown in the title bar (1) or not (0): the GUI page's setting, kept in the server PC's registry.</summary>
        public int Logo
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "Logo"); }
        }

        /// <summary>0: tabs stay in the main window; otherwise tabs can be dragged out into windows of their own.</summary>
        public int TabFixedSetting { get; private set; }

        /// <summary>Whether a border is drawn around the selected camera image: the GUI page's setting, kept in the server PC's registry.</summary>
        public bool CameraBorder
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "CameraBorder") != 0; }
        }

        /// <summary>Order of year, month and day in dates shown.</summary>
        public AsDateFormat DateFormat { get; private set; }

        /// <summary>24-hour (0) or 12-hour (1) clock.</summary>
        public int TimeNotation { get; private set; }

        /// <summary>How fisheye images are decoded: the drawing page's setting, kept in the server PC's registry.</summary>
        public int FishEyeDecodeMode
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "FishEyeDecodeMode"); }
        }

        /// <summary>How images are drawn: the drawing page's setting, kept in the server PC's registry.</summary>
        public int ImageDisplayMethod
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "ImageDisplayMethodSetting"); }
        }

        /// <summary>Whether fast play is drawn smoothly: the drawing page's setting, kept in the server PC's registry.</summary>
        public bool SmoothFastPlay
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "SmoothFastPlay") != 0; }
        }

        /// <summary>Whether play goes on when the shown cameras change.</summary>
        public bool PlayContiniue { get; private set; }

        /// <summary>Whether the HTTP command port is opened: the outer interface of the controller page, kept in the server PC's registry.</summary>
        public bool HttpCommand
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "OuterInterface") == 1; }
        }

        /// <summary>Port of the HTTP commands: the outer interface port of the controller page, kept in the server PC's registry.</summary>
        public int HttpCommandPort
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "OuterInterfacePort"); }
        }

        /// <summary>Whether the group tree shows folders: the drawing page's tree setting, kept in the server PC's registry.</summary>
        public bool IsHierarchyTree
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "HierarchyMode") != 0; }
        }

        /// <summary>Whether camera names are shown on the maps: the GUI page's camera name setting, kept in the server PC's registry.</summary>
        public bool MapCamNameFlag
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(SERVER_SECTION, "CameraNameDisplay") != 0; }
        }

        /// <summary>Largest number of screens of a live monitor.</summary>
        public int LiveMaxScreenNumber { get; private set; }

        /// <summary>Largest number of screens of the operation monitor.</summary>
        public int OperationMaxScreenNumber { get; private set; }

        /// <summary>How the operation monitor comes up after log-on.</summary>
        public StartScreenModeType StartScreenMode { get; private set; }

        /// <summary>System display settings.</summary>
        public SystemSettingValues SystemSettingData { get; } = new SystemSettingValues();

        #endregion

        #region state kept for the next start (read and written)

        /// <summary>The operation monitor.</summary>
        public OperationValues OpeData { get; } = new OperationValues();

        /// <summary>Live monitor 1.</summary>
        public LiveValues Live1Data { get; } = new LiveValues();

        /// <summary>Live monitor 2.</summary>
        public LiveValues Live2Data { get; } = new LiveValues();

        /// <summary>Live monitor 3.</summary>
        public LiveValues Live3Data { get; } = new LiveValues();

        /// <summary>Live monitor 4.</summary>
        public LiveValues Live4Data { get; } = new LiveValues();

        /// <summary>The settings screen.</summary>
        public SettingValues SetData { get; } = new SettingValues();

        #endregion

        /// <summary>Reads every value again from the registry.</summary>
        public void Load()
        {
            using (RegistryKey root = Registry.CurrentUser.OpenSubKey(RootKey))
            {
                AutoLogoff = GetInt(root, nameof(AutoLogoff), 0);
                Culture = GetString(root, nameof(Culture), CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                TabFixedSetting = GetInt(root, nameof(TabFixedSetting), 1);
                DateFormat = (AsDateFormat)GetInt(root, nameof(DateFormat), 0);
                TimeNotation = GetInt(root, nameof(TimeNotation), 0);
                PlayContiniue = GetBool(root, nameof(PlayContiniue), false);
                LiveMaxScreenNumber = GetInt(root, nameof(LiveMaxScreenNumber), 16);
                OperationMaxScreenNumber = GetInt(root, nameof(OperationMaxScreenNumber), 16);
                StartScreenMode = (StartScreenModeType)GetInt(root, nameof(StartScreenMode), (int)StartScreenModeType.NormalStart);
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + @"\System"))
            {
                SystemSettingData.LiveMonitorMax = GetInt(key, nameof(SystemSettingValues.LiveMonitorMax), 0);
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + @"\Operation"))
            {
                OperationValues o = OpeData;
                // the operation tab writes these flags true while its panel is open (Operation.CtrlControl): open at first start
                o.ControlPanelCloseFlag = GetBool(key, nameof(o.ControlPanelCloseFlag), true);
                o.OperationPanelCloseFlag = GetBool(key, nameof(o.OperationPanelCloseFlag), true);
                o.MainFormPanelVisible = GetBool(key, nameof(o.MainFormPanelVisible), true);
                o.OpeFrameDisplay = GetInt(key, nameof(o.OpeFrameDisplay), 0);
                o.OpeTraceDisplay = GetInt(key, nameof(o.OpeTraceDisplay), 0);
                o.CroppingRectDisplayMode = GetInt(key, nameof(o.CroppingRectDisplayMode), 0);
                o.SequenceInterval = GetInt(key, nameof(o.SequenceInterval), 0);
                o.LoginCalServerID = GetInt(key, nameof(o.LoginCalServerID), 0);
                o.HsMode = GetInt(key, nameof(o.HsMode), 0);
                o.HsOpeFullScreenState = GetBool(key, nameof(o.HsOpeFullScreenState), false);
                o.HsOpeSearchRecorderExecute = GetBool(key, nameof(o.HsOpeSearchRecorderExecute), false);
                o.HsOpeSearchRecorderKey = GetString(key, nameof(o.HsOpeSearchRecorderKey), string.Empty);
                o.HsOpePlayState = GetInt(key, nameof(o.HsOpePlayState), 0);
                o.HsOpeAreaMode = GetInt(key, nameof(o.HsOpeAreaMode), 0);
                o.HsOpeSequenceNumber = GetInt(key, nameof(o.HsOpeSequenceNumber), 0);
                o.HsOpeSelectAreaNumber = GetInt(key, nameof(o.HsOpeSelectAreaNumber), 0);
                o.HsOpeAreaInfo = GetString(key, nameof(o.HsOpeAreaInfo), string.Empty);
                o.HsOpePlayTime = GetString(key, nameof(o.HsOpePlayTime), string.Empty);
            }
            LoadLive(Live1Data, 1);
            LoadLive(Live2Data, 2);
            LoadLive(Live3Data, 3);
            LoadLive(Live4Data, 4);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + @"\Setting"))
            {
                SetData.MapOpenDialogDirectory = GetString(key, nameof(SetData.MapOpenDialogDirectory), string.Empty);
                SetData.MapIconOpenDialogDirectory = GetString(key, nameof(SetData.MapIconOpenDialogDirectory), string.Empty);
            }
        }

        /// <summary>
        /// Writes the state kept for the next start (operation monitor, live monitors, settings screen) to the registry.
        /// </summary>
        public void WriteAllMaintenance()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + @"\Operation"))
                {
                    OperationValues o = OpeData;
                    key.SetValue(nameof(o.ControlPanelCloseFlag), o.ControlPanelCloseFlag ? 1 : 0);
                    key.SetValue(nameof(o.OperationPanelCloseFlag), o.OperationPanelCloseFlag ? 1 : 0);
                    key.SetValue(nameof(o.MainFormPanelVisible), o.MainFormPanelVisible ? 1 : 0);
                    key.SetValue(nameof(o.OpeFrameDisplay), o.OpeFrameDisplay);
                    key.SetValue(nameof(o.OpeTraceDisplay), o.OpeTraceDisplay);
                    key.SetValue(nameof(o.CroppingRectDisplayMode), o.CroppingRectDisplayMode);
                    key.SetValue(nameof(o.SequenceInterval), o.SequenceInterval);
                    key.SetValue(nameof(o.LoginCalServerID), o.LoginCalServerID);
                    key.SetValue(nameof(o.HsMode), o.HsMode);
                    key.SetValue(nameof(o.HsOpeFullScreenState), o.HsOpeFullScreenState ? 1 : 0);
                    key.SetValue(nameof(o.HsOpeSearchRecorderExecute), o.HsOpeSearchRecorderExecute ? 1 : 0);
                    key.SetValue(nameof(o.HsOpeSearchRecorderKey), o.HsOpeSearchRecorderKey ?? string.Empty);
                    key.SetValue(nameof(o.HsOpePlayState), o.HsOpePlayState);
                    key.SetValue(nameof(o.HsOpeAreaMode), o.HsOpeAreaMode);
                    key.SetValue(nameof(o.HsOpeSequenceNumber), o.HsOpeSequenceNumber);
                    key.SetValue(nameof(o.HsOpeSelectAreaNumber), o.HsOpeSelectAreaNumber);
                    key.SetValue(nameof(o.HsOpeAreaInfo), o.HsOpeAreaInfo ?? string.Empty);
                    key.SetValue(nameof(o.HsOpePlayTime), o.HsOpePlayTime ?? string.Empty);
                }
                WriteLive(Live1Data, 1);
                WriteLive(Live2Data, 2);
                WriteLive(Live3Data, 3);
                WriteLive(Live4Data, 4);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + @"\Setting"))
                {
                    key.SetValue(nameof(SetData.MapOpenDialogDirectory), SetData.MapOpenDialogDirectory ?? string.Empty);
                    key.SetValue(nameof(SetData.MapIconOpenDialogDirectory), SetData.MapIconOpenDialogDirectory ?? string.Empty);
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Registry write failed: " + ex.Message);
            }
        }

        private void LoadLive(LiveValues live, int number)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + @"\Live" + number))
            {
                live.LiveCtrlPanelCloseFlag = GetBool(key, nameof(live.LiveCtrlPanelCloseFlag), false);
                live.LiveFrameDisplay = GetInt(key, nameof(live.LiveFrameDisplay), 0);
                live.HsLiveGroupNumber = GetInt(key, nameof(live.HsLiveGroupNumber), 0);
                live.HsLiveSequenceNumber = GetInt(key, nameof(live.HsLiveSequenceNumber), 0);
            }
        }

        private void WriteLive(LiveValues live, int number)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + @"\Live" + number))
            {
                key.SetValue(nameof(live.LiveCtrlPanelCloseFlag), live.LiveCtrlPanelCloseFlag ? 1 : 0);
                key.SetValue(nameof(live.LiveFrameDisplay), live.LiveFrameDisplay);
                key.SetValue(nameof(live.HsLiveGroupNumber), live.HsLiveGroupNumber);
                key.SetValue(nameof(live.HsLiveSequenceNumber), live.HsLiveSequenceNumber);
            }
        }

        private static int GetInt(RegistryKey key, string name, int defaultValue)
        {
            object value = key?.GetValue(name);
            if (value is int number)
            {
                return number;
            }
            int parsed;
            if (value != null && int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
            {
                return parsed;
            }
            return defaultValue;
        }

        private static bool GetBool(RegistryKey key, string name, bool defaultValue)
        {
            return GetInt(key, name, defaultValue ? 1 : 0) != 0;
        }

        private static string GetString(RegistryKey key, string name, string defaultValue)
        {
            object value = key?.GetValue(name);
            return value != null ? value.ToString() : defaultValue;
        }

        /// <summary>System display settings.</summary>
        public class SystemSettingValues
        {
            /// <summary>Largest number of screens of the live monitors; 0 when the live monitors are not limited by the system.</summary>
            public int LiveMonitorMax { get; set; }

            /// <summary>Whether camera titles are drawn on the images: the text page's setting, kept in the database.</summary>
            public bool CameraTitleUseFlag
            {
                get { return DispText().DispTextFlag; }
            }

            /// <summary>Where camera titles are drawn: the text page's setting, kept in the database.</summary>
            public int CameraTitlePosition
            {
                get { return DispText().DispTextPosition; }
            }

            private static DispTextSettingModel DispText()
            {
                var text = new DispTextSettingModel();
                ASDBRemoteObjectManager.Instance.ASDB.GetDispTextSetting(ref text);
                return text;
            }
        }

        /// <summary>The operation monitor's state kept for the next start.</summary>
        public class OperationValues
        {
            public bool ControlPanelCloseFlag { get; set; }

            public bool OperationPanelCloseFlag { get; set; }

            public bool MainFormPanelVisible { get; set; }

            /// <summary>Motion detection frames: 0 hidden, 1 shown, 2 frame 2.</summary>
            public int OpeFrameDisplay { get; set; }

            /// <summary>Motion trace lines: 0 hidden, 1 shown.</summary>
            public int OpeTraceDisplay { get; set; }

            public int CroppingRectDisplayMode { get; set; }

            /// <summary>Index of the sequence interval chosen.</summary>
            public int SequenceInterval { get; set; }

            /// <summary>The concurrent licence server chosen at the last log-on.</summary>
            public int LoginCalServerID { get; set; }

            /// <summary>1 when the program closed for a remote restart and the state below is to be restored.</summary>
            public int HsMode { get; set; }

            public bool HsOpeFullScreenState { get; set; }

            public bool HsOpeSearchRecorderExecute { get; set; }

            public string HsOpeSearchRecorderKey { get; set; }

            public int HsOpePlayState { get; set; }

            public int HsOpeAreaMode { get; set; }

            public int HsOpeSequenceNumber { get; set; }

            public int HsOpeSelectAreaNumber { get; set; }

            /// <summary>The cameras shown, as "&lt;area,equipment,camera&gt;" entries.</summary>
            public string HsOpeAreaInfo { get; set; }

            public string HsOpePlayTime { get; set; }
        }

        /// <summary>A live monitor's state kept for the next start.</summary>
        public class LiveValues
        {
            public bool LiveCtrlPanelCloseFlag { get; set; }

            /// <summary>Motion detection frames: 0 hidden, 1 shown, 2 frame 2.</summary>
            public int LiveFrameDisplay { get; set; }

            public int HsLiveGroupNumber { get; set; }

            public int HsLiveSequenceNumber { get; set; }
        }

        /// <summary>The settings screen's state kept for the next start.</summary>
        public class SettingValues
        {
            /// <summary>Folder last used to choose a map image.</summary>
            public string MapOpenDialogDirectory { get; set; }

            /// <summary>Folder last used to choose a map icon image.</summary>
            public string MapIconOpenDialogDirectory { get; set; }
        }
    }
}
