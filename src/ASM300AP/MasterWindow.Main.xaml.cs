using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Dragablz;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Timer;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The main window: the tabs of the operation, live, map, search and settings screens. It opens with the
    /// log-on dialog over it; after a log-on it restores the windows and tabs of the last session.
    /// </summary>
    public partial class MasterWindow : MetroWindow, System.Windows.Forms.IWin32Window, IInterTabClient
    {
        #region constants

        /// <summary>Height of the caption at 100 %; the caption follows the display scale.</summary>
        private readonly int CAPTION_HEIGHT = 30;

        /// <summary>Height of the tab headers, hidden in full-screen mode.</summary>
        private const int TAB_HEADER_HEIGHT = 32;

        private const ResizeMode DEFAULT_RESIZE_MODE = ResizeMode.CanResize;

        private const WindowStyle DEFAULT_WINDOW_STYLE = WindowStyle.SingleBorderWindow;

        private const int WM_SYSCOMMAND = 0x0112;

        private const int SC_MAXIMIZE = 0xF030;

        /// <summary>Format of the play time kept for a remote restart.</summary>
        private const string SORT_DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

        /// <summary>Command type of an image request to a live monitor.</summary>
        private const string COMMAND_TYPE_LIVE = "NW";

        /// <summary>Key of the icon type in the equipment information.</summary>
        private const string ICON_TYPE = "IconType";

        /// <summary>Delay after the last move or resize before the window state is written (milliseconds).</summary>
        private const int WINDOW_STATE_WRITE_DELAY = 1000;

        /// <summary>Interval of the check for a newer master database (milliseconds).</summary>
        private const int DB_SYNC_CHECK_INTERVAL = 60000;

        /// <summary>Registry section of the program on the server PC.</summary>
        private const string SERVER_SETTING_SECTION = "ASM300_Setting";

        #endregion

        #region types

        /// <summary>Display mode of a monitor, as the live monitor process is told it.</summary>
        public enum ModeType
        {
            /// <summary>Cameras or a group chosen by the user.</summary>
            NORMAL = 0,
            /// <summary>A sequence running.</summary>
            SEQ = 1,
        }

        /// <summary>The streams of a camera, numbered as the live monitor process numbers them.</summary>
        private enum StreamType
        {
            SINGLE = 0,
            DOUBLE = 1,
            MULTI = 2,
        }

        #endregion

        #region fields

        /// <summary>Whether the log-on kept across a restart has been used by a main window.</summary>
        private static bool _keptLogOnUsed;

        private AsmLoginDialog _loginDialog;
        private AsmChangePasswordDialog _chPasswordDialog;

        private ASMWindowState _state;
        private uint _tagCount = 1;
        private bool _isTabWindowable;
        private bool _isFullscreenMode;
        private WindowState _prevWindowState = WindowState.Normal;
        private System.Windows.Point _windowLastPos;
        private double _beforeHeight;
        private double _beforeWidth;
        private bool _isWindowClosed;
        private bool _frmClosingFlg;
        private bool initCheck;
        private DateTime localUpdDt;
        private DateTime masterUpdDt;

        private OperationTabItem opeItem;
        private LiveTabItem _live1TabItem;
        private LiveTabItem _live2TabItem;
        private LiveTabItem _live3TabItem;
        private LiveTabItem _live4TabItem;
        private MapTabItem _mapTabItem;
        private SearchTabItem _searchTabItem;
        private SearchCommonControl.SearchInfoData _researchInfo;

        private MenuFlyoutWindow _menuFlyout;
        private SystemMenuControl _systemMenuControl;
        private LiveMenuControl _liveMenuControl;
        private MapMenuControl _mapMenuControl;
        private AlarmEventControl _alarmEventControl;
        private LiveMonitorAlarmEventControl _liveMonitorAlarmEventControl;
        private LogicMainControl _asLogic;
        private readonly Dictionary<int, List<int>> _errorDevices = new Dictionary<int, List<int>>();

        private DispatcherTimer _windowStateWriteTimer;
        private DispatcherTimer _autoLogoffTimer;
        private DispatcherTimer DispatcherResetTimer;
        private AutoLogoffWindow _autoLogoffWindow;
        private System.Drawing.Point _prevMousePoint;
        private DateTime _prevDateTime;
        private System.Threading.Timer _calTimer;
        private readonly object _calTimerLock = new object();
        private ExpirationTimer _expirationTimer;
        private PcAutoRebootTimer _pcAutoRebootTimer;
        private Process _helpProcess;
        private IDisposable ddMemoryMap;

        private StatusCheck _check;
        private DatabaseMaintenance _maintenance;
        private ProgressSetting _progress;
        private WorkProgressDialog _wpd;
        private int task_mode;
        private bool _progressCompleted;
        private readonly List<Action> _rebootList = new List<Action>();

        #endregion

        /// <summary>
        /// Builds the window: its view model and scale, the timers of the session, and the handlers of the
        /// window's and the tabs' events. The log-on dialog opens when the window has loaded.
        /// </summary>
        public MasterWindow()
        {
            InitializeComponent();
            DataContext = new AsmWindowViewModel();

            IsAutoLogin = !_keptLogOnUsed && PermissionController.Instance.LogOnUserInfo != null;
            _keptLogOnUsed = true;
            CalLogin = CalLoginState.None;

            _state = WindowStateAssistant.ReadWindowStateInfo();
            if (!(XmlAssistant.CheckXMLIntDataExist("LoginWindowFixedMode") && ConstantManager.Instance.GetAsInt("LoginWindowFixedMode") == 1))
            {
                PlaceWindow(_state.MasterWindowInfo);
            }
            TitlebarHeight = CAPTION_HEIGHT;
            SetLogo();

            _check = new StatusCheck();
            _maintenance = new DatabaseMaintenance();
            _asLogic = new LogicMainControl(this);
            RestartProgress = new RestartProgressControl(this, (sender, e) =>
            {
                ProgressCount = 0;
                ProgressDialog_DoWork(sender, e);
            });

            _windowStateWriteTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(WINDOW_STATE_WRITE_DELAY) };
            _windowStateWriteTimer.Tick += WindowStateWriteTimer_Tick;
            if (_DBSyncCheckTimer == null)
            {
                _DBSyncCheckTimer = new System.Timers.Timer(DB_SYNC_CHECK_INTERVAL) { AutoReset = false };
            }
            _DBSyncCheckTimer.Elapsed += DBSyncCheckTimer_Elapsed;

            Loaded += Window_Loaded;
            Loaded += MasterWindow_Loaded;
            SourceInitialized += MasterWindow_SourceInitialized;
            Closing += MasterWindow_Closing;
            Closed += MasterWindow_Closed;
            StateChanged += MasterWindow_StateChanged;
            LocationChanged += MasterWindow_LocationChanged;
            SizeChanged += MasterWindow_SizeChanged;
            KeyDown += MasterWindow_KeyDown;
            MouseLeftButtonDown += MetroWindow_MouseLeftButtonDown;
            MouseLeftButtonUp += MetroWindow_MouseLeftButtonUp;
            Tab_Dragablez.DragablzDragStarted += ItemDragStarted;
            Tab_Dragablez.DragablzDragCompleted += ItemDragCompleted;
            Tab_Dragablez.SelectionChanged += Tab_Dragablez_SelectionChanged;
            Tab_Dragablez.ClosingItemCallback = ClosingTabItem;
            // the number of the main window among the windows the menu opens a closed tab in again
            Tag = 0u;
            Tab_Dragablez.InterTabController = new InterTabController { InterTabClient = this };
        }

        #region properties

        /// <summary>The window's handle, by which WinForms dialogs take it as their owner.</summary>
        public IntPtr Handle
        {
            get { return new WindowInteropHelper(this).Handle; }
        }

        /// <summary>Whether the window shows its selected tab over the whole screen.</summary>
        public bool IsFullscreenMode
        {
            get { return (bool)GetValue(IsFullscreenModeProperty); }
        }

        /// <summary>Whether this session began with the log-on kept across a restart of the program.</summary>
        public bool IsAutoLogin { get; private set; }

        /// <summary>Whether this PC holds a licence of the concurrent licence server.</summary>
        public CalLoginState CalLogin { get; set; }

        /// <summary>Set when the window closes without asking (log-off, automatic log-off, restart).</summary>
        public bool FrmClosingFlg
        {
            get { return _frmClosingFlg; }
            set { _frmClosingFlg = value; }
        }

        /// <summary>Set once the window's close goes on: the session ends, and the tabs of the child windows with it.</summary>
        public bool IsWindowClosed
        {
            get { return _isWindowClosed; }
        }

        /// <summary>The operation monitor tab.</summary>
        public OperationTabItem OpeItem
        {
            get { return opeItem; }
        }

        public LiveTabItem Live1TabItem
        {
            get { return _live1TabItem; }
        }

        public LiveTabItem Live2TabItem
        {
            get { return _live2TabItem; }
        }

        public LiveTabItem Live3TabItem
        {
            get { return _live3TabItem; }
        }

        public LiveTabItem Live4TabItem
        {
            get { return _live4TabItem; }
        }

        public MapTabItem MapTabItem
        {
            get { return _mapTabItem; }
        }

        public SearchTabItem SearchTabItem
        {
            get { return _searchTabItem; }
        }

        /// <summary>The alarm dialogs and camera icons of the operation monitor.</summary>
        public AlarmEventControl AlarmEventControl
        {
            get { return _alarmEventControl; }
        }

        /// <summary>The alarm handling of the live monitors.</summary>
        public LiveMonitorAlarmEventControl LiveMonitorAlarmEventControl
        {
            get { return _liveMonitorAlarmEventControl; }
        }

        /// <summary>The operation monitor's part of the menu flyout.</summary>
        public SystemMenuControl systemMenuControl
        {
            get { return _systemMenuControl; }
        }

        /// <summary>The watch over the expiry of the trial licence.</summary>
        public ExpirationTimer ExpirationTimer
        {
            get { return _expirationTimer; }
        }

        /// <summary>The restart of the live monitors with its progress bar.</summary>
        public RestartProgressControl RestartProgress { get; private set; }

        #endregion

        #region tabs

        /// <summary>
        /// A tab closes from its header when its content lets it: the settings tab asks about unsaved changes
        /// and may stay open. The window it closes in is kept for the menu, which opens the tab there again.
        /// </summary>
        internal static void ClosingTabItem(ItemActionCallbackArgs<TabablzControl> args)
        {
            var tab = args.DragablzItem.Content as AsmTabItem;
            BackupTabType? type = tab != null ? ChildWindow.BackupTypeOf(tab) : null;
            if (type != null)
            {
                WindowStateBackupAssistant.BackupWindowStateInfo(type.Value, Window.GetWindow(args.Owner));
            }
            if (tab == null || !tab.ExecTabClosing(true))
            {
                args.Cancel();
            }
        }

        /// <summary>
        /// Makes the window a windowable tab dragged out of a tab strip opens in, at the scale of the window it
        /// leaves, as TabRegenerate makes one. A tab that is not windowable stays where it is (none).
        /// </summary>
        public INewTabHost<Window> GetNewHost(IInterTabClient interTabClient, object partition, TabablzControl source)
        {
            var tab = source.SelectedItem as AsmTabItem;
            if (tab == null || !tab.IsWindowable)
            {
                return null;
            }
            var model = Window.GetWindow(source).DataContext as AsmWindowViewModel;
            double scale = model != null ? model.ScaleX : 1.0;
            var ch = new ChildWindow(scale, scale);
            ch.WindowStartupLocation = WindowStartupLocation.Manual;
            ch.ChangeScale(scale);
            ch.Tag = _tagCount++;
            return new NewTabHost<Window>(ch, ch.Tab_Dragablez);
        }

        #endregion

        #region log-on

        private async void MasterWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= MasterWindow_Loaded;
            // the saved place may lie on a screen no longer there
            AdjustWindowLocationAssistant.AdjustWindowLocation(this, _windowLastPos);
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Log-on start, auto=" + IsAutoLogin);
            if (IsAutoLogin && TryKeptLogOn() && LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category != (int)LicenceCategory.AddOn)
            {
                OperationLogWriter.Write("OPE_LOG_LOG_IN_AUTO", 0, 0, "OPE_LOG_FORMNAME_LOGIN");
                LogOnCompleted(this, new DialogStateChangedEventArgs(null, null) { DialogState = DialogState.Closed });
                return;
            }
            await ShowLogOnDialog();
        }

        /// <summary>
        /// Logs on again with the user and password kept across a restart, through the same check of the
        /// database as the log-on dialog. False when the database refuses them.
        /// </summary>
        private bool TryKeptLogOn()
        {
            LogOnUserInfo kept = PermissionController.Instance.LogOnUserInfo;
            if (kept == null || string.IsNullOrEmpty(kept.UserId))
            {
                IsAutoLogin = false;
                return false;
            }
            string password;
            DBCommon.TDesToString(kept.Password, out password);
            int adminFlag = 0, startMonitorStatus = 0, startGroupSeq = 0, startSequenceSeq = 0;
            if (string.IsNullOrEmpty(password) ||
                ASDBRemoteObjectManager.Instance.ASDB.UserAuthentication(kept.UserId, password, ref adminFlag, ref startMonitorStatus, ref startGroupSeq, ref startSequenceSeq) != 0)
            {
                OperationLogWriter.Write("OPE_LOG_LOG_IN_AUTO_FALSE", 0, 0, "OPE_LOG_FORMNAME_LOGIN", kept.UserId);
                IsAutoLogin = false;
                return false;
            }
            using (var provider = new LogOnUserInfoProvider())
            {
                provider.UserId = kept.UserId;
                PermissionController.Instance.LoadUserInfo(provider);
            }
            return true;
        }

        /// <summary>Shows the log-on dialog over the window; LogOnDialog_Closed takes its result.</summary>
        private async Task ShowLogOnDialog()
        {
            _loginDialog = new AsmLoginDialog(DataContext);
            DialogManager.DialogClosed += LogOnDialog_Closed;
            await this.ShowMetroDialogAsync(_loginDialog);
        }

        /// <summary>
        /// The log-on dialog closed: a log-on goes on to the session (through the password change first when
        /// the user asked for it or the password expired); a cancel or too many failures close the program.
        /// </summary>
        private void LogOnDialog_Closed(object sender, DialogStateChangedEventArgs e)
        {
            if (_loginDialog == null || !ReferenceEquals(e.Dialog, _loginDialog))
            {
                return;
            }
            DialogManager.DialogClosed -= LogOnDialog_Closed;
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Log-on result: " + _loginDialog.Result);

            switch (_loginDialog.Result)
            {
                case AsmLoginDialog.LoginResult.OK:
                    LogOnCompleted(sender, e);
                    break;

                case AsmLoginDialog.LoginResult.PasswordChange:
                case AsmLoginDialog.LoginResult.LimitPasswordChange:
                    ShowChangePasswordDialog(_loginDialog.Result == AsmLoginDialog.LoginResult.LimitPasswordChange);
                    break;

                default:
                    _frmClosingFlg = true;
                    Close();
                    break;
            }
        }

        /// <summary>Shows the password change of the logged-on user; ChangePasswordDialog_Closed takes its result.</summary>
        private async void ShowChangePasswordDialog(bool expired)
        {
            _chPasswordDialog = new AsmChangePasswordDialog(PermissionController.Instance.LogOnUserInfo.UserId, expired);
            DialogManager.DialogClosed += LogOnChangePasswordDialog_Closed;
            await this.ShowMetroDialogAsync(_chPasswordDialog);
        }

        /// <summary>
        /// The password change closed: a changed password goes on to the session. A cancel goes on too when
        /// the change was the user's wish, and closes the program when the password had expired.
        /// </summary>
        private void LogOnChangePasswordDialog_Closed(object sender, DialogStateChangedEventArgs e)
        {
            if (_chPasswordDialog == null || !ReferenceEquals(e.Dialog, _chPasswordDialog))
            {
                return;
            }
            DialogManager.DialogClosed -= LogOnChangePasswordDialog_Closed;
            var state = e.Data as ChangePasswordDialogResultState;
            bool changed = state != null && state.Result == ChangePasswordResult.OK;
            if (changed || !_chPasswordDialog.IsExpired)
            {
                StartSession();
                AutoLoginDialog_DialogClosed(sender, e);
                ChangePasswordDialog_DialogClosed(sender, e);
                return;
            }
            _frmClosingFlg = true;
            Close();
        }

        /// <summary>
        /// The user is logged on: the session starts (windows and tabs restored, timers started) and the
        /// work that follows a log-on runs.
        /// </summary>
        private void LogOnCompleted(object sender, DialogStateChangedEventArgs e)
        {
            StartSession();
            AutoLoginDialog_DialogClosed(sender, e);
            LoginDialog_DialogClosed(sender, e);
        }

        /// <summary>
        /// Records the log-on and keeps the user's authority for the checks of the session. A PC with no licence
        /// registered asks for its licence key first.
        /// </summary>
        private void StartSession()
        {
            LogOnUserInfo user = PermissionController.Instance.LogOnUserInfo;
            string entered = null;
            if (_loginDialog != null)
            {
                DBCommon.StringToTDes(_loginDialog.PasswordTextBox.Password, out entered);
            }
            // a log-on through the directory server (the password is not the local one) the log-on dialog records itself
            if (_loginDialog == null || entered == user.Password)
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGIN", 0, 0, user.UserSeq);
            }
            Password.Set(user);
            if (string.IsNullOrEmpty(LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.RegistKey))
            {
                new LicenceRegistWindow { Owner = this }.ShowDialog();
            }
        }

        #endregion

        #region window events

        private void MasterWindow_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource source = HwndSource.FromHwnd(Handle);
            source?.AddHook(WndProc);
        }

        /// <summary>Asks before closing (MasterWindow_MClosing); when the close goes on, closes the session down.</summary>
        private void MasterWindow_Closing(object sender, CancelEventArgs e)
        {
            if (opeItem != null)
            {
                // MasterWindow_MClosing reads the flag from the operation tab's data
                opeItem.OperationTabItemContent._commonData._frmClosingFlg = _frmClosingFlg;
            }
            MasterWindow_MClosing(sender, e);
            if (e.Cancel)
            {
                return;
            }
            _isWindowClosed = true;
            StopSessionTimers();
            if (opeItem != null)
            {
                MasterWindow_XClosing(sender, e);
            }
            if (PermissionController.Instance.LogOnUserInfo != null && opeItem != null)
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGOUT", 0, 0, PermissionController.Instance.LogOnUserInfo.UserSeq);
            }
            RegistryAssistant.Instance.WriteAllMaintenance();
        }

        /// <summary>Stops the timers of the session so that none fires on a closed window.</summary>
        private void StopSessionTimers()
        {
            _windowStateWriteTimer?.Stop();
            _autoLogoffTimer?.Stop();
            DispatcherResetTimer?.Stop();
            if (_DBSyncCheckTimer != null)
            {
                _DBSyncCheckTimer.Stop();
                _DBSyncCheckTimer.Elapsed -= DBSyncCheckTimer_Elapsed;
            }
            _expirationTimer?.ExpirationStop();
            _pcAutoRebootTimer?.Stop();
            // the alarm log is read while an alarm handler is connected: the live monitors' one goes with the session
            if (_liveMonitorAlarmEventControl != null)
            {
                ErrorEventManager.Instance.DisconnectAlarmEventHandler(_liveMonitorAlarmEventControl.AlarmEventHandler);
            }
            // the next session hears again of an equipment that is still down
            HealthCheckManager.Instance.ResetHealthCheck();
            FailOverStop();
            if (_autoLogoffWindow != null)
            {
                _autoLogoffWindow.ForcedClose();
                _autoLogoffWindow = null;
            }
        }

        private async void DBSyncCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            await DBSyncCheckTimer_Tick();
        }

        #endregion

        #region session

        /// <summary>Places the window as the saved state says.</summary>
        private void PlaceWindow(WindowStateInfo info)
        {
            if (info == null || info.Width <= 0 || info.Height <= 0)
            {
                return;
            }
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = info.Top;
            Left = info.Left;
            Width = info.Width;
            Height = info.Height;
            // a maximized window is checked by the place it had before it was maximized
            _windowLastPos = new System.Windows.Point(info.Left, info.Top);
            WindowState = (WindowState)info.WindowStatus == WindowState.Minimized ? WindowState.Normal : (WindowState)info.WindowStatus;
            if (info.Scale > 0)
            {
                ChangeScale(info.Scale);
            }
        }

        /// <summary>
        /// Switches the window's full-screen mode. Leaving it on the multi-screen line-up goes through a window
        /// that covers the screen while the live monitors are laid out again.
        /// </summary>
        public void SetFullscreenMode(bool mode, ConstantManager.CallControls callControl = ConstantManager.CallControls.None)
        {
            if (!mode && (int)ConstantManager.Lineup == 300)
            {
                ChangeFullscreenModeWithDummyWindow(opeItem, mode, callControl);
            }
            else
            {
                ChangeFullscreenModeDirectly(opeItem, mode, callControl);
            }
        }

        /// <summary>Gives the window its normal style and state back after full-screen mode.</summary>
        private void RefreshAfterFullscreen()
        {
            RestoreWindowStyle();
            UpdateLayout();
            RefreshTabLayout();
        }

        /// <summary>Lays the tabs out again once the covering window has gone.</summary>
        private void RefreshAfterDummyWindow()
        {
            UpdateLayout();
            RefreshTabLayout();
            ActivateAndFocus();
        }

        private void RefreshTabLayout()
        {
            foreach (object item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tab)
                {
                    tab.ExecParentSizing();
                }
            }
        }

        /// <summary>
        /// Tells the user when the server holds a newer version of the program than this one
        /// (the version the server publishes in its registry section of the program).
        /// </summary>
        private void UpdateCheck()
        {
            try
            {
                string serverVersion = RegistryRemoteObjectManager.Instance.ASDB.GetStringRegistry(SERVER_SETTING_SECTION, "ClientVersion");
                Version published;
                if (string.IsNullOrEmpty(serverVersion) || !Version.TryParse(serverVersion, out published))
                {
                    return;
                }
                Version mine = typeof(MasterWindow).Assembly.GetName().Version;
                if (published > mine)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Newer version on the server: " + published);
                    var message = new ASMMessageBox(
                        string.Format(Properties.Resources.UPDATE_CHECK_0001, published, mine),
                        MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, this);
                    message.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Update check failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Restores what the program showed before a remote restart (full-screen mode), then forgets it.
        /// </summary>
        private void DispatcherResetTimer_Tick(object sender, EventArgs e)
        {
            DispatcherResetTimer.Stop();
            RegistryAssistant.OperationValues kept = RegistryAssistant.Instance.OpeData;
            if (kept.HsMode != 1)
            {
                return;
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Restoring the state kept for the remote restart");
            if (kept.HsOpeFullScreenState && !IsFullscreenMode)
            {
                SetFullscreenMode(true, ConstantManager.CallControls.None);
            }
            kept.HsMode = 0;
            RegistryAssistant.Instance.WriteAllMaintenance();
        }

        /// <summary>Gets the program ready to close for a restart: tabs closed, state saved, the user told.</summary>
        private void ReadyClosing()
        {
            _frmClosingFlg = true;
            StopSessionTimers();
            CloseAllTabsForReboot();
            ShowRebootMessage();
        }

        /// <summary>Deletes the still images saved for the event-stored and dongle options.</summary>
        private void DeleteImageFilesInSavePath()
        {
            try
            {
                if (!ConstantManager.Instance.CheckKey("ImageSavePath"))
                {
                    return;
                }
                string folder = Path.Combine(ConstantManager.GetAssemblyPath(), ConstantManager.Instance.GetAsString("ImageSavePath"));
                if (!Directory.Exists(folder))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(folder, "*.jpg"))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Saved images not deleted: " + ex.Message);
            }
        }

        #endregion
    }
}
