/*
 * Builds and runs a device list grid for adding, editing, deleting and re-addressing network
 * equipment such as recorders, cameras, encoders, decoders and network microphones.
 * `_eqSettingViewModelList` holds the rows. `SetRegisteredDevice` puts a master row at index 0,
 * and sorting and failed detection keep it there. The master row's user name, password and
 * authentication are copied to checked rows. The other rows come from the database
 * (`SetRegisteredDevice`), from network detection (`btnSearch_Click`, then `StartDeviceDetection`,
 * `DeviceDetection_CompletedEvent`, `DgrDeviceUpdate`) or from the offline add dialog.
 * `_RecorderCount` is checked against `_LicenceRecorderMax` as recorder rows are checked, added or
 * deleted. IP change runs on a `BackgroundWorker` that blocks on `_lockEventChangeIPAddress`
 * twice: first until detection completes, then until the new addresses have been applied.
 */
#region Using Directives

using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.SettingContent;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsServices;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

#endregion

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    ///  Device Settings (Add & Edit)
    /// </summary>
    public partial class AdvancedSettingInnerAddDevice : UserControl
    {
        #region constant

        /// <summary>
        /// MACアドレス文字数
        /// </summary>
        private const int MAC_ADDRESS_LENGTH = 12;

        /// <summary>
        /// UserName列名
        /// </summary>
        private const string COL_NAME_USERNAME = "UserName";

        /// <summary>
        /// 100レコーダー用
        /// </summary>
        private const int LICENCE_RECORDER_COUNT = 100;

        #endregion constant

        #region Variable declaration

        /// <summary>
        /// Progress texts passed to `ShowProgressBar`: the first while device detection runs, the
        /// second while the connection check started by `BtnConnection_Click` runs.
        /// </summary>
        private readonly string SEARCH_MESSAGE = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0022;
        private readonly string GET_EQUIPMENT_INFO_MESSAGE = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0023;
        /// <summary>
        /// 機器検知処理
        /// </summary>
        private EquipmentDetection _eqDetection;

        /// <summary>
        /// 検知した機器の一覧
        /// </summary>
        private Lorvolin.Bus.AdminConsole.PSSSDK.DeviceData[] _detectedDeviceArray;

        /// <summary>
        /// Display texts for the operation combo. The constructor pairs them with the values 0 to
        /// 3, and `cboVariousOperation_ItemSelected` switches on those values to choose offline
        /// add, edit, delete or IP change.
        /// </summary>
        private static readonly string CBO_ITEM_OFFLINE_ADD = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0024;
        private static readonly string CBO_ITEM_EDIT = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0025;
        private static readonly string CBO_ITEM_DELETE = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0026;
        private static readonly string CBO_ITEM_IP_SETTING = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0027;

        /// <summary>
        /// 設定データモデル
        /// </summary>
        private ObservableCollection<EquipmentSettingDataModel> _eqSettingViewModelList =
            new ObservableCollection<EquipmentSettingDataModel>();

        /// <summary>
        /// 親ウィンドウ
        /// </summary>
        private System.Windows.Window _window;

        // UC_Progress
        private EquipmentProgressView _progress;

        // Back
        private FinishEquipmentSetting _delegateBackEquipmentSetting;

        // カメラ登録
        private GoToCameraRegistDisplay _delegateGoToCameraRegistDisplay;

        // 全選択
        private bool _isAllCheckEdit = false;
        /// <summary>
        /// `_isAllCheckEdit` and `_isGridCheckEdit` are re-entrancy guards. Each check-changed
        /// handler raises its own flag while it changes `IsChecked`. The other handler, fired
        /// through the binding by that change, sees the flag and returns at once, so the header box
        /// and the row boxes do not keep re-triggering each other.
        /// </summary>
        private bool _isGridCheckEdit = false;

        // IPアドレス変更？
        private List<EquipmentSettingDataModel> _changeIPAddressDeviceList =
            new List<EquipmentSettingDataModel>();

        // ﾘﾌﾞｰﾄ指示フラグ
        private bool _needChildReboot;

        /// <summary>
        /// Worker for the IP change run. `IpAddressSetting` creates a new one each time.
        /// `CancelChangeIPAddress` requests cancellation, and `bw_DoWorkChangeIPAddress` polls
        /// `CancellationPending` after detection and again before sending the new addresses.
        /// </summary>
        private BackgroundWorker _bw;
        /// <summary>
        /// Used here only for `CheckDeviceConnection`, which checks connectivity for the checked
        /// rows and reports back through the worker created in `BtnConnection_Click`.
        /// </summary>
        private EquipmentCatalogListSetting _eqCatalogListSetteing =
            new EquipmentCatalogListSetting();
        /// <summary>
        /// Starts unsignaled. The IP change worker waits on it twice.
        /// `DeviceDetection_CompletedEventByChangedIPAddress` sets it once detection is done, and
        /// `EventIPAddressSetupCompleted` sets it once address setup is done. Being an auto-reset
        /// event, each `Set` releases exactly one wait.
        /// </summary>
        private AutoResetEvent _lockEventChangeIPAddress = new AutoResetEvent(false);

        /// <summary>
        /// パスワードの行事の色
        /// </summary>
        private Brush _PasswordForeGround = null;

        /// <summary>
        /// パスワードの行事のフォント
        /// </summary>
        private FontFamily _PasswordFontFamily = null;

        private string _AllUserName = string.Empty;
        private string _NewPassword = string.Empty;


        // EventTimeSyncChecked
        private bool enableEventTimeSyncChecked = true;

        /// <summary>
        /// MAC address of the row whose preview snapshot was requested most recently.
        /// `DeviceDataGrid_CurrentCellChanged` compares it after the asynchronous fetch, so a
        /// snapshot that arrives after the selection has moved on is dropped instead of being shown
        /// under the wrong row.
        /// </summary>
        private string _PreviewTarget = string.Empty;

        /// <summary>
        /// レコーダー台数の現在値
        /// </summary>
        private int _RecorderCount;

        /// <summary>
        /// レコーダー台数のLicenceKeyの最大値
        /// </summary>
        private int _LicenceRecorderMax;

        /// <summary>
        /// カメラ登録画面への遷移処理
        /// </summary>
        public delegate void GoToCameraRegistDisplay(List<EquipmentSettingDataModel> eqModelList, List<EquipmentSettingDataModel> eqAllList);


        // Back時の処理
        public FinishEquipmentSetting DelegateBackEquipmentSetting
        {
            get { return _delegateBackEquipmentSetting; }
            set { _delegateBackEquipmentSetting = value; }
        }

        // Next時の処理
        public GoToCameraRegistDisplay DelegateGoToCameraRegistDisplay
        {
            // `NextBtn_Click` disables the Next button first and only then checks this delegate.
            // When the delegate is null the button therefore stays disabled until detection
            // completes or `NoticeCompletedGoToCameraRegistScreen` is called.
            get { return _delegateGoToCameraRegistDisplay; }
            set { _delegateGoToCameraRegistDisplay = value; }
        }

        // 親ウィンドウ
        public System.Windows.Window ParentWindow
        {
            // The same field is also written by `SetRegisteredDevice` and by a successful
            // `StartDeviceDetection`. `OffLineSetting`, `EditSetting` and `IpAddressSetting` read
            // `_window.DataContext` directly, so one of these assignments must happen before those
            // operations run.
            get { return _window; }
            set { _window = value; }
        }

        /// <summary>
        /// ﾘﾌﾞｰﾄ指示フラグ
        /// </summary>
        public bool NeedChildReboot
        {
            get { return _needChildReboot; }
            set { _needChildReboot = value; }
        }

        /// <summary>
        /// Guard read by `CheckedTimeSyncCheckBox`. While it is false, the Checked events that the
        /// handler triggers itself by writing check states are ignored.
        /// </summary>
        public bool EnableEventTimeSyncChecked
        {
            get { return enableEventTimeSyncChecked; }
            set { enableEventTimeSyncChecked = value; }
        }

        #endregion Variable declaration

        #region Constructor

        /// <summary>
        /// Builds the operation combo, wires every button and grid event, binds the grid to the row
        /// collection and reads display and licence constants. The rows themselves are filled later
        /// by `SetRegisteredDevice`.
        /// </summary>
        public AdvancedSettingInnerAddDevice()
        {
            InitializeComponent();

            // The combo is bound to a `DataView` with a `Text` column for display and an int
            // `Value` column, so `SelectedValue` yields 0 to 3. Value 1 (edit) is selected by
            // default.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Text", typeof(String));
            dataTable.Columns.Add("Value", typeof(int));
            // 0:オフライン追加 1:編集 2:削除 3:IP変更
            dataTable.Rows.Add(new object[] { CBO_ITEM_OFFLINE_ADD, 0 });
            dataTable.Rows.Add(new object[] { CBO_ITEM_EDIT, 1 });
            dataTable.Rows.Add(new object[] { CBO_ITEM_DELETE, 2 });
            dataTable.Rows.Add(new object[] { CBO_ITEM_IP_SETTING, 3 });
            this.cboVariousOperation.DisplayMemberPath = "Text";
            this.cboVariousOperation.SelectedValuePath = "Value";
            this.cboVariousOperation.ItemsSource = dataTable.DefaultView;
            this.cboVariousOperation.SelectedValue = 1;

            // IP登録
            this.BtnSearch.Click += new RoutedEventHandler(this.btnSearch_Click);

            // 戻る
            this.BackBtn.Click += new RoutedEventHandler(this.BackBtn_Click);

            // カメラ登録
            this.NextBtn.Click += new RoutedEventHandler(this.NextBtn_Click);

            // 接続確認
            this.BtnConnection.Click += new RoutedEventHandler(this.BtnConnection_Click);

            // 現在のセル
            this.DeviceDataGrid.CurrentCellChanged +=
                new EventHandler<EventArgs>(this.DeviceDataGrid_CurrentCellChanged);
            // Filters each keystroke into the detection-time box so that it only ever holds a
            // number of at most two characters. The 5 to 30 second range is checked separately in
            // `CheckDeviceDetectTime`.
            this.SearchTime.PreviewTextInput +=
                new TextCompositionEventHandler(this.SearchTime_PreviewTextInput);
            
            // `DataGridSortingHandler` later replaces both this field and `ItemsSource` with a new
            // collection. Code must therefore always go through `_eqSettingViewModelList` or the
            // grid rather than keep an earlier reference.
            this.DeviceDataGrid.ItemsSource = _eqSettingViewModelList;

            // Sorting is handled manually so the master row stays at index 0. The default
            // `DataGrid` sort would move it.
            this.DeviceDataGrid.Sorting += new DataGridSortingEventHandler(DataGridSortingHandler);
            // These two handlers move focus to the row's `PasswordBox` when a template cell starts
            // editing. When an edit ends, they push master-row user names and passwords to the
            // checked rows.
            this.DeviceDataGrid.PreparingCellForEdit += new EventHandler<DataGridPreparingCellForEditEventArgs>(Cell_Edit);
            this.DeviceDataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(Cell_Editend);

            // 固定フレーム1
            var constantValue = ConstantManager.Instance.GetAsInt("AdvancedSetupStep1FixedColumn");
            // Frozen columns are applied only for values 0 to 10. For example, 3 keeps the first
            // three columns fixed while scrolling, while -1 or 11 leaves the grid's default.
            if ((0 <= constantValue) && (constantValue <= 10))
            {
                DeviceDataGrid.FrozenColumnCount = constantValue;
            }

            // 機器サーチ責務
            this._eqDetection = EquipmentDetection.Instance;

            EnableEventTimeSyncChecked = true;

            // Licenceレコーダー台数
            this._LicenceRecorderMax = ConstantManager.Instance.GetAsInt("MaxRecorder");

            // Licence台数取得
            int cameraMax = ConstantManager.Instance.GetAsInt("MaxIndependenceCamera");
            // The licence manager may adjust every count through `ref`. Only the recorder maximum
            // is kept, in `_LicenceRecorderMax`. The camera, encoder and microphone counts are
            // locals that are dropped after the call.
            int encoderMax = ConstantManager.Instance.GetAsInt("MaxIndependenceEncoder");
            int networkMicMax = ConstantManager.Instance.GetAsInt("MaxIndependenceNetworkMic");
            LicenceKeyManage.Instance.GetOptionInfoCountFromRegistKeyInfoOptionList(ref this._LicenceRecorderMax, ref cameraMax, ref encoderMax, ref networkMicMax);

            // The constants are in seconds and are converted to milliseconds before being stored
            // as resources for the XAML to read. For example, a constant of 2 becomes 2000.
            int deviceTooltipInitialShowDelay = ConstantManager.Instance.GetAsInt("DeviceTooltipInitialShowDelay") * 1000;
            this.Resources["D_ToolTipInitialShowDelay"] = deviceTooltipInitialShowDelay;
            int deviceTooltipShowDuration = ConstantManager.Instance.GetAsInt("DeviceTooltipShowDuration") * 1000;
            this.Resources["D_ToolTipShowDuration"] = deviceTooltipShowDuration;
        }

        #endregion Constructor

        #region View event

        /// <summary>
        /// The handler is removed and then added, so however often rendering happens, exactly one
        /// subscription to `ItemSelected` remains. The password cell brush and font are captured
        /// here as the starting values that `Cell_Edit` applies to password boxes.
        /// </summary>
        protected override void OnRender(DrawingContext cont)
        {
            //特定のレコーダーにしか表示がされないので、onRanderに追加
            this.cboVariousOperation.ItemSelected -= new System.Windows.RoutedEventHandler(cboVariousOperation_ItemSelected);
            this.cboVariousOperation.ItemSelected += new System.Windows.RoutedEventHandler(cboVariousOperation_ItemSelected);

            //以下、「Loaded」イベントを使用しても設定できない為ここに移動してきました。
            _PasswordForeGround = ResourceAssistant.GetResources("ASMSelectedForegroundBrush") as Brush;
            // Starting font for password boxes. `Pass_Gotfocus` overwrites it with the actual cell
            // font once a password cell gets focus.
            _PasswordFontFamily = SearchTime.FontFamily;
        }

        /// <summary>
        /// Starts detection with a modal progress dialog. Progress is reported through
        /// `DeviceDetectionProgress_ChangedEvent` and the result through
        /// `DeviceDetection_CompletedEvent`. If the search time is invalid or detection fails to
        /// start, `StartDeviceDetection` shows a message and nothing else happens.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            StartDeviceDetection(this._window,
                new DeviceDetectionProgressChangedEventHandler(DeviceDetectionProgress_ChangedEvent),
                new DeviceDetectionCompletedEventHandler(DeviceDetection_CompletedEvent), true);
        }

        /// <summary>
        /// Hands control back to the owner through the back delegate, if one is set.
        /// </summary>
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this._delegateBackEquipmentSetting != null)
            {
                this._delegateBackEquipmentSetting();
            }
        }

        /// <summary>
        /// Collects every non-master row, finds the time-sync master recorder and keeps only the
        /// checked rows, without duplicates. It points each remaining row's time sync at the
        /// master, copies the grid credentials into offline cameras and encoders, and passes both
        /// lists to the camera registration delegate. The button stays disabled until
        /// `NoticeCompletedGoToCameraRegistScreen` re-enables it.
        /// </summary>
        private void NextBtn_Click(object sender, RoutedEventArgs e)
        {
            NextBtn.IsEnabled = false;
            if (this._delegateGoToCameraRegistDisplay != null)
            {
                List<EquipmentSettingDataModel> eqAllList = GetEquipmentInfoList();

                // Scans every non-master row, checked or not. Each recorder with `TimeSync` set
                // overwrites the value, so with two such recorders the later one in grid order
                // becomes the time source.
                string timeSyncDevice = string.Empty;
                foreach (EquipmentSettingDataModel device in eqAllList)
                {
                    EquipmentSettingType equipmentSettingType = device.EquipmentType;
                    switch (equipmentSettingType)
                    {
                        case EquipmentSettingType.Recoder:
                            if (device.TimeSync)
                            {
                                timeSyncDevice = device.IpAddress;
                            }
                            break;
                        default:
                            break;
                    }
                }
                //除外処理
                List<EquipmentSettingDataModel> registedEquipment = eqAllList.Where(data => data.IsChecked).ToList();
                List<string> registedHttpPortList = new List<string>();
                List<string> registedMacAddressList = new List<string>();
                List<EquipmentSettingDataModel> registedEquipmentList = new List<EquipmentSettingDataModel>();
                foreach (EquipmentSettingDataModel registedDevice in registedEquipment)
                {
                    if (!registedHttpPortList.Contains(registedDevice.IpAddress + ":" + registedDevice.HttpPort) &&
                        !registedMacAddressList.Contains(registedDevice.MacAddress))
                    {
                        registedHttpPortList.Add(registedDevice.IpAddress + ":" + registedDevice.HttpPort);
                        if (!string.IsNullOrEmpty(registedDevice.MacAddress))
                        {
                            registedMacAddressList.Add(registedDevice.MacAddress);
                        }
                        registedEquipmentList.Add(registedDevice);
                    }
                }

                //After Sync Time
                foreach (EquipmentSettingDataModel registedEquipmentInfo in registedEquipmentList)
                {
                    // A row that is not itself the time master gets the master recorder's IP as
                    // its primary sync address, and auto sync is switched on. The master recorder
                    // itself, and every row when no master exists, gets an empty address and auto
                    // sync off.
                    if (!registedEquipmentInfo.TimeSync && !string.IsNullOrEmpty(timeSyncDevice))
                    {
                        registedEquipmentInfo.TimeSyncSettingInfo.PrimarySyncAddress = timeSyncDevice;
                        registedEquipmentInfo.TimeSyncSettingInfo.AutoTimeSyncFlag = true;
                    }
                    else
                    {
                        registedEquipmentInfo.TimeSyncSettingInfo.PrimarySyncAddress = "";
                        registedEquipmentInfo.TimeSyncSettingInfo.AutoTimeSyncFlag = false;
                    }
                    // Offline cameras and encoders keep their credentials in two places,
                    // `EquipmentInfo` and each camera of `RecorderInfo`. Both are overwritten with
                    // the authentication type, user name and password typed in the grid, so
                    // registration uses the edited values.
                    if (registedEquipmentInfo.OffLineFlag)
                    {
                        switch (registedEquipmentInfo.EquipmentType)
                        {
                            case EquipmentSettingType.Camera:
                            case EquipmentSettingType.Encoder:
                                if (registedEquipmentInfo.EquipmentInfo != null)
                                {
                                    registedEquipmentInfo.EquipmentInfo.Authentication =
                                        (HttpConnection.AuthenticationType)registedEquipmentInfo.Authentication;
                                    registedEquipmentInfo.EquipmentInfo.EquipmentLoginId =
                                        registedEquipmentInfo.UserName;
                                    registedEquipmentInfo.EquipmentInfo.EquipmentLoginPass =
                                        registedEquipmentInfo.Password;
                                }
                                if (registedEquipmentInfo.RecorderInfo != null)
                                {
                                    registedEquipmentInfo.RecorderInfo.Authentication =
                                        (HttpConnection.AuthenticationType)registedEquipmentInfo.Authentication;

                                    foreach (CameraModel camera in registedEquipmentInfo.RecorderInfo.CameraList.Values)
                                    {
                                        camera.Authentication =
                                            (HttpConnection.AuthenticationType)registedEquipmentInfo.Authentication;
                                        camera.CameraLogId = registedEquipmentInfo.UserName;
                                        camera.CameraLogPass = registedEquipmentInfo.Password;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                // The first list holds the checked, de-duplicated rows to register. The second
                // holds every non-master row in grid order, checked or not.
                this._delegateGoToCameraRegistDisplay(registedEquipmentList, eqAllList);
            }
        }

        /// <summary>
        /// Connection check for the checked rows. It returns silently when nothing is checked. It
        /// refuses with a message if any checked row is an online device that is already
        /// registered. Otherwise it starts the check and shows a modal progress dialog until
        /// `eventCompletedCheckDeviceConnection` closes it.
        /// </summary>
        private void BtnConnection_Click(object sender, RoutedEventArgs e)
        {
            List<EquipmentSettingDataModel> eqModelList = GetEquipmentInfoList();
            List<EquipmentSettingDataModel> targetList =
                eqModelList.Where(data => data.IsChecked).ToList();

            if (targetList.Count <= 0)
            {
                return;
            }

            foreach (EquipmentSettingDataModel model in targetList)
            {
                if (!model.OffLineFlag && model.IsRegistered)
                {
                    // 登録済みのオンライン機器が含まれている場合は接続確認できない
                    ASMMessageBox msgDlg = new ASMMessageBox(
                            SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0046,
                            "",
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            System.Windows.Window.GetWindow(this));

                    msgDlg.ShowDialog();
                    return;
                }
            }

            // Only progress and completion handlers are attached here. The worker and the target
            // list are handed to `CheckDeviceConnection`. Progress goes to `bw_ProgressChanged`,
            // which needs `_progress`, and the result goes to
            // `eventCompletedCheckDeviceConnection`.
            BackgroundWorker bw = new BackgroundWorker();
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(eventCompletedCheckDeviceConnection);
            this._eqCatalogListSetteing.CheckDeviceConnection(bw, targetList);

            // `ShowDialog` inside `ShowProgressBar` blocks here. The check must therefore already
            // be running when the dialog opens, and the completion handler is what closes it and
            // lets this method return.
            ShowProgressBar(GET_EQUIPMENT_INFO_MESSAGE, true);
        }

        /// <summary>
        /// Opens the time synchronization dialog for the selected row's settings and centers it on
        /// the parent window. The returned settings replace the row's settings only when the dialog
        /// ends with OK. Nothing happens when no row is selected.
        /// </summary>
        private void BtnSyncSetting_Click(object sender, RoutedEventArgs e)
        {
            EquipmentSettingDataModel view = DeviceDataGrid.SelectedItem as EquipmentSettingDataModel;

            if (view != null)
            {
                TimeSynchronizationWindow dialog = new TimeSynchronizationWindow(view.TimeSyncSettingInfo);
                dialog.Owner = _window;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialog.ShowDialog();
                if (dialog.DialogResult == true)
                {
                    view.TimeSyncSettingInfo = dialog.TimeSyncSettingInfo;
                }
            }
        }

        /// <summary>
        /// Updates the preview panel for the newly selected row. The work is queued with
        /// `BeginInvoke` so that it runs after the grid has settled its selection. The master row
        /// is ignored. Online devices have their snapshot fetched on a pool thread. Offline devices
        /// leave the bitmap null, which shows the "no preview" text.
        /// </summary>
        private void DeviceDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(async () =>
            {
                if (DeviceDataGrid.SelectedItem == null) return;
                var targetData = DeviceDataGrid.SelectedItem as EquipmentSettingDataModel;

                if (targetData.IsMaster)
                {
                    return;
                }
                txtImageIPAddress.Text = targetData.IpAddress + ":" + targetData.HttpPort;
                txtImageEquipmentTitle.Text = targetData.CameraName;
                // Recorded before the `await`. If the user selects another row during the fetch,
                // this value changes, and the check after the fetch drops the stale image.
                _PreviewTarget = targetData.MacAddress;
                NoPreviewText.Visibility = Visibility.Hidden;
                PreviewCanvas.Source = null;

                System.Drawing.Bitmap bmp = null;
                if (!targetData.OffLineFlag)
                {
                    await Task.Run(() =>
                    {
                        bmp = ImageAssistant.GetSnapshotForEquipmentSetting(targetData.IpAddress,
                            targetData.HttpPort,
                            targetData.EquipmentType,
                            targetData.ModelName,
                            targetData.UserName,
                            targetData.Password,
                            targetData.SslFlag,
                            (HttpConnection.AuthenticationType)targetData.Authentication,
                            targetData.RecorderInfo,
                            targetData.IsRegistered);
                    });
                }
                // Drops the result when another row was selected during the fetch. For example,
                // the user clicks a row with MAC ...55, then one with ...66 before the snapshot
                // for ...55 returns; the ...55 image is then not shown.
                if (_PreviewTarget != targetData.MacAddress)
                {
                    return;
                }
                if (bmp != null)
                {
                    // The `System.Drawing` bitmap is converted to an image source for the canvas
                    // and then disposed in `finally`, so it is released even if the conversion
                    // throws.
                    try
                    {
                        NoPreviewText.Visibility = Visibility.Hidden;
                        PreviewCanvas.Source = null;
                        PreviewCanvas.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp,
                            ImageAssistant.ConvertImageFormat.JPG);
                    }
                    finally
                    {
                        if (bmp != null)
                        {
                            bmp.Dispose();
                            bmp = null;
                        }
                    }
                }
                else
                {
                    PreviewCanvas.Source = null;
                    NoPreviewText.Visibility = Visibility.Visible;
                }
            }));
        }

        /// <summary>
        /// Checks the text as it would read with the new input appended at the end. Input is
        /// rejected when that text is not an int or is longer than two characters. For example, "1"
        /// then "5" gives "15", which is accepted. "15" then "0" gives "150", which is rejected. A
        /// leading "-" is rejected because "-" alone fails `TryParse`.
        /// </summary>
        private void SearchTime_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool handle = false;
            string inputString = this.SearchTime.Text + e.Text;
            int num;
            if (!Int32.TryParse(inputString, out num))
            {
                handle = true;
            }
            else
            {
                handle = false;
            }
            // 3桁以上は入らないようにする
            if (inputString.Length > 2)
            {
                handle = true;
            }

            e.Handled = handle;
        }

        /// <summary>
        /// Dispatches the selected operation. `SelectedValue` holds the int from the `DataTable`,
        /// so it is compared as its string form. Delete is awaited because it waits asynchronously
        /// on the database semaphore. Any other value does nothing.
        /// </summary>
        private async void cboVariousOperation_ItemSelected(object sender, RoutedEventArgs e)
        {
            // cboMode.SelectedValueは数値が返ってくるがstring型なので、string型に変換
            switch (this.cboVariousOperation.SelectedValue.ToString())
            {
                // オフライン追加
                case "0":
                    OffLineSetting();
                    break;
                case "1":
                    // 編集
                    EditSetting();
                    break;
                case "2":
                    // 削除
                    await SelectedItemDelete();
                    break;
                case "3":
                    // IP変更
                    IpAddressSetting();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Progress from the connection check. The null check covers reports that arrive before
        /// `ShowProgressBar` has created the view.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_progress != null)
            {
                _progress.ProgressChange(e.ProgressPercentage);
            }
        }


        /// <summary>
        /// Translates each returned row's `DeviceStatus` into the text shown in the `Result` column
        /// and the error highlight. `Connected` clears both, each listed failure gets its own
        /// message, and any unlisted status gets a generic message. The progress dialog is closed
        /// in every case, including when no result list came back.
        /// </summary>
        private void eventCompletedCheckDeviceConnection(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                List<EquipmentSettingDataModel> resultList =
                    e.Result as List<EquipmentSettingDataModel>;

                foreach (EquipmentSettingDataModel resultData in resultList)
                {
                    switch (resultData.DeviceStatus)
                    {
                        case DeviceStatus.Connected:
                            resultData.Result = String.Empty;
                            resultData.ErrorColor = false;
                            break;
                        case DeviceStatus.UserAuthenticationDisconnected:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0032;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.FtpDisconnected:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0033;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.Timeout:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0044;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.HttpModelError:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0034;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.HttpSoftwareError:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0035;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.HttpTypeError:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0036;
                            resultData.ErrorColor = true;
                            break;
                        case DeviceStatus.AsmConnectionError:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0037;
                            resultData.ErrorColor = true;
                            break;
                        default:
                            resultData.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0038;
                            resultData.ErrorColor = true;
                            break;
                    }
                }
            }
            CloseProgressBar();
        }

        /// <summary>
        /// Header checkbox handler. Checking ticks every row, while counting newly ticked
        /// unregistered recorders against the licence. For example, with a maximum of 100 and a
        /// count of 99, the first new recorder brings the count to 100 and stays ticked. The second
        /// brings it to 101, so the count is decremented back and that row is unticked. Unchecking
        /// reverses this.
        /// </summary>
        private void AllSelectCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            // IsCheckedが変わった時にIndividualCheckBox_CheckChangedが呼ばれないように
            if (_isGridCheckEdit)
            {
                return;
            }
            _isAllCheckEdit = true;
            if ((sender as CheckBox).IsChecked == true)
            {
                foreach (EquipmentSettingDataModel item in DeviceDataGrid.ItemsSource)
                {
                    if (item.IsMaster)
                    {
                        item.IsChecked = false;
                    }
                    item.IsChecked = true;
                    if (!item.IsRegistered && !item.IsMaster && item.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        this._RecorderCount++;
                        if (this._RecorderCount > this._LicenceRecorderMax)
                        {
                            this._RecorderCount--;
                            item.IsChecked = false;
                        }
                    }
                }
            }
            else
            {
                // Before clearing, the count is decremented for each row that is a ticked,
                // unregistered, non-master recorder. Those are the rows the checking branch and
                // the per-row handler counted.
                foreach (EquipmentSettingDataModel item in DeviceDataGrid.ItemsSource)
                {
                    if (!item.IsMaster && item.IsChecked && !item.IsRegistered && item.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        this._RecorderCount--;
                    }
                    item.IsChecked = false;
                }
            }
            _isAllCheckEdit = false;
        }

        /// <summary>
        /// Row checkbox handler. For an unregistered recorder it recounts from scratch: registered
        /// recorders count whether ticked or not, plus the ticked unregistered ones. For example,
        /// with 98 registered and 3 ticked new recorders the total is 101. That is over a maximum
        /// of 100, so the row just ticked is unticked and the handler returns.
        /// </summary>
        private void GridCheckBox_CheckCheanged(object sender, RoutedEventArgs e)
        {
            if (_isAllCheckEdit)
            {
                return;
            }
            _isGridCheckEdit = true;
            var eqData = (sender as CheckBox).DataContext as EquipmentSettingDataModel;
            if (eqData.IsMaster != true && eqData.IsRegistered != true && eqData.EquipmentType == EquipmentSettingType.Recoder)
            {
                const int NONE_CHECK = 0;
                int check = NONE_CHECK;
                foreach (EquipmentSettingDataModel item in DeviceDataGrid.ItemsSource)
                {
                    if (!item.IsMaster && item.IsRegistered && item.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        check++;
                    }
                    else if (!item.IsMaster && !item.IsRegistered && item.EquipmentType == EquipmentSettingType.Recoder && item.IsChecked)
                    {
                        check++;
                    }
                }
                this._RecorderCount = check;
                if (this._RecorderCount > this._LicenceRecorderMax && eqData.IsChecked)
                {
                    eqData.IsChecked = false;
                    return;
                }
            }

            // Sets the header state. It is ticked when every non-master row is ticked
            // (`Items.Count - 1` leaves out the master row), unticked when none is, and
            // indeterminate (null) otherwise. For example, 5 rows including the master with 4
            // ticked gives ticked, and with 2 ticked gives indeterminate.
            var checkCount = (DeviceDataGrid.ItemsSource as IEnumerable<EquipmentSettingDataModel>)
                .Where(data => !data.IsMaster)
                .Where(data => data.IsChecked == true)
                .Count();
            if (checkCount > 0 && DeviceDataGrid.Items.Count - 1 == checkCount)
            {
                AllSelectCheckBox.IsChecked = true;
            }
            else if (checkCount == 0)
            {
                AllSelectCheckBox.IsChecked = false;
            }
            else
            {
                AllSelectCheckBox.IsChecked = null;
            }
            _isGridCheckEdit = false;
        }

        /// <summary>
        /// Keeps at most one recorder as the time-sync master. A tick made by the user, detected
        /// through `IsMouseOver`, first asks for confirmation, and Cancel reverts it. Then every
        /// recorder's `TimeSync` is cleared and the clicked box's state is restored. The guard flag
        /// makes the Checked events caused by these writes return early.
        /// </summary>
        private void CheckedTimeSyncCheckBox(object sender, RoutedEventArgs e)
        {
            //チェックスルー
            if (!EnableEventTimeSyncChecked)
            {
                return;
            }

            EnableEventTimeSyncChecked = false;

            //変更した行のチェックボックス
            CheckBox obj = sender as CheckBox;
            bool? newstat = obj.IsChecked;

            //ユーザの操作によるチェック状態であるかどうかを確認
            if ((newstat == true) && (obj.IsMouseOver == true))
            {
                Window ownerwin = Window.GetWindow(this);
                ASMMessageBox dialog =
                    new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0040,
                                        "",
                                        MessageBoxButton.OKCancel,
                                        MessageBoxImage.Asterisk,
                                        MessageBoxResult.Cancel,
                                        ownerwin);
                dialog.ShowDialog();
                if (dialog.Result == MessageBoxResult.Cancel)
                {
                    //チェックをキャンセル状態へ
                    obj.IsChecked = false;
                    //終了
                    EnableEventTimeSyncChecked = true;
                    return;
                }
            }

            // Clears the flag on every recorder row, including the clicked one. Writing `newstat`
            // back afterwards leaves only the clicked box ticked. When the box was being unticked,
            // `newstat` is false and no recorder stays ticked.
            foreach (EquipmentSettingDataModel v in DeviceDataGrid.Items)
            {
                if (v.EquipmentType == EquipmentSettingType.Recoder)
                {
                    v.TimeSync = false;
                }
            }

            obj.IsChecked = newstat;

            EnableEventTimeSyncChecked = true;
        }

        /// <summary>
        /// Called by the owner when the camera registration screen has finished. It re-enables
        /// Next, which `NextBtn_Click` disabled.
        /// </summary>
        public void NoticeCompletedGoToCameraRegistScreen()
        {
            NextBtn.IsEnabled = true;
        }

        #endregion View event

        #region Public method

        /// <summary>
        /// Creates a new progress view each call, replacing `_progress`. The modal path blocks the
        /// caller until `CloseProgressBar` runs. The non-modal path returns at once and disables
        /// the main window instead. The IP change worker needs that, because it must go on to wait
        /// for detection after starting it.
        /// </summary>
        private void ShowProgressBar(string message, bool showModal = true)
        {
            _progress = new EquipmentProgressView(Visibility.Collapsed, null);
            // Owned by the parent window when one has been set, otherwise by the window that hosts
            // this control, so it opens centered over one of them.
            _progress.Owner = (_window != null) ? _window : Window.GetWindow(this);
            _progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _progress.ProgressChange(0);
            _progress.ProgressStringChange(message);
            if (showModal)
            {
                _progress.ShowDialog();
            }
            else
            {
                // メインを触らせないようにする
                App.MasterWindow.IsEnabled = false;
                _progress.Show();
            }
        }

        /// <summary>
        /// Marshals to the progress view's dispatcher, so it can be called from the IP change
        /// worker thread as well as from the UI. The main window is re-enabled, focused and
        /// activated only when it was disabled, which only the non-modal path does. `_progress`
        /// must already exist.
        /// </summary>
        private void CloseProgressBar()
        {
            _progress.Dispatcher.Invoke((Action)(() =>
            {
                _progress.Close();
                if (!App.MasterWindow.IsEnabled)
                {
                    App.MasterWindow.IsEnabled = true;
                    App.MasterWindow.Focus();
                    App.MasterWindow.Activate();
                }
            }));
        }

        #endregion Public method

        #region Private method

        /// <summary>
        /// Progress from a normal search is shown one to one.
        /// </summary>
        private void DeviceDetectionProgress_ChangedEvent(object sender, DeviceDetectionProgressChangedEventArgs e)
        {
            _progress.ProgressChange(e.ProgressPercentage);
        }

        /// <summary>
        /// The IP change shows detection in the 0 to 30% range of the bar. For example, 50% maps to
        /// 50/100×30 = 15, and 100% maps to 30. The cast truncates, so 33% maps to 9.9, shown as 9.
        /// </summary>
        private void DeviceDetectionProgress_ChangedEventByChangedIPAddress(object sender, DeviceDetectionProgressChangedEventArgs e)
        {
            // 0%～30%で割合を表示する
            int progressValue = (int)(((e.ProgressPercentage / 100f) * 30f));

            _progress.ProgressChange(progressValue);
        }
        /// <summary>
        /// Handles the end of a normal search. Detected devices are filtered, ordered and appended
        /// as rows, and the header checkbox is updated. On failure a message is shown and the list
        /// is cut back to the master row. The detection module is told the search is over, and Next
        /// is re-enabled on both paths.
        /// </summary>
        private void DeviceDetection_CompletedEvent(object sender, DeviceDetectionCompletedEventArgs e)
        {
            this.NextBtn.IsEnabled = false;

            CloseProgressBar();
            List<DeviceData> devicesL = new List<DeviceData>();

            if (e.Result == ErrorCode.Success)
            {
                foreach (DeviceData devicedata1 in e.Devices)
                {
                    // Models missing from `LineupList` are kept. Models listed there are kept only
                    // when their value does not parse as 0.
                    if (CameraEliminateManager.Instance.LineupList.ContainsKey(devicedata1.ModelName) == false
                        || int.Parse(CameraEliminateManager.Instance.LineupList[devicedata1.ModelName]) != 0)
                    {
                        bool CheckHitFlag = true;
                        foreach (EquipmentSettingDataModel eqData in _eqSettingViewModelList)
                        {
                            if (eqData.IsMaster == false && eqData.OffLineFlag == false)
                            {
                                string tmpEqDataMacAddress = eqData.MacAddress;
                                // Two-port recorder rows store the detected MAC plus one (see
                                // `DgrDeviceUpdate`), so one is subtracted before comparing. For
                                // example, "00-11-22-33-44-56" loses its dashes, is parsed as hex,
                                // decremented and printed as "1122334455". It is then upper-cased
                                // and padded back to 12 characters as "001122334455".
                                if (eqData.EquipmentType == EquipmentSettingType.Recoder && NxSeriesCommon.IsTwoPortRecoderNV(eqData.ModelName) == true)
                                {
                                    APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, eqData.MacAddress);
                                    tmpEqDataMacAddress = DeviceSettingAssistant.ConvertMacAddr(System.Convert.ToString(System.Convert.ToInt64(eqData.MacAddress.Replace("-", ""), 16) - 1, 16).ToUpper().PadLeft(MAC_ADDRESS_LENGTH, '0'));
                                }

                                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, tmpEqDataMacAddress + " = " + devicedata1.MACAddress.ToString());
                                // A detected device whose MAC matches an online, non-master row
                                // already in the grid is skipped, so searching again does not
                                // duplicate rows. Offline rows are not compared, so their devices
                                // can appear again as detected rows.
                                if (tmpEqDataMacAddress == DeviceSettingAssistant.ConvertMacAddr(devicedata1.MACAddress.ToString()))
                                {
                                    CheckHitFlag = false;
                                    break;
                                }
                            }
                        }

                        if (CheckHitFlag)
                        {
                            //機器種別順に並べる
                            EquipmentSettingType newEqtype = EquipmentSettingDataModel.AnalyzeEquipmentTypeFromCatalogName(devicedata1.ModelName);
                            // Insertion keeps `devicesL` in ascending type order and keeps arrival
                            // order within one type. The scan from the end finds the last element
                            // whose type is not greater than the new one and inserts after it. For
                            // example, types [1,1,3] plus a new 2 stops at index 1 and inserts at
                            // 2, giving [1,1,2,3]. If nothing matches, the index stays -1 and the
                            // device goes first.
                            int insertIdx = -1;
                            for (int targetIdx = (devicesL.Count() - 1); targetIdx >= 0; targetIdx--)
                            {
                                EquipmentSettingType targetEqtype = EquipmentSettingDataModel.AnalyzeEquipmentTypeFromCatalogName(devicesL[targetIdx].ModelName);
                                if (newEqtype >= targetEqtype)
                                {
                                    insertIdx = targetIdx;
                                    break;
                                }
                            }
                            devicesL.Insert(insertIdx + 1, devicedata1);
                        }
                    }
                }

                // Inserting each item at the front reverses the list, so the final order is
                // descending by type, and within one type it is the reverse of arrival. For
                // example, [a1, a2, b] becomes [b, a2, a1].
                List<DeviceData> devices = new List<DeviceData>();
                for (int DeviceDataIdx = 0; DeviceDataIdx < devicesL.Count(); DeviceDataIdx++)
                {
                    devices.Insert(0, devicesL[DeviceDataIdx]);
                }

                // Rows are appended after the existing ones. `DgrDeviceUpdate` may also open the
                // administrator registration dialog before the empty-field flags are refreshed.
                DgrDeviceUpdate(devices);
                SetAllUserNameAndPasswordError();
                // 全選択
                int checkCount = (DeviceDataGrid.ItemsSource as IEnumerable<EquipmentSettingDataModel>)
                    .Where(data => !data.IsMaster)
                    .Where(data => data.IsChecked == true)
                    .Count();
                if (checkCount > 0 && DeviceDataGrid.Items.Count - 1 == checkCount)
                {
                    AllSelectCheckBox.IsChecked = true;
                }
                else if (checkCount == 0)
                {
                    AllSelectCheckBox.IsChecked = false;
                }
                else
                {
                    AllSelectCheckBox.IsChecked = null;
                }
            }
            else
            {
                // 機器が最初から見つからなかった
                ASMMessageBox dialog = new ASMMessageBox(
                        SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0002,
                        "",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.OK,
                        System.Windows.Window.GetWindow(this));
                // After the message, everything except index 0, the master row, is removed from
                // the grid, including rows loaded from the database.
                dialog.ShowDialog();
                EquipmentSettingDataModel dataModel = _eqSettingViewModelList[0];
                _eqSettingViewModelList.Clear();
                _eqSettingViewModelList.Add(dataModel);
            }

            // 設定データに変更がないように片付ける？
            _eqDetection.DeviceDetectionCompleted();


            NextBtn.IsEnabled = true;
        }

        /// <summary>
        /// ﾃﾞﾊﾞｲｽ検知完了
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">DeviceDetectionCompletedEventArgs</param>
        private void DeviceDetection_CompletedEventByChangedIPAddress(object sender, DeviceDetectionCompletedEventArgs e)
        {
            //.Net FW提供のメソッド内部でDispatcherを使用している関係上、本メソッドの処理呼び出し元Threadは
            //機器設定画面のウインドウを生成したThreadとは別のThreadで実行される。
            //WPFの仕様上、ウインドウの所有権はThreadにあるので、別のThreadから機器設定画面操作はできない。
            //(ERRORになる)
            //ただし通信Threadでウインドウ操作を行いたいなら、App.MasterWindow.Dispatcher.Invokeを使用する。
            //MethodやDelegateの引数にはAction型を使用。Invoke内の処理はUIThreadで実行。

            this._detectedDeviceArray = null;
            // The array is cleared first, so a failed detection leaves it null, and the worker
            // then skips the address changes. A success stores the found devices for
            // `bw_DoWorkChangeIPAddress` to read.
            if (e.Result == ErrorCode.Success)
            {
                this._detectedDeviceArray = e.Devices;
            }
            else
            {
                // 機器が最初から見つからなかった
                ASMMessageBox dialog =
                    new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0002,
                        "",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.OK,
                        System.Windows.Window.GetWindow(this));
                dialog.ShowDialog();
            }

            _eqDetection.DeviceDetectionCompleted();
            // Releases the worker's first `WaitOne`. It comes after `_detectedDeviceArray` is
            // assigned, so the worker reads the finished result.
            this._lockEventChangeIPAddress.Set();

        }

        /// <summary>
        /// Closes the progress view when a worker completes, but only if a view has been created.
        /// </summary>
        private void bw_TimeLineRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this._progress != null)
            {
                this.CloseProgressBar();
            }
        }

        #endregion Private method

        #region public method

        /// <summary>
        /// 機器一覧にASｿﾌﾄから取得した機器情報の一覧を表示します
        /// </summary>
        public void SetRegisteredDevice(System.Windows.Window parentWindow)
        {
            // Loads every online and offline device from the database and rebuilds the grid. The
            // master row comes first, then the devices grouped by ascending type number through
            // the `SortedList`. Within a type, online rows come before offline rows because they
            // are added first. Every loaded recorder is counted into `_RecorderCount`.
            _window = parentWindow;

            SortedList<int, List<EquipmentSettingDataModel>> elist =
                new SortedList<int, List<EquipmentSettingDataModel>>();

            var eqDataList = this.GetDisplayEquipment();
            foreach (var data in eqDataList)
            {
                if (!elist.ContainsKey((int)data.EquipmentType))
                {
                    elist.Add((int)data.EquipmentType, new List<EquipmentSettingDataModel>());
                }
                elist[(int)data.EquipmentType].Add(data);
            }


            var eqDataList2 = this.SetDisplayOffLineEquipment();
            foreach (var data in eqDataList2)
            {
                if (!elist.ContainsKey((int)data.EquipmentType))
                {
                    elist.Add((int)data.EquipmentType, new List<EquipmentSettingDataModel>());
                }
                elist[(int)data.EquipmentType].Add(data);
            }


            // The collection and the counter are both reset, so calling this again does not
            // duplicate rows or count recorders twice.
            _eqSettingViewModelList.Clear();
            // レコーダーの台数を取得する為に初期化
            this._RecorderCount = 0;
            // The master row is the template for bulk input. It has empty credentials, a password
            // box limited to 32 characters, `IsChecked` true and `IsMaster` true. Its
            // authentication list comes from `GetAuthenticationItem` with the Master type, and
            // changing its authentication is pushed to the other rows by
            // `Authentication_SelectionChanged`.
            EquipmentSettingDataModel masterViewModel = new EquipmentSettingDataModel();
            masterViewModel.Icon = null;
            masterViewModel.UserName = String.Empty;
            masterViewModel.FailoverIcon = null;
            masterViewModel.PassBox = new PasswordBox
            {
                Password = String.Empty,
                MaxLength = 32,
                Style = ResourceAssistant.GetResources("MaterialDesignPasswordBox") as Style,
                FontFamily = DeviceDataGrid.FontFamily
            };
            (masterViewModel.PassBox as PasswordBox).FontFamily = DeviceDataGrid.FontFamily;
            masterViewModel.Password = String.Empty;
            masterViewModel.ViewPassword = String.Empty;
            masterViewModel.IsChecked = true;
            masterViewModel.IsMaster = true;
            int AuthenticationIsEnabled = 0;
            int Authentication = 0;
            masterViewModel.AuthenticationItem =
                DeviceSettingAssistant.GetAuthenticationItem(EquipmentSettingType.Master,
                                                            string.Empty, string.Empty,
                                                            true, true,
                                                            ref AuthenticationIsEnabled, ref Authentication);
            masterViewModel.Authentication = Authentication;
            masterViewModel.AuthenticationIsEnabled = AuthenticationIsEnabled;

            masterViewModel.Authentication_ValueChanged += Authentication_SelectionChanged;
            _eqSettingViewModelList.Add(masterViewModel);
            foreach (var eqData in elist.Values)
            {
                foreach (var data in eqData)
                {
                    // Every row loaded here, offline ones included, is marked registered.
                    // Registered recorders count toward the licence whether ticked or not, and the
                    // connection check refuses ticked rows that are registered and online.
                    data.IsRegistered = true;
                    if (data.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        // レコーダーの台数を取得する為に追加
                        this._RecorderCount++;
                        // The failover icon is cleared for recorders in the FailOver, FailBack or
                        // Normal state. Any other state gets an icon chosen by catalog name, state
                        // and equipment ID. Both loaders set `RecorderInfo` for every row they
                        // return.
                        if (data.RecorderInfo.FailoverMode == (int)FailOverStatus.FailOver ||
                            data.RecorderInfo.FailoverMode == (int)FailOverStatus.FailBack ||
                            data.RecorderInfo.FailoverMode == (int)FailOverStatus.Normal)
                        {
                            data.FailoverIcon = null;
                        }
                        else
                        {
                            data.FailoverIcon =
                                ResourceAssistant.GetEquipmentIcon(data.RecorderInfo.CatalogName, (FailOverStatus)data.RecorderInfo.FailoverMode, data.RecorderInfo.EquipmentId);
                        }
                    }
                    _eqSettingViewModelList.Add(data);
                }
            }

            SetAllUserNameAndPasswordError();

            // フェールオーバーの列表示
            FailoverIconVisibility();
        }
        /// <summary>
        /// 共通の認証方式が変更された時、共通認証方式を変更出来る全行に値を反映する。
        /// </summary>
        /// <param name="sender"></param>
        private void Authentication_SelectionChanged(EquipmentSettingDataModel sender)
        {
            // Copies the master row's authentication type to every ticked non-master row that is
            // not a recorder and whose `AuthenticationIsEnabled` is 1. Recorders are skipped;
            // their `Authentication` is set to 0 when loaded.
            foreach (var v in (ObservableCollection<EquipmentSettingDataModel>)DeviceDataGrid.ItemsSource)
            {
                if (!v.IsMaster && v.EquipmentType != EquipmentSettingType.Recoder
                    && v.AuthenticationIsEnabled == 1
                    && v.IsChecked)
                {
                    v.Authentication = sender.Authentication;
                }
            }
        }

        /// <summary>
        /// 機器検索プロセス開始
        /// </summary>
        /// <param name="targetWindow"></param>
        private bool StartDeviceDetection(Window targetWindow,
            DeviceDetectionProgressChangedEventHandler eventChange,
            DeviceDetectionCompletedEventHandler eventCompleted,
            bool showProgressModal = true)
        {
            // Rejects a search time outside 5 to 30 seconds before anything starts. The static
            // progress and completion handlers are set before detection starts, so events go to
            // whichever path called, the normal search or the IP change.
            if (!CheckDeviceDetectTime())
            {
                MessageBox.Show(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0001);
                return false;
            }
            EquipmentDetection.ChangeEvent = eventChange;
            EquipmentDetection.CompEvent = eventCompleted;

            bool bRet = true;
            ErrorCode ret = ErrorCode.Unknown;

            // Start-up runs on the UI thread, which lets this method be called from the IP change
            // worker. From the UI thread `Invoke` runs inline. In modal mode it returns only after
            // the completion handler has closed the progress dialog.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // `int.Parse` cannot fail here, because `CheckDeviceDetectTime` has already
                // confirmed that the text is an int from 5 to 30.
                ret = this._eqDetection.startDeviceDetection(int.Parse(SearchTime.Text));

                if (ret == ErrorCode.Success)
                {
                    // The parent window is replaced only when detection actually started, so the
                    // progress view and later dialogs are owned by the window that started the
                    // search.
                    this._window = targetWindow;
                    this.ShowProgressBar(this.SEARCH_MESSAGE, showProgressModal);
                    bRet = true;
                }
                else
                {
                    // 検知開始に失敗
                    ASMMessageBox dialog = new ASMMessageBox(
                            SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0002,
                            "",
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            System.Windows.Window.GetWindow(this));
                    dialog.ShowDialog();

                    bRet = false;
                }
            }));
            return bRet;
        }

        #region FailoverIconVisibility

        /// <summary>
        /// フェールオーバー列の表示設定
        /// </summary>
        private void FailoverIconVisibility()
        {
            // Shows the failover column only if at least one non-master row's `RecorderInfo` is in
            // the Error or NowChanging state, and stops scanning at the first such row. Rows
            // without `RecorderInfo` never make it visible.
            bool visibleFlag = false;
            foreach (var equipment in _eqSettingViewModelList)
            {
                if (equipment.IsMaster)
                {
                    continue;
                }

                if (equipment.RecorderInfo != null)
                {
                    if (equipment.RecorderInfo.FailoverMode == (int)FailOverStatus.Error ||
                        equipment.RecorderInfo.FailoverMode == (int)FailOverStatus.NowChanging)
                    {
                        visibleFlag = true;
                        break;
                    }
                }
            }
            if (visibleFlag == false)
            {
                FailoverIconColumn.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                FailoverIconColumn.Visibility = System.Windows.Visibility.Visible;
            }
        }

        #endregion FailoverIconVisibility
        /// <summary>
        /// Turns each detected device into a grid row. The type comes from the equipment catalog,
        /// and the database record is matched by MAC for name, credentials, version, FTP, SSL and
        /// port. The status icon comes from the device's user-authentication state. All rows start
        /// ticked except recorders beyond the licence. Afterwards, if any row lacks a device user,
        /// the administrator registration dialog can fill defaults.
        /// </summary>
        private void DgrDeviceUpdate(List<DeviceData> deviceDataList)
        {
            // ﾃﾞﾊﾞｲｽ登録情報を取得
            Collection<EquipmentModel> equipmentList = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);

            // ﾃﾞﾊﾞｲｽﾃﾞｰﾀの数だけDBから機器情報を取得して
            // 一覧に加える
            int recorderCnt = this._RecorderCount;
            for (int i = 0; i < deviceDataList.Count(); i++)
            {
                EquipmentSettingDataModel model = new EquipmentSettingDataModel();
                model.NoUserRegist = false;

                string modelName = deviceDataList[i].ModelName;

                string type = null;
                EquipmentSettingType eqType =
                    EquipmentSettingType.Camera;

                // モデルからタイプを取得
                var equipmentInfo = EquipmentManager.Instance.GetEquipmentType(modelName);


                if (equipmentInfo == null)
                {
                    // 分からない場合はカメラ扱い
                    type = "Camera";
                    eqType = EquipmentSettingType.Camera;
                }
                else
                {
                    type = equipmentInfo.GetInfo("Type");

                    // Maps the catalog's type string onto the row type. When the model is unknown,
                    // or the type string matches none of the cases, the row stays a Camera.
                    switch (type)
                    {
                        case "Recorder":
                            eqType = EquipmentSettingType.Recoder;
                            break;
                        case "Camera":
                            eqType = EquipmentSettingType.Camera;
                            break;
                        case "NetworkMic":
                            eqType = EquipmentSettingType.NetworkMic;
                            break;
                        case "Decoder":
                            eqType = EquipmentSettingType.Decoder;
                            break;
                        case "Encoder":
                            eqType = EquipmentSettingType.Encoder;
                            break;
                        default:
                            break;
                    }
                }

                // Two-port recorders are shown and matched with the detected MAC plus one.
                // `PhysicalAddress.ToString` gives 12 hex digits without separators. For example,
                // "001122334455" becomes "1122334456" after the increment, is padded to
                // "001122334456" and is parsed back into the device data.
                if (eqType == EquipmentSettingType.Recoder && NxSeriesCommon.IsTwoPortRecoderNV(modelName) == true)
                {
                    string newMacAddr = System.Convert.ToString(System.Convert.ToInt64(deviceDataList[i].MACAddress.ToString(), 16) + 1, 16).ToUpper().PadLeft(MAC_ADDRESS_LENGTH, '0');
                    deviceDataList[i].MACAddress = PhysicalAddress.Parse(newMacAddr);
                }

                EquipmentModel equipment = null;

                // Linear search for the database record with the same converted MAC. When none
                // matches, `equipment` stays null, and the row's credentials, version, FTP and SSL
                // settings fall back to empty or default values below.
                foreach (EquipmentModel data in equipmentList)
                {
                    if (DeviceSettingAssistant.ConvertMacAddr(deviceDataList[i].MACAddress.ToString()) == data.MacAddress)
                    {
                        equipment = data;
                        break;
                    }
                }

                // `UnknownState` shows the grey icon, `NoUser` shows the error icon and marks the
                // row for the administrator dialog, `RegistUser` shows the normal icon, and
                // `Unnecessary` shows none.
                switch (deviceDataList[i].UserAuthState)
                {
                    case UserAuthState.UnknownState:
                        // グレー表示  未認証
                        model.Icon =
                            ResourceAssistant.GetResources("states_unknown") as Brush;
                        break;
                    case UserAuthState.NoUser:
                        // ユーザ未登録  認証エラー
                        model.Icon =
                            ResourceAssistant.GetResources("states_error") as Brush;
                        model.NoUserRegist = true;
                        break;
                    case UserAuthState.RegistUser:
                        // 緑表示     認証OK
                        model.Icon =
                            ResourceAssistant.GetResources("states_normal") as Brush;
                        break;
                    case UserAuthState.Unnecessary:    //ユーザ不要
                        model.Icon = null;
                        break;
                    default:
                        break;
                }
                model.EquipmentType = eqType;
                model.IpAddress = deviceDataList[i].IPAddress.ToString();
                model.HttpPort = deviceDataList[i].HTTPPort;
                model.ModelName = modelName;
                // For a matched record, cameras take the name of camera entry 1 and other types
                // take the equipment name. Unmatched devices use the detected camera name, or the
                // model name when that is empty. Unmatched non-recorders also get their
                // authentication options here from the model name.
                if (equipment != null)
                {
                    if (equipment.EquipmentType != (byte)EquipmentSettingType.Camera)
                    {
                        model.CameraName = equipment.EquipmentName;
                    }
                    else
                    {
                        model.CameraName = equipment.CameraList[1].CameraName;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(deviceDataList[i].CameraName))
                    {
                        model.CameraName = deviceDataList[i].CameraName;
                    }
                    else
                    {
                        model.CameraName = modelName;
                    }

                    if (eqType != EquipmentSettingType.Recoder)
                    {
                        int AuthenticationIsEnabled = 0;
                        int Authentication = 0;
                        model.AuthenticationItem =
                            DeviceSettingAssistant.GetAuthenticationItem(eqType, deviceDataList[i].ModelName, "",
                                                                        false, false,
                                                                        ref AuthenticationIsEnabled, ref Authentication);

                        model.Authentication = Authentication;
                        model.AuthenticationIsEnabled = AuthenticationIsEnabled;

                    }
                }
                model.MacAddress = DeviceSettingAssistant.ConvertMacAddr(deviceDataList[i].MACAddress.ToString());
                model.UserName = (equipment == null) ? "" : equipment.EquipmentLoginId;
                model.Password = (equipment == null) ? "" : equipment.EquipmentLoginPass;
                // Each row gets its own `PasswordBox` hosted by the template column, filled from
                // the database password. `ViewPassword` is a masked string of the same length,
                // built by `ConvertPasswordChar`.
                model.PassBox = new PasswordBox
                {
                    Password = (equipment == null) ? "" : equipment.EquipmentLoginPass,
                    MaxLength = 32,
                    Style = ResourceAssistant.GetResources("MaterialDesignPasswordBox") as Style,
                    FontFamily = DeviceDataGrid.FontFamily
                };
                model.ViewPassword = ConvertPasswordChar(model.Password, (model.PassBox as PasswordBox).PasswordChar);
                model.Version = (equipment == null) ? "" : equipment.VersionNo;
                model.InterNetMode = (equipment != null && equipment.UseFtpFlag);
                model.SslFlag = (equipment != null && equipment.SslFlag);
                // Port 443 forces SSL on even when the database record says otherwise or does not
                // exist.
                if( model.HttpPort == 443 )
                {
                    model.SslFlag = true;
                }
                // STEP1で使用するFTPﾎﾟｰﾄ
                if (model.EquipmentType == EquipmentSettingType.Recoder)
                {
                    if (equipment != null)
                    {
                        model.FtpPort = equipment.FtpPortNo;
                    }
                    else
                    {
                        // An unregistered recorder gets FTP port 21. A registered one keeps the
                        // port stored for it. Recorders also get the time-sync checkbox and
                        // settings button.
                        model.FtpPort = 21;
                    }

                    model.ChkSyncTime = Visibility.Visible;
                    model.BtnSyncSetting = Visibility.Visible;
                }

                model.IsChecked = true;
                // 実行結果に0以外の値が入るとき
                if (deviceDataList[i].Result != 0)
                {
                    model.Result = IpResurt.failed
                        + "(" + deviceDataList[i].Result + ")";
                }
                else
                {
                    model.Result = IpResurt.sucsess;
                }
                model.DeviceData = deviceDataList[i];
                // 100レコーダーを超えないように
                if (model.EquipmentType == EquipmentSettingType.Recoder)
                {
                    recorderCnt++;
                    if (recorderCnt > this._LicenceRecorderMax)
                    {
                        model.IsChecked = false;
                    }
                }
                _eqSettingViewModelList.Add(model);
            }
            // 管理者確認ダイアログ

            // ユーザー登録なし 選択成分のみ登録
            bool noUserRegist = false;
            // The whole collection is scanned, including rows that were already there before this
            // update, so any row still flagged `NoUserRegist` opens the dialog.
            foreach (var eqList in _eqSettingViewModelList)
            {
                if (eqList.NoUserRegist)
                {
                    noUserRegist = true;
                    break;
                }
            }

            if (noUserRegist)
            {
                // ユーザー登録必要
                Window ownerWindow = Window.GetWindow(this);
                DeviceAdministratorRegistrationWindow dialog =
                    new DeviceAdministratorRegistrationWindow(_eqSettingViewModelList);
                dialog.Owner = ownerWindow;
                // The dialog shares the owner's data context. When that context is the main window
                // view model, its size is scaled by the view model's factors; for example, 400
                // wide at `ScaleX` 1.5 becomes 600.
                dialog.DataContext = ownerWindow.DataContext;
                var mWin = ownerWindow.DataContext as AsmWindowViewModel;
                if (mWin != null)
                {
                    dialog.Width = dialog.Width * mWin.ScaleX;
                    dialog.Height = dialog.Height * mWin.ScaleY;
                }
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialog.ShowActivated = true;
                dialog.ShowDialog();

                // 管理者名登録対象の機器に登録
                if (dialog.DialogResult == true)
                {
                    // After OK, each flagged recorder gets the default recorder user and password,
                    // and each other flagged device gets the camera defaults. Both get the normal
                    // status icon. The `NoUserRegist` flag itself is left set.
                    foreach (EquipmentSettingDataModel eqData in _eqSettingViewModelList)
                    {
                        if (eqData.NoUserRegist)
                        {
                            if (eqData.EquipmentType == EquipmentSettingType.Recoder)
                            {
                                eqData.UserName = dialog.DefaultRecorderUserName;
                                eqData.Password = dialog.DefaultRecorderPass;
                                eqData.Icon = ResourceAssistant.GetResources("states_normal") as Brush;
                            }
                            else
                            {
                                eqData.UserName = dialog.DefaultCameraUserName;
                                eqData.Password = dialog.DefaultCameraPass;
                                eqData.Icon = ResourceAssistant.GetResources("states_normal") as Brush;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds rows for online equipment registered in the database, skipping equipment types 3,
        /// 4 and 6. Each row carries the stored credentials, ports, flags and online equipment ID.
        /// Recorders get time-sync controls, and non-recorders get their authentication options.
        /// When the database returns no list, the result is empty.
        /// </summary>
        private List<EquipmentSettingDataModel> GetDisplayEquipment()
        {
            List<EquipmentSettingDataModel> registerFilteredEqModelList = new List<EquipmentSettingDataModel>();

            Collection<EquipmentModel> equipmentList = null;

            // ASｿﾌﾄに登録されている機器のみの情報を取得
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);

            if (equipmentList != null)
            {
                foreach (var equipment in equipmentList)
                {
                    // 機器種別 3, 4, 6 は一覧に表示しない
                    if (equipment.EquipmentType == 3
                     || equipment.EquipmentType == 4
                     || equipment.EquipmentType == 6)
                    {
                        continue;
                    }

                    EquipmentSettingDataModel data = new EquipmentSettingDataModel();
                    data.NoUserRegist = false;
                    data.ModelName = equipment.DispCatalogName;
                    data.Version = equipment.VersionNo;
                    data.IpAddress = equipment.IPAddress;
                    data.MacAddress = equipment.MacAddress;
                    data.EquipmentType = (EquipmentSettingType)(byte)equipment.EquipmentType;
                    if (equipment.EquipmentType != (int)EquipmentSettingType.Camera)
                    {
                        data.CameraName = equipment.EquipmentName;
                    }
                    else
                    {
                        // Cameras are named after the first entry of their camera list. When
                        // `FourStreamMode` is 1, the four-stream channel name is used instead.
                        if (equipment.FourStreamMode != 1)
                        {
                            data.CameraName = equipment.CameraList[equipment.CameraList.First().Key].CameraName;
                        }
                        else
                        {
                            data.CameraName = equipment.CameraList[equipment.CameraList.First().Key].FourStreamChName;
                        }
                    }
                    data.UserName = equipment.EquipmentLoginId;
                    data.Password = equipment.EquipmentLoginPass;
                    data.PassBox = new PasswordBox
                    {
                        Password = equipment.EquipmentLoginPass,
                        MaxLength = 32,
                        Style = ResourceAssistant.GetResources("MaterialDesignPasswordBox") as Style,
                        FontFamily = DeviceDataGrid.FontFamily
                    };
                    data.ViewPassword = ConvertPasswordChar(data.Password, (data.PassBox as PasswordBox).PasswordChar);
                    data.HttpPort = equipment.HttpPortNo;
                    data.ProxyFlag = equipment.UseHttpFlag;

                    // FTPﾎﾟｰﾄの設定
                    if (data.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        data.FtpPort = equipment.FtpPortNo;
                        data.ChkSyncTime = Visibility.Visible;
                        data.TimeSync = equipment.TimeSync;
                        data.BtnSyncSetting = Visibility.Visible;

                    }
                    data.InterNetMode = equipment.UseFtpFlag;
                    data.SslFlag = equipment.SslFlag;
                    data.OffLineFlag = false;
                    // This online ID is what `DeteleEquipmentFromBD` matches on when deleting the
                    // database record.
                    data.OnLineEquipmentId = equipment.EquipmentId;

                    // Non-recorders start from their stored authentication and get the options
                    // list for their catalog names. Recorders always get authentication 0, so
                    // `Authentication_SelectionChanged` never changes them.
                    if (equipment.EquipmentType != (byte)EquipmentSettingType.Recoder)
                    {
                        int AuthenticationIsEnabled = 0;
                        int Authentication = (int)equipment.Authentication;
                        data.AuthenticationItem =
                            DeviceSettingAssistant.GetAuthenticationItem((EquipmentSettingType)(byte)equipment.EquipmentType,
                                                                        equipment.DispCatalogName,
                                                                        equipment.CatalogName, true, false,
                                                                        ref AuthenticationIsEnabled, ref Authentication);
                        data.Authentication = Authentication;
                        data.AuthenticationIsEnabled = AuthenticationIsEnabled;
                    }
                    else
                    {
                        data.Authentication = 0;
                    }

                    data.RecorderInfo = equipment;
                    data.IsChecked = true;

                    registerFilteredEqModelList.Add(data);
                }
            }

            return registerFilteredEqModelList;
        }

        /// <summary>
        /// Same mapping as `GetDisplayEquipment`, but for the offline equipment table, with no type
        /// filter. Rows are flagged offline and carry the offline equipment ID. Cameras are named
        /// from camera entry 1, and authentication options are requested with both flags true. Each
        /// device's time-sync settings are also loaded.
        /// </summary>
        private List<EquipmentSettingDataModel> SetDisplayOffLineEquipment()
        {
            List<EquipmentSettingDataModel> registerOffLineFilteredEqModelList = new List<EquipmentSettingDataModel>();
            Collection<EquipmentModel> equipmentList = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref equipmentList);
            if (equipmentList != null)
            {
                foreach (var equipment in equipmentList)
                {
                    EquipmentSettingDataModel data = new EquipmentSettingDataModel();
                    data.NoUserRegist = false;
                    data.ModelName = equipment.DispCatalogName;
                    data.Version = equipment.VersionNo;
                    data.IpAddress = equipment.IPAddress;
                    data.MacAddress = equipment.MacAddress;
                    data.EquipmentType = (EquipmentSettingType)(byte)equipment.EquipmentType;
                    if (equipment.EquipmentType != (int)EquipmentSettingType.Camera)
                    {
                        data.CameraName = equipment.EquipmentName;
                    }
                    else
                    {
                        data.CameraName = equipment.CameraList[1].CameraName;
                    }
                    data.UserName = equipment.EquipmentLoginId;
                    data.Password = equipment.EquipmentLoginPass;
                    data.PassBox = new PasswordBox
                    {
                        Password = equipment.EquipmentLoginPass,
                        MaxLength = 32,
                        Style = ResourceAssistant.GetResources("MaterialDesignPasswordBox") as Style,
                        FontFamily = DeviceDataGrid.FontFamily
                    };
                    data.ViewPassword = ConvertPasswordChar(data.Password, (data.PassBox as PasswordBox).PasswordChar);
                    data.HttpPort = equipment.HttpPortNo;
                    data.ProxyFlag = equipment.UseHttpFlag;

                    // FTPﾎﾟｰﾄの設定
                    if (data.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        data.FtpPort = equipment.FtpPortNo;
                        data.ChkSyncTime = Visibility.Visible;
                        data.TimeSync = equipment.TimeSync;
                        data.BtnSyncSetting = Visibility.Visible;
                    }
                    data.InterNetMode = equipment.UseFtpFlag;
                    data.SslFlag = equipment.SslFlag;
                    data.OffLineFlag = true;
                    data.OffLineEquipmentId = equipment.EquipmentId;
                    if (equipment.EquipmentType != (byte)EquipmentSettingType.Recoder)
                    {
                        int AuthenticationIsEnabled = 0;
                        int Authentication = (int)equipment.Authentication;
                        data.AuthenticationItem =
                            DeviceSettingAssistant.GetAuthenticationItem((EquipmentSettingType)(byte)equipment.EquipmentType,
                                                                        equipment.DispCatalogName,
                                                                        equipment.CatalogName, true, true,
                                                                        ref AuthenticationIsEnabled, ref Authentication);
                        data.Authentication = Authentication;
                        data.AuthenticationIsEnabled = AuthenticationIsEnabled;
                    }
                    else
                    {
                        data.Authentication = 0;
                    }

                    TimeSyncSettingDataModel eachSetting = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetTimeSyncSetting(equipment.EquipmentId, ref eachSetting);
                    // When stored time-sync settings exist, they are attached to the row, and
                    // their master flag replaces the recorder's `TimeSync` value set above.
                    if (eachSetting != null)
                    {
                        data.TimeSyncSettingInfo = eachSetting;
                        data.TimeSync = eachSetting.TimeSyncMasterFlag;
                    }

                    data.RecorderInfo = equipment;
                    data.IsChecked = true;
                    registerOffLineFilteredEqModelList.Add(data);
                }
            }

            return registerOffLineFilteredEqModelList;
        }

        /// <summary>
        /// 機器一覧に登録されている機器情報を返却する
        /// </summary>
        /// <returns></returns>
        private List<EquipmentSettingDataModel> GetEquipmentInfoList()
        {
            // Non-master rows in the grid's current display order, checked or not. Because sorting
            // rebuilds the collection, this order matches `_eqSettingViewModelList` minus the
            // master row at index 0.
            List<EquipmentSettingDataModel> eqModelList = new List<EquipmentSettingDataModel>();

            foreach (EquipmentSettingDataModel equipment in DeviceDataGrid.Items)
            {
                if (!equipment.IsMaster)
                {
                    eqModelList.Add(equipment);
                }
            }
            return eqModelList;
        }

        /// <summary>
        /// オフライン追加処理
        /// </summary>
        private void OffLineSetting()
        {
            // The manual add dialog receives the current rows. After OK, each new row is appended.
            // Recorders get the time-sync controls and start unticked when `_RecorderCount` has
            // already reached the licence maximum; for example, 100 of 100 adds the recorder
            // unticked. The counter itself is not changed here.
            ManualAddDeviceWindow dialog = new ManualAddDeviceWindow(GetEquipmentInfoList());
            dialog.Owner = _window;
            dialog.DataContext = _window.DataContext;
            var mWin = _window.DataContext as AsmWindowViewModel;
            if (mWin != null)
            {
                dialog.Width = dialog.Width * mWin.ScaleX;
                dialog.Height = dialog.Height * mWin.ScaleY;
            }
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dialog.ShowDialog();
            if (dialog.DialogResult == true)
            {
                foreach (EquipmentSettingDataModel newData in dialog.InputDataList)
                {
                    //選択状態の初期化
                    bool enable = true;

                    //録画機でライセンス台数に達している場合は未選択状態で登録
                    if (newData.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        //時刻同期を表示する
                        newData.ChkSyncTime = Visibility.Visible;
                        newData.BtnSyncSetting = Visibility.Visible;

                        if (this._RecorderCount >= this._LicenceRecorderMax)
                        {
                            enable = false;
                        }
                    }
                    newData.IsChecked = enable;

                    // 機器一覧にオフライン機器を追加する
                    _eqSettingViewModelList.Add(newData);
                }
            }
        }


        /// <summary>
        /// 編集処理
        /// </summary>
        private void EditSetting()
        {
            // Opens the edit dialog for the ticked rows and, after OK, writes the edited models
            // back into the same grid positions. Each write-back is skipped (only logged) when
            // another row already uses the same IP address and HTTP port.
            List<EquipmentSettingDataModel> eqModelList = GetEquipmentInfoList();

            List<EquipmentSettingDataModel> targetList =
                eqModelList.Where(data => data.IsChecked).ToList();

            // 編集対象が無い場合は何もしない
            if (targetList.Count == 0)
            {
                return;
            }
            // targetListの値をデータグリッドに入力されている行にも反映させる
            List<int> rows = targetList.Select(data => eqModelList.IndexOf(data) + 1).ToList();

            int index = 0;
            try
            {
                // The dialog opens on the selected row when that row is among the targets. For
                // example, `SelectedIndex` 3 means `eqModelList[2]` = C, which is target index 1.
                // With the master row selected, no selection, or an unticked row, it opens on 0.
                // Any exception is logged and leaves 0.
                index = DeviceDataGrid.SelectedIndex > 0
                    ? targetList.IndexOf(eqModelList[DeviceDataGrid.SelectedIndex - 1]) == -1 ? 0 : targetList.IndexOf(eqModelList[DeviceDataGrid.SelectedIndex - 1])
                    : 0;
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Index error : " + ex);
            }

            DeviceEditWindow deviceEditWindow = new DeviceEditWindow(DeviceEditWindow.EditModes.ALL, index, targetList);
            deviceEditWindow.Owner = _window;
            deviceEditWindow.DataContext = _window.DataContext;
            var mWin = _window.DataContext as AsmWindowViewModel;
            if (mWin != null)
            {
                deviceEditWindow.Width = deviceEditWindow.Width * mWin.ScaleX;
                deviceEditWindow.Height = deviceEditWindow.Height * mWin.ScaleY;
            }
            deviceEditWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            deviceEditWindow.ShowDialog();
            if (deviceEditWindow.DialogResult == true)
            {
                // `count` walks the edited list in step with `rows`, and is advanced even when a
                // write is skipped or throws, so the edited model for position k always replaces
                // position k.
                int count = 0;
                foreach (int index1 in rows)
                {
                    try
                    {
                        // IPアドレスとポート番号の重複チェック
                        if (_eqSettingViewModelList.Where(data => _eqSettingViewModelList[index1] != data)
                                                    .Where(data => data.IpAddress == deviceEditWindow.EqModelList[count].IpAddress)
                                                    .Where(data => data.HttpPort == deviceEditWindow.EqModelList[count].HttpPort).Count() == 0)
                        {
                            _eqSettingViewModelList[index1] = deviceEditWindow.EqModelList[count];
                            // After replacement, the failover icon is cleared for FailOver or
                            // FailBack and rebuilt from catalog name, state and ID for any other
                            // state.
                            if (_eqSettingViewModelList[index1].RecorderInfo.FailoverMode == (byte)FailOverStatus.FailOver ||
                                _eqSettingViewModelList[index1].RecorderInfo.FailoverMode == (byte)FailOverStatus.FailBack)
                            {
                                _eqSettingViewModelList[index1].FailoverIcon = null;
                            }
                            else
                            {
                                _eqSettingViewModelList[index1].FailoverIcon =
                                    ResourceAssistant.GetEquipmentIcon(_eqSettingViewModelList[index1].RecorderInfo.CatalogName,
                                    (FailOverStatus)_eqSettingViewModelList[index1].RecorderInfo.FailoverMode,
                                    _eqSettingViewModelList[index1].RecorderInfo.EquipmentId);
                            }
                        }
                        else
                        {
                            APLog.PrintEx("ASM300", APLog.LogLevel.ERROR,
                                    "address and port : " + deviceEditWindow.EqModelList[count].IpAddress + deviceEditWindow.EqModelList[count].HttpPort);
                        }
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Index error : " + ex);
                    }
                    count++;
                }
                SetAllUserNameAndPasswordError();
            }
        }

        /// <summary>
        /// 削除処理
        /// </summary>
        private async Task SelectedItemDelete()
        {

            //データアクセス禁止状態
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // The semaphore is taken before the `try`, and the `finally` releases it on every
            // exit, including each early return after a refusal or cancel.
            try
            {
                //削除対象機器を取得
                List<EquipmentSettingDataModel> deleteTargetList =
                     new List<EquipmentSettingDataModel>();

                // Collects every ticked non-master row, walking from the bottom. Nothing is
                // deleted until the checks below pass.
                for (int i = DeviceDataGrid.Items.Count - 1; i >= 0; i--)
                {
                    EquipmentSettingDataModel v = (EquipmentSettingDataModel)DeviceDataGrid.Items[i];
                    if (v != null && v.IsChecked && !v.IsMaster)
                    {
                        deleteTargetList.Add(v);
                    }
                }

                if (deleteTargetList.Count > 0)
                {
                    UserDataModel userInfo = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
                    // Only an administrator may delete. Anyone else gets a message, and the method
                    // returns without changing anything.
                    if (userInfo.AdminFlag == 0)
                    {
                        MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_NO_ORDER, SettingMessageResource.COM_MSG_CAPTION_SET, MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk, MessageBoxResult.OK);
                        return;
                    }

                    if (MessageBox.Show(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0003,
                        SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0004,
                        MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        // 処理を終了する
                        return;
                    }

                    //▼アソシエイト警告メッセージ
                    bool isAux = false;
                    // Recorders, cameras and encoders are checked camera by camera with
                    // `CheckAuxOrPreset`. If any camera is found, a second warning must be
                    // confirmed before deleting. Decoders, microphones, "other" devices and the
                    // master type are not checked.
                    foreach (EquipmentSettingDataModel target in deleteTargetList)
                    {
                        switch (target.EquipmentType)
                        {
                            //機器「録画機」「カメラ」「エンコーダ」は、カメライベント連動を確認
                            case EquipmentSettingType.Recoder:
                            case EquipmentSettingType.Camera:
                            case EquipmentSettingType.Encoder:
                                if (target.RecorderInfo != null && target.RecorderInfo.CameraList != null)
                                {
                                    foreach (CameraModel camInfo in target.RecorderInfo.CameraList.Values)
                                    {
                                        //カメライベント連動
                                        if (ASDBRemoteObjectManager.Instance.ASDB.CheckAuxOrPreset(camInfo.CameraId) == true)
                                        {
                                            isAux = true;
                                        }
                                    }
                                }
                                break;

                            //機器が「デコーダ」の場合は、対象無し
                            case EquipmentSettingType.Decoder:
                                break;

                            //機器「ネットワークマイク」は、カメラに紐づく機器であるので問題なし
                            case EquipmentSettingType.NetworkMic:
                                break;

                            //機器「その他」は、対象無し
                            case EquipmentSettingType.Other:
                                break;
                            //機器「マスタ」は、対象無し
                            case EquipmentSettingType.Master:
                                break;
                        }
                    }

                    // 削除するカメラにイベント連動付いてたら再確認
                    if (isAux == true)
                    {
                        ASMMessageBox dialog =
                            new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0010,
                                              string.Empty,
                                              MessageBoxButton.OKCancel,
                                              MessageBoxImage.Warning,
                                              MessageBoxResult.Cancel,
                                              _window);
                        dialog.ShowDialog();
                        if (dialog.Result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }

                    //ヘルスチェックとフェールオーバー監視を一時停止
                    App.MasterWindow.HealthCheckStop();
                    App.MasterWindow.FailOverStop();

                    //DBから機器を削除
                    DeteleEquipmentFromBD(deleteTargetList, userInfo);

                    //データベースの機器を削除しているので画面からも削除
                    foreach (EquipmentSettingDataModel v in deleteTargetList)
                    {
                        // Each deleted recorder lowers the count, whether it was registered or
                        // freshly detected, online or offline.
                        if (v.EquipmentType == EquipmentSettingType.Recoder)
                        {
                            this._RecorderCount--;
                        }
                        _eqSettingViewModelList.Remove(v);
                    }

                    // EquipmentInitializerを再度呼び出すことで
                    // 機器情報の再取得
                    EquipmentInitializer.Initialize(userInfo.UserId);

                    try
                    {
                        ServiceRemoteObject serviceRemoteObject =
                           (ServiceRemoteObject)RemoteObjectManager.Instance.GetRemoteObjectClient("ServiceRemoteObject");
                        serviceRemoteObject.InitializeLorvolinAlarmReceiver();
                    }
                    catch (Exception)
                    {
                        // 失敗した場合は　何も出来ない
                        // サービスを再起動させるのみ

                        RestartService.restart();
                    }
                    // 削除機器がレコーダの場合にタイムライン再起動
                    foreach (EquipmentSettingDataModel v in deleteTargetList)
                    {
                        // At most one timeline reboot progress is started, and only when at least
                        // one deleted row is a recorder.
                        if (v.EquipmentType == EquipmentSettingType.Recoder)
                        {
                            // POP_Progress
                            var progress = new TimeLineRebootProgress(this);
                            progress.Start();
                            break;
                        }
                    }

                    //ヘルスチェックとフェールオーバー監視を再開
                    App.MasterWindow.HealthCheckStart();
                    App.MasterWindow.FailOverStart();

                    //カメラ一覧の再表示要求
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Device);
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);

                    MasterWindow._dbUnsyncFlg = true;

                    //フェールオーバーの列表示
                    FailoverIconVisibility();
                }


            }
            finally
            {
                //データアクセス解禁
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// Deletes the selected rows from the database in three steps. First, the online records
        /// are found by matching each row's online ID against every stored equipment ID. Next,
        /// cameras have their recording settings released, and microphones return their linked
        /// camera's icon. Finally, the online records are deleted as a batch, and each row is also
        /// tried against the offline table.
        /// </summary>
        private void DeteleEquipmentFromBD(List<EquipmentSettingDataModel> targetData, UserDataModel userInfo)
        {
            // 機器情報を取得して・・・
            Collection<EquipmentModel> equipmentList = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);

            // The `SelectMany` forms every pair of a target row with a stored record, and the
            // `Where` keeps the pairs whose online ID equals the equipment ID. For example, 3
            // targets and 50 records give 150 pairs, from which the matching records are taken.
            List<EquipmentModel> deleteRegistedEquipmentInfo = targetData
                .SelectMany(data1 => equipmentList, (data1, data2) => new { data1, data2 })
                .Where(d => d.data1.OnLineEquipmentId == d.data2.EquipmentId)
                .Select(d => d.data2).ToList();

            foreach (EquipmentModel equipment in deleteRegistedEquipmentInfo)
            {
                switch (equipment.EquipmentType)
                {
                    // カメラ削除
                    case (int)EquipmentSettingType.Camera:
                        // Camera records: for each of their cameras that `CheckCamId` reports with
                        // a value above 0, the settings for that camera ID are re-initialized
                        // before the equipment record is deleted.
                        foreach (CameraModel cam in equipment.CameraList.Values)
                        {
                            // カメラに録画設定がついてたら解除する
                            if (ASDBRemoteObjectManager.Instance.ASDB.CheckCamId(cam.CameraId) > 0)
                            {
                                ASDBRemoteObjectManager.Instance.ASDB.InitializeCameraIdSpecifiedCamera(cam.CameraId);
                            }
                        }
                        break;

                    // ネットワークマイク削除
                    case (int)EquipmentSettingType.NetworkMic:
                        NetworkMicModel selectNetworkMicInfo = new NetworkMicModel();
                        // Network microphone records: the microphone settings are read by the ID
                        // of camera entry 1, and the camera it is linked to gets its icon switched
                        // back.
                        ASDBRemoteObjectManager.Instance.ASDB.GetSelectNetworkMicSetting(equipment.CameraList[1].CameraId, ref selectNetworkMicInfo);
                        ReturnCameraIcon(selectNetworkMicInfo.LinkageCameraId);
                        break;
                }
            }

            // ﾃﾞﾊﾞｲｽ情報を削除
            ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentsInfo(deleteRegistedEquipmentInfo);

            foreach (EquipmentSettingDataModel d in targetData)
            {
                //機器毎に削除処理
                DeteleOffLineEquipmentFromBD(d);
            }
        }

        /// <summary>
        /// Reloads the offline table for each target and deletes the first matching record. Records
        /// without a MAC match on the offline equipment ID. Records with a MAC match on the row's
        /// MAC. When nothing matches, nothing is deleted.
        /// </summary>
        private void DeteleOffLineEquipmentFromBD(EquipmentSettingDataModel targetData)
        {
            Collection<EquipmentModel> equipmentList = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref equipmentList);

            foreach (EquipmentModel equipment in equipmentList)
            {
                if (string.IsNullOrEmpty(equipment.MacAddress))
                {
                    if (equipment.EquipmentId != targetData.OffLineEquipmentId)
                    {
                        continue;
                    }
                    else
                    {
                        // ﾃﾞﾊﾞｲｽ情報を削除
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteOffLineEquipmentInfo(equipment);
                        break;
                    }
                }
                else
                {
                    if (equipment.MacAddress == targetData.MacAddress)
                    {
                        // ﾃﾞﾊﾞｲｽ情報を削除
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteOffLineEquipmentInfo(equipment);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A camera ID of 0 means no linked camera, and nothing is done. Otherwise, among equipment
        /// of type 1 whose camera entry 1 has this ID, the pan-tilt type of all its cameras is
        /// reset to camera, if it is currently the network-microphone type, and the record is
        /// updated. The list is used only when the query returns 0.
        /// </summary>
        private void ReturnCameraIcon(int cameraId)
        {
            if (0 != cameraId)
            {
                short equipmentType = 1;
                Collection<EquipmentModel> equipmentListResult =null;

                //EquipmentTypeが"1" (つまりカメラ)の機器を取得する。
                //その中にカメラIdが合うカメラがあるはず。
                // 機器情報データ取得
                if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(equipmentType, ref equipmentListResult) == 0)
                {
                    // カメラデータ検索
                    foreach (EquipmentModel equipInfo in equipmentListResult)
                    {
                        if (equipInfo.CameraList[1].CameraId == cameraId)
                        {
                            //もうネットマイクセットされてなかったらそのまま。
                            if (equipInfo.CameraList[1].PanTiltType != CommonDataList.PAN_TILT_TYPE_NETWORK_MIC)
                            {
                                break;
                            }

                            //パンチルトのアイコンを切り替える。
                            foreach (CameraModel cameraModel in equipInfo.CameraList.Values)
                            {
                                cameraModel.PanTiltType = CommonDataList.PAN_TILT_TYPE_CAMERA;
                            }

                            ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo( equipInfo );

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// IP変更処理
        /// </summary>
        private void IpAddressSetting()
        {
            // Changes the IP addresses of the ticked rows. Rows whose address does not parse are
            // dropped with a single warning. The rest open in the edit dialog in IP-address mode.
            // After OK, only the changed rows are collected, and a worker applies them.
            List<EquipmentSettingDataModel> eqModelList = GetEquipmentInfoList();

            List<EquipmentSettingDataModel> targetList =
                eqModelList.Where(data => data.IsChecked).ToList();
            if (targetList.Count == 0)
            {
                // 何もしない
                return;
            }

            System.Net.IPAddress tempIp = null;
            // チェック済みリストの中でIPアドレスが不正なものを取り除く
            int originalCount = targetList.Count;
            targetList = targetList.Where(data => IPAddress.TryParse(data.IpAddress, out tempIp)).ToList();
            if (targetList.Count != originalCount)
            {
                ASMMessageBox waringDialog = new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0039,
                                                                "",
                                                                MessageBoxButton.OK,
                                                                MessageBoxImage.Exclamation,
                                                                MessageBoxResult.Cancel,
                                                                Window.GetWindow(this));
                waringDialog.ShowDialog();
            }
            if (targetList.Count == 0)
            {
                return;
            }
            // Same starting index rule as in `EditSetting`: the selected row's position among the
            // targets, or 0.
            int index = 0;
            try
            {
                index = DeviceDataGrid.SelectedIndex > 0
                    ? targetList.IndexOf(eqModelList[DeviceDataGrid.SelectedIndex - 1]) == -1 ? 0 : targetList.IndexOf(eqModelList[DeviceDataGrid.SelectedIndex - 1])
                    : 0;
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Index error : " + ex);
            }

            DeviceEditWindow deviceEditWindow = new DeviceEditWindow(DeviceEditWindow.EditModes.IPAddress, index, targetList);
            deviceEditWindow.Owner = _window;
            deviceEditWindow.DataContext = _window.DataContext;
            var mWin = _window.DataContext as AsmWindowViewModel;
            if (mWin != null)
            {
                deviceEditWindow.Width = deviceEditWindow.Width * mWin.ScaleX;
                deviceEditWindow.Height = deviceEditWindow.Height * mWin.ScaleY;
            }
            deviceEditWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            deviceEditWindow.ShowDialog();

            if (deviceEditWindow.DialogResult == true)
            {
                // The list is shared with the worker thread. It is cleared and refilled here
                // before the worker starts, and the worker only reads it.
                _changeIPAddressDeviceList.Clear();
                foreach (EquipmentSettingDataModel v in deviceEditWindow.EqModelList)
                {
                    if (v.IsChangedIPAddress)
                    {
                        _changeIPAddressDeviceList.Add(v);
                    }
                }
                if (_changeIPAddressDeviceList.Count > 0)
                {
                    // A new worker is created for every run that has changed addresses, so
                    // `CancelChangeIPAddress` always cancels the most recent run.
                    _bw = new BackgroundWorker();
                    _bw.DoWork += new DoWorkEventHandler(bw_DoWorkChangeIPAddress);
                    _bw.WorkerReportsProgress = true;
                    _bw.WorkerSupportsCancellation = true;
                    _bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// 検知条件が入力されているかチェック
        /// </summary>
        private bool CheckDeviceDetectTime()
        {
            // Returns false unless the search time text is an int from 5 to 30. For example, "4"
            // and "" fail, and "5" and "30" pass. The check runs through `Invoke` because
            // `StartDeviceDetection` may call it from the IP change worker.
            bool bValid = true;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // 5秒～30秒の指定
                if (string.IsNullOrEmpty(SearchTime.Text) || !int.TryParse(SearchTime.Text, out int value) || value < 5 || value > 30)
                {
                    bValid = false;
                }
            }));
            return bValid;
        }

        /// <summary>
        /// IPｱﾄﾞﾚｽ変更非同期ｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bw_DoWorkChangeIPAddress(object sender, DoWorkEventArgs e)
        {
            // 問合せしてるのでロック解除されるまで待つ
            _lockEventChangeIPAddress.Reset();

            // IPｱﾄﾞﾚｽ情報を取得する前に機器検出を行う
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "Start the device detection.");

            // The event is reset first, so a `Set` left over from an earlier run cannot release
            // the wait below too early. Detection starts with a non-modal progress dialog, so
            // `StartDeviceDetection` returns and this thread can block until detection completes.
            // If detection fails to start, the worker ends without showing progress.
            bool wait = false;  //非同期の為False
            if (this.StartDeviceDetection(this._window,
                new DeviceDetectionProgressChangedEventHandler(DeviceDetectionProgress_ChangedEventByChangedIPAddress),
                new DeviceDetectionCompletedEventHandler(DeviceDetection_CompletedEventByChangedIPAddress),
                wait
            ) == false)
            {
                // 失敗の場合は終了
                return;
            }

            // ﾛｯｸ解除を待つ
            this._lockEventChangeIPAddress.WaitOne();

            // Reached after `DeviceDetection_CompletedEventByChangedIPAddress` has stored its
            // result and set the event. Cancellation is honored here, before any address is sent.
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, string.Format("Finished device detection. Result:{0}", this._detectedDeviceArray != null));
            // キャンセルを押してたら前の画面に戻る
            if (_bw.CancellationPending)
            {
                CloseProgressBar();
                return;
            }

            if (this._detectedDeviceArray != null)
            {
                List<DeviceData> changeDevice = new List<DeviceData>();
                String macAddress1 = String.Empty;
                // 検知した機器のうち、IP変更対象の機器を抽出する
                foreach (var oneDevice in this._detectedDeviceArray)
                {
                    // Rows for two-port recorders hold the detected MAC plus one, so the detected
                    // MAC is incremented before matching. For example, "001122334455" becomes
                    // "001122334456" and then "00-11-22-33-44-56" for the grid comparison.
                    if (NxSeriesCommon.IsTwoPortRecoder(oneDevice.ModelName) == true)
                    {
                        macAddress1 = ConvertStandardMACAddressFormat(ConvertMACAddressIncrement(oneDevice.MACAddress.ToString()));
                    }
                    else
                    {
                        macAddress1 = ConvertStandardMACAddressFormat(oneDevice.MACAddress.ToString());
                    }
                    // `DefaultIfEmpty(null).First()` gives the first changed row whose MAC
                    // contains the converted address, or null when the device was not one of the
                    // edited rows.
                    var v = _changeIPAddressDeviceList.Where(parm => parm.MacAddress.Contains(DeviceSettingAssistant.ConvertMacAddr(macAddress1))).DefaultIfEmpty(null).First();
                    if (v != null)
                    {
                        // A targeted device that did not report `NonChangeSuccess` cannot be
                        // re-addressed. Its grid row is marked with an error, and it is left out
                        // of the batch.
                        if (oneDevice.IPAddressChangeStatus != IPAddressChangeStatus.NonChangeSuccess)
                        {
                            // IP変更できない機器
                            var v2 = _eqSettingViewModelList.Where(parm => parm.MacAddress == macAddress1).DefaultIfEmpty(null).First();
                            if (v2 != null)
                            {
                                v2.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0029;
                                v2.ErrorColor = true;
                                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG,
                                    String.Format("IPAddress:{0}. Model Name:{1} Result text:{2}", v2.IpAddress, v2.ModelName, v2.Result));
                            }
                            continue;
                        }
                        else
                        {
                            // The new address comes from the edited row. The mask and gateway are
                            // taken from the network interface used for detection, not from the
                            // row.
                            oneDevice.IPAddress = IPAddress.Parse(v.IpAddress);
                            // ネットワーク情報を取得する
                            IPInterfaceProperties prop =
                                this._eqDetection.EasyIpSettingInfo.NetworkInterface.GetIPProperties();
                            IPAddress localIp = null;
                            IPAddress localMask = null;
                            IPAddress gw = null;
                            // Keeps the last IPv4 unicast address on the interface, together with
                            // its mask. If the interface has no IPv4 address, a message is shown
                            // and the run ends.
                            foreach (UnicastIPAddressInformation info in prop.UnicastAddresses)
                            {
                                if (info.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    localIp = info.Address;
                                    localMask = info.IPv4Mask;
                                }
                            }
                            if (localIp == null || localMask == null)
                            {
                                MessageBox.Show(SettingMessageResource.IP_EASY_SETTING_DIALOG_0001, SettingMessageResource.COM_MSG_CAPTION_SET);
                                CloseProgressBar();
                                return;
                            }
                            if (prop.GatewayAddresses.Count == 0)
                            {
                                var ipAddr = localIp.GetAddressBytes();
                                var maskAddr = localMask.GetAddressBytes();
                                var wk = localMask.GetAddressBytes();

                                for (var i = 0; i < ipAddr.Length; i++)
                                {
                                    wk[i] = (byte)(ipAddr[i] & maskAddr[i]);
                                }
                                var wk1 = wk[3];
                                var wk2 = BitConverter.GetBytes(BitConverter.ToInt32(new byte[] { wk1, 0, 0, 0 }, 0) + 1);
                                wk[3] = wk2[0];
                                gw = new IPAddress(wk);
                            }
                            else
                            {
                                gw = prop.GatewayAddresses[0].Address;
                            }

                            oneDevice.SubnetMask = localMask;
                            oneDevice.Gateway = gw;
                            changeDevice.Add(oneDevice);
                        }
                        continue;
                    }
                }

                // 設定できたものを送る
                if (this._bw.CancellationPending)
                {
                    CloseProgressBar();
                    return;
                }

                // Sends the batch and then blocks until `EventIPAddressSetupCompleted` sets the
                // event. Each device's result then updates its row: the new address and a cleared
                // message on success, or an error message when the device returns a non-zero
                // result.
                if (changeDevice.Count > 0)
                {
                    this._progress.ProgressStringChange(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0030);
                    if (new IPSetting().SetupIPAddress(changeDevice.ToArray(), EventIPAddressSetupProgressChanged, EventIPAddressSetupCompleted)
                                != ErrorCode.Success)
                    {
                        // 設定命令が失敗
                        MessageBox.Show(SettingMessageResource.DEVICE_MNG_EASY_SETTING_0003, SettingMessageResource.COM_MSG_CAPTION_SET);
                    }
                    // ロック解除を待つ
                    this._lockEventChangeIPAddress.WaitOne();

                    // 結果を一覧に反映する
                    foreach (DeviceData v in changeDevice)
                    {
                        // Two-port recorders are matched with their incremented MAC, as in the
                        // extraction loop above, so the result lands on the row the user edited.
                        if (NxSeriesCommon.IsTwoPortRecoder(v.ModelName) == true)
                        {
                            macAddress1 = ConvertStandardMACAddressFormat(ConvertMACAddressIncrement(v.MACAddress.ToString()));
                        }
                        else
                        {
                            macAddress1 = ConvertStandardMACAddressFormat(v.MACAddress.ToString());
                        }

                        var v2 = _eqSettingViewModelList.Where(parm => parm.MacAddress == macAddress1).DefaultIfEmpty(null).First();
                        if (v2 != null)
                        {
                            if (v.Result == 0)
                            {
                                v2.IpAddress = v.IPAddress.ToString();
                                v2.Result = string.Empty;
                                v2.ErrorColor = false;
                            }
                            else
                            {
                                v2.Result = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0031;
                                v2.ErrorColor = true;
                            }
                            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG,
                                String.Format("IPAddress:{0}. Model Name:{1} Result code:{2} Result text:{3}", v2.IpAddress, v2.ModelName, v.Result, v2.Result));
                        }
                    }
                }
                else
                {
                    // When no device qualified, the bar is set to the constant's value, 100,
                    // before it is closed.
                    this._progress.ProgressChange(LICENCE_RECORDER_COUNT);
                }
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "Finished IPAddress changes.");
            // ﾌﾟﾛｸﾞﾚｽﾊﾞｰを閉じる
            this.CloseProgressBar();
        }

        /// <summary>
        /// Requests cancellation of the current IP change run. The worker sees it only at its two
        /// checkpoints, after detection and before sending, so a batch already sent is not stopped.
        /// Nothing happens if no run has started.
        /// </summary>
        private void CancelChangeIPAddress()
        {
            if (this._bw == null)
            {
                return;
            }
            this._bw.CancelAsync();
        }

        /// <summary>
        /// Address setup is shown in the 30 to 100% range of the bar, after the detection range.
        /// For example, 50% maps to 50/100×70 + 30 = 65, and 100% maps to 100.
        /// </summary>
        private void EventIPAddressSetupProgressChanged(object sender, IPAddressSetupProgressChangedEventArgs e)
        {
            // IP設定は30%～100%で割合を表示する
            int adjust = 30;
            int progressValue = (int)(((e.ProgressPercentage / 100f) * 70f) + adjust);

            this._progress.ProgressChange(progressValue);
        }

        /// <summary>
        /// Releases the worker's second `WaitOne`, so it can read each device's result.
        /// </summary>
        private void EventIPAddressSetupCompleted(object sender, IPAddressSetupCompletedEventArgs e)
        {
            // ロック解除
            this._lockEventChangeIPAddress.Set();
        }

        /// <summary>
        /// MACアドレスを+1インクリメントして返却する
        /// </summary>
        /// <param name="orgMacAddress">対象のMACアドレス</param>
        /// <returns>+1されたMACアドレス</returns>
        private string ConvertMACAddressIncrement(string orgMacAddress)
        {
            // Adds one to a MAC given as hex digits, with or without dashes, and returns 12
            // upper-case digits without separators. For example, "00-11-22-33-44-FF" becomes
            // 0x0011223344FF + 1 = 0x001122334500, printed as "1122334500" and padded to
            // "001122334500". Empty input returns empty.
            if (string.IsNullOrEmpty(orgMacAddress))
            {
                return string.Empty;
            }

            return System.Convert.ToString(System.Convert.ToInt64(orgMacAddress.Replace("-", ""), 16) + 1, 16)
                .ToUpper().PadLeft(MAC_ADDRESS_LENGTH, '0');
        }

        /// <summary>
        /// MACアドレスの間に'-'を付けて返却する
        /// </summary>
        /// <param name="orgMacAddress">対象のMACアドレス</param>
        /// <returns>xx-xx-xx-xx-xx-xxフォーマットのMACアドレス</returns>
        private string ConvertStandardMACAddressFormat(string orgMacAddress)
        {
            // Inserts dashes between byte pairs only when the input is exactly 12 characters; for
            // example, "001122334455" becomes "00-11-22-33-44-55". Anything else, including an
            // empty or already dashed string, is returned unchanged.
            if (string.IsNullOrEmpty(orgMacAddress) || orgMacAddress.Length != MAC_ADDRESS_LENGTH)
            {
                return orgMacAddress;
            }

            return String.Format("{0}-{1}-{2}-{3}-{4}-{5}",
                                    orgMacAddress.Substring(0, 2),
                                    orgMacAddress.Substring(2, 2),
                                    orgMacAddress.Substring(4, 2),
                                    orgMacAddress.Substring(6, 2),
                                    orgMacAddress.Substring(8, 2),
                                    orgMacAddress.Substring(10, 2));
        }

        /// <summary>
        /// DataGridのソートイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridSortingHandler(object sender, DataGridSortingEventArgs e)
        {
            // Custom sort that keeps the master row on top. The master is removed, the rest are
            // sorted and the master is put back at index 0. The direction toggles: a column that
            // is currently ascending becomes descending, and any other becomes ascending, so the
            // first click sorts ascending. The field and `ItemsSource` are replaced with the new
            // collection, and the event is marked handled.
            var column = e.Column;
            var master = _eqSettingViewModelList[0];
            _eqSettingViewModelList.RemoveAt(0);
            var sortDirection = column.SortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;

           List<EquipmentSettingDataModel> list = _eqSettingViewModelList.ToList();

            // 機器の種類
            if (column.SortMemberPath == "EquipmentType")
            {
                // Device types are ordered by their enum names as strings, so the order is
                // alphabetical rather than numeric.
                if (sortDirection == ListSortDirection.Ascending)
                {
                    list = _eqSettingViewModelList.OrderBy(n => n.EquipmentType.ToString()).ToList();
                }
                else
                {
                    list = _eqSettingViewModelList.OrderByDescending(n => n.EquipmentType.ToString()).ToList();
                }
            }
            // IPアドレス
            else if (column.SortMemberPath == "IpAddress")
            {
                SortedList<int, SortedList<int, SortedList<int, SortedList<int, List<EquipmentSettingDataModel>>>>> slist =
                        new SortedList<int, SortedList<int, SortedList<int, SortedList<int, List<EquipmentSettingDataModel>>>>>();
                foreach (var equipment in _eqSettingViewModelList)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "ipaddr:" + equipment.IpAddress);
                    string[] octets = equipment.IpAddress.Split('.');
                    int[] parsedOctet = new int[4];
                    if (!( int.TryParse(octets[0], out parsedOctet[0])
                        && int.TryParse(octets[1], out parsedOctet[1])
                        && int.TryParse(octets[2], out parsedOctet[2])
                        && int.TryParse(octets[3], out parsedOctet[3])))
                    {
                        parsedOctet[0] = 0; parsedOctet[1] = 0; parsedOctet[2] = 0; parsedOctet[3] = 0;
                    }

                    if (!slist.ContainsKey(parsedOctet[0]))
                    {
                        slist.Add(parsedOctet[0], new SortedList<int, SortedList<int, SortedList<int, List<EquipmentSettingDataModel>>>>());
                    }
                    if (!slist[parsedOctet[0]].ContainsKey(parsedOctet[1]))
                    {
                        slist[parsedOctet[0]].Add(parsedOctet[1], new SortedList<int, SortedList<int, List<EquipmentSettingDataModel>>>());
                    }
                    if (!slist[parsedOctet[0]][parsedOctet[1]].ContainsKey(parsedOctet[2]))
                    {
                        slist[parsedOctet[0]][parsedOctet[1]].Add(parsedOctet[2], new SortedList<int, List<EquipmentSettingDataModel>>());
                    }
                    if (!slist[parsedOctet[0]][parsedOctet[1]][parsedOctet[2]].ContainsKey(parsedOctet[3]))
                    {
                        slist[parsedOctet[0]][parsedOctet[1]][parsedOctet[2]].Add(parsedOctet[3], new List<EquipmentSettingDataModel>());
                    }
                    slist[parsedOctet[0]][parsedOctet[1]][parsedOctet[2]][parsedOctet[3]].Add(equipment);
                }
                list = new List<EquipmentSettingDataModel>();
                foreach (var sorted1 in slist)
                {
                    foreach (var sorted2 in sorted1.Value)
                    {
                        foreach (var sorted3 in sorted2.Value)
                        {
                            foreach (var sorted4 in sorted3.Value)
                            {
                                foreach (var equipment in sorted4.Value)
                                {
                                    list.Add(equipment);
                                }
                            }
                        }
                    }
                }
                // Descending order is the ascending result reversed as a whole, so rows with equal
                // addresses also swap their relative order.
                if (sortDirection == ListSortDirection.Descending)
                {
                    list.Reverse();
                }
            }
            // 上記以外の項目
            else if (_eqSettingViewModelList.Count > 0)
            {
                // Every other column sorts by its bound property with the default comparer for its
                // type. An unlisted column sorts by `No`.
                switch (column.SortMemberPath)
                {
                    case "EquipmentType":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.EquipmentType.ToString()).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.EquipmentType.ToString()).ToList();
                        }
                        break;
                    case "IpAddress":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.IpAddress).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.IpAddress).ToList();
                        }
                        break;
                    case "HttpPort":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.HttpPort).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.HttpPort).ToList();
                        }
                        break;
                    case "ModelName":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.ModelName).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.ModelName).ToList();
                        }
                        break;
                    case "Result":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.Result).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.Result).ToList();
                        }
                        break;
                    case "CameraName":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.CameraName).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.CameraName).ToList();
                        }
                        break;
                    case "MacAddress":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.MacAddress).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.MacAddress).ToList();
                        }
                        break;
                    case "Version":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.Version).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.Version).ToList();
                        }
                        break;
                    case "SerialNo":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.SerialNo).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.SerialNo).ToList();
                        }
                        break;
                    case COL_NAME_USERNAME:
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.UserName).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.UserName).ToList();
                        }
                        break;
                    case "FtpPort":
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.FtpPort).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.FtpPort).ToList();
                        }
                        break;
                    default:
                        if (sortDirection == ListSortDirection.Ascending)
                        {
                            list = _eqSettingViewModelList.OrderBy(n => n.No).ToList();
                        }
                        else
                        {
                            list = _eqSettingViewModelList.OrderByDescending(n => n.No).ToList();
                        }
                        break;
                }
            }
            list.Insert(0, master);
            _eqSettingViewModelList = new ObservableCollection<EquipmentSettingDataModel>(list);
            DeviceDataGrid.ItemsSource = _eqSettingViewModelList;

            column.SortDirection = sortDirection;
            e.Handled = true;
        }

        /// <summary>
        /// Copies the password typed into the row's box into `Password` and the masked display
        /// text. If the row is the master, the same password goes into the box, value and mask of
        /// every ticked non-master row that has a box. The empty-field flags are refreshed
        /// afterwards.
        /// </summary>
        private void SetAllPassword(EquipmentSettingDataModel target)
        {
            target.Password = (target.PassBox as PasswordBox).Password;
            target.ViewPassword = ConvertPasswordChar((target.PassBox as PasswordBox).Password, (target.PassBox as PasswordBox).PasswordChar);
            if (target.IsMaster)
            {
                foreach (EquipmentSettingDataModel model in _eqSettingViewModelList)
                {
                    if (!model.IsMaster && model.IsChecked && model.PassBox != null)
                    {
                        (model.PassBox as PasswordBox).Password = target.Password;
                        // 手入力で入力したパス情報
                        model.Password = target.Password;
                        model.ViewPassword = ConvertPasswordChar((model.PassBox as PasswordBox).Password,
                            (model.PassBox as PasswordBox).PasswordChar);
                    }
                }
            }
            SetAllUserNameAndPasswordError();
        }

        /// <summary>
        /// If the edited row is the master, its user name is copied to every ticked non-master row;
        /// an edit on any other row only refreshes the empty-field flags.
        /// </summary>
        private void SetAllUserName(EquipmentSettingDataModel target)
        {
            if (target.IsMaster)
            {
                foreach (EquipmentSettingDataModel model in _eqSettingViewModelList)
                {
                    if (!model.IsMaster && model.IsChecked)
                    {
                        model.UserName = target.UserName;
                    }
                }
            }
            SetAllUserNameAndPasswordError();
        }

        /// <summary>
        /// Marks each non-master row whose user name or password is null or empty, so the grid can
        /// highlight missing credentials. The master row is never flagged.
        /// </summary>
        private void SetAllUserNameAndPasswordError()
        {
            foreach (EquipmentSettingDataModel model in _eqSettingViewModelList)
            {
                if (!model.IsMaster)
                {
                    if (String.IsNullOrEmpty(model.UserName))
                    {
                        model.IsUserNameEmpty = true;
                    }
                    else
                    {
                        model.IsUserNameEmpty = false;
                    }
                    if (String.IsNullOrEmpty(model.Password))
                    {
                        model.IsPasswordEmpty = true;
                    }
                    else
                    {
                        model.IsPasswordEmpty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the password cell's colour and font at Loaded priority, after the cell's focus
        /// styling has been applied. `Cell_Edit` then gives the editing `PasswordBox` the same
        /// look.
        /// </summary>
        private void Pass_Gotfocus(object sender, RoutedEventArgs e)
        {
            //セルの色とフォントを保持する
            DataGridCell cell = sender as DataGridCell;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _PasswordForeGround = cell.Foreground;
                _PasswordFontFamily = cell.FontFamily;
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Acts only on template columns. The editing element gets focus at once. Then, at Loaded
        /// priority, after the editor is in place, focus moves to the row's `PasswordBox`, which is
        /// given the stored colour and font.
        /// </summary>
        private void Cell_Edit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (!(e.Column is DataGridTemplateColumn))
            {
                return;
            }
            e.EditingElement.Focus();
            EquipmentSettingDataModel dat = e.EditingElement.DataContext as EquipmentSettingDataModel;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                //PasswordBoxにﾌｫｰｶｽを当てる
                if (dat.PassBox != null)
                {
                    (dat.PassBox as PasswordBox).Focus();
                    (dat.PassBox as PasswordBox).Foreground = _PasswordForeGround;
                    (dat.PassBox as PasswordBox).FontFamily = _PasswordFontFamily;
                }
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// DataGridのセル編集終了のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cell_Editend(object sender, DataGridCellEditEndingEventArgs e)
        {
            // An edit in the text column bound to `UserName` spreads the user name, and an edit in
            // any template column spreads the password. Edits in other text columns change nothing
            // here.
            var target = e.EditingElement.DataContext as EquipmentSettingDataModel;
            DataGridTextColumn textColumn = e.Column as DataGridTextColumn;
            DataGridTemplateColumn templateColumn = e.Column as DataGridTemplateColumn;
            if (target == null)
            {
                return;
            }

            if (textColumn != null)
            {
                if (textColumn.SortMemberPath == COL_NAME_USERNAME)
                {
                    SetAllUserName(target);
                }
            }
            else if (templateColumn != null)
            {
                SetAllPassword(target);
            }
        }

        /// <summary>
        /// Returns the mask character repeated once per character of `pas`. For example, "abc" with
        /// mask '●' gives "●●●", and an empty password gives an empty string.
        /// </summary>
        public static string ConvertPasswordChar(string pas, char mask)
        {
            string disp = string.Empty;
            for (int count = 0; count < pas.Length; count++)
            {
                disp += mask.ToString();
            }
            return disp;
        }
        #endregion Private method
    }
}
