/*
 * Manages decoder and POS-linkage devices in a settings panel with two tabs, and shows or removes
 * each tab according to the license options. Selecting a tab sets _equipmentType. That value then
 * decides which grid the shared DataTable fills, which button rules apply, and which dialog Add or
 * Update opens. After a confirmed add, update or delete, the code reinitializes equipment for the
 * logged-on user and re-creates the alarm receiver on the service remote object, restarting the
 * service if that fails. It then asks the main window to restart its health check and update
 * failover, and reloads the list. Delete runs under a shared database semaphore and may restart
 * the timeline server through a modal progress window fed by a BackgroundWorker.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Lorvolin.Bus.Asx.FW;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.AsServices;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;


#endregion

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// 他システム連動 が 選択された時の画面
    /// </summary>
    public partial class ExDeviceInnerAnotherSystem : UserControl, IDisposable
    {
        #region 定数

        /// <summary>
        /// カラム名（デコーダータイトル）
        /// </summary>
        private const string DT_COL_DECODER_TITLE = "DecorderTitle";
        /// <summary>
        /// カラム名（デコーダーモデル）
        /// </summary>
        private const string DT_COL_DECODER_MODEL = "DecorderModel";
        /// <summary>
        /// カラム名（デコーダーアドレス）
        /// </summary>
        private const string DT_COL_DECODER_ADDRESS = "DecorderAddress";
        /// <summary>
        /// カラム名（デコーダーID）
        /// </summary>
        private const string DT_COL_DECODER_ID = "DecorderId";
        #endregion

        #region インスタンス変数

        /// <summary>
        /// 機器種別
        /// </summary>
        private short _equipmentType;

        /// <summary>
        /// 機器情報一覧
        /// </summary>
        private Collection<EquipmentModel> _equipments = new Collection<EquipmentModel>();

        /// <summary>
        /// 選択されたPOSのタブ位置情報
        /// </summary>
        private const int TAB_POS = 0;

        /// <summary>
        /// POS最大登録数
        /// </summary>
        private int _maxPosListCount;

        /// <summary>
        /// デコーダー最大登録数
        /// </summary>
        private int _maxDecoderListCount;

        /// <summary>
        /// 一覧表示用DataTable
        /// </summary>
        private DataTable _deviceDataTable;

        /// <summary>
        /// Progress window for the timeline server restart. tLServiceReboot sets it and clears it
        /// after the modal closes, so the worker callbacks check it for null before use.
        /// </summary>
        private TLServiceRebootWindow _progressTl;
        /// <summary>
        /// Worker that restarts the timeline server. Bw_DoWork reports progress through this field,
        /// so it must be assigned before RunWorkerAsync; Dispose releases it if it is still set.
        /// </summary>
        private BackgroundWorker _bw;
        #endregion
        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ExDeviceInnerAnotherSystem()
        {
            // コンポーネント初期化
            InitializeComponent();

            // 初期化
            InitializeSetting();

            #region デコーダ
            //ライセンスが無い時はデコーダタブを削除する
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiVideoInfo) &&
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.RegisterFromRCSInfo))
            {
                // The decoder tab stays when either decoder-related option is licensed and is
                // removed only when both are missing.
                DeviceInnerAnotherSystemTab.Items.Remove(decoderTab);
            }
            #endregion

            #region POS
            //ライセンスが無い時はPOSタブを削除する
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiCameraPOSLink))
            {
                // The POS tab depends on the single POS-link option.
                DeviceInnerAnotherSystemTab.Items.Remove(posTab);
            }
            #endregion
        }

        #endregion
        #region イベントメソッド

        /// <summary>
        /// 「追加」ボタン、click時処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print(@"ASM300Ap", APLog.LogLevel.TRACE, "ExDeviceInnerAnotherSystem.AddBtn_Click()");
            bool dialogResult = false;
            var ownerWindow = Window.GetWindow(this);
            // _equipmentType comes from tab selection or InitializeSetting, and any value other
            // than the ex-device type opens the POS dialog.
            switch (this._equipmentType)
            {
                // デコーダ
                case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                    var registWindow = new ExDeviceDecorderRegistWindow();
                    // Window_Loaded switches the dialog to software rendering once it has a window
                    // handle; the handler is detached again after the modal closes.
                    registWindow.Loaded += Window_Loaded;
                    registWindow.Owner = ownerWindow;
                    // The dialog shares the owner's DataContext, so it binds to the same view
                    // model that supplies the scale factors below.
                    registWindow.DataContext = ownerWindow.DataContext;
                    var vm1 = ownerWindow.DataContext as AsmWindowViewModel;
                    if (vm1 != null)
                    {
                        // The design size is multiplied by the view model's scale; for example, a
                        // width of 400 at ScaleX 1.5 becomes 600. If the DataContext is not
                        // AsmWindowViewModel, the design size is kept.
                        registWindow.Width = registWindow.Width * vm1.ScaleX;
                        registWindow.Height = registWindow.Height * vm1.ScaleY;
                    }
                    registWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    registWindow.ShowActivated = true;
                    // ShowDialog blocks here until the dialog closes, so the result check below
                    // sees the final DialogResult.
                    registWindow.ShowDialog();
                    // DialogResult is a nullable bool, and only an explicit true counts as OK;
                    // false or null skips the notification and the reinitialization below.
                    if (registWindow.DialogResult == true && registWindow.DialogResult.HasValue)
                    {
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Decoder);
                        dialogResult = true;
                    }
                    registWindow.Loaded -= Window_Loaded;
                    registWindow = null;
                    break;
                // POS連動
                default:
                    var posWindow = new POSRegistWindow();
                    posWindow.Loaded += Window_Loaded;
                    posWindow.Owner = ownerWindow;
                    posWindow.DataContext = ownerWindow.DataContext;
                    var vm2 = ownerWindow.DataContext as AsmWindowViewModel;
                    if (vm2 != null)
                    {
                        posWindow.Width = posWindow.Width * vm2.ScaleX;
                        posWindow.Height = posWindow.Height * vm2.ScaleY;
                    }
                    posWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    posWindow.ShowActivated = true;
                    posWindow.ShowDialog();
                    if (posWindow.DialogResult == true && posWindow.DialogResult.HasValue)
                    {
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Pos);
                        dialogResult = true;
                    }
                    posWindow.Loaded -= Window_Loaded;
                    posWindow = null;
                    break;
            }
            // OKボタン押下時
            if (dialogResult)
            {
                // The user record is filled by ref from the logged-on user's sequence number; only
                // its UserId is used, to reinitialize equipment.
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq,
                                                                     ref userInfo);
                // Equipment is reinitialized for this user so the changed device list takes effect
                // before the alarm receiver is rebuilt.
                EquipmentInitializer.Initialize(userInfo.UserId);
                try
                {
                    // The service remote object is looked up by name and cast. Any exception from
                    // the lookup, the cast or the receiver initialization is handled by the
                    // restart path below.
                    var serviceRemoteObject = (ServiceRemoteObject)RemoteObjectManager.Instance.
                                                                              GetRemoteObjectClient(
                                                                                  @"ServiceRemoteObject");
                    serviceRemoteObject.InitializeLorvolinAlarmReceiver();
                }
                catch (Exception)
                {
                    // A warning is shown only when restart() returns true; if it returns false,
                    // nothing is shown and the method carries on to the main-window refresh.
                    if (RestartService.restart() == true)
                    {
                        MessageBox.Show(Properties.Resources.TAB_SET_0003_0003_0016, Properties.Resources.COMMON_0012, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                }

                // The application's main window is cast to MasterWindow so its health check can be
                // restarted and its failover state updated with the new device set.
                var masterWindow = (MasterWindow)Application.Current.MainWindow;
                masterWindow.HealthCheckRestart();
                masterWindow.FailOverUpdate();
            }

            // The list is reloaded even when the dialog was cancelled, so the grid and the count
            // text always reflect the database.
            GetEquipmentInfoList();

            //機器情報が無い時は各ボタンをDisableにする
            switch (this._equipmentType)
            {
                case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                    InitializeDecoderButtonEnabled();
                    break;

                default:
                    InitializePosbButtonEnabled();
                    break;
            }
        }

        /// <summary>
        /// 「更新」ボタン、click時処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateBtn_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print(@"ASM300Ap", APLog.LogLevel.TRACE, "ExDeviceInnerAnotherSystem.UpdateBtn_Click()");
            bool dialogResult = false;
            Window ownerWindow = Window.GetWindow(this);
            switch (this._equipmentType)
            {
                // デコーダ
                case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                    // The selection is resolved to EquipmentModel objects through each row's id.
                    // Update is enabled only when exactly one row is selected, so index 0 is the
                    // edited item.
                    var selectedEquipments = new Collection<EquipmentModel>();
                    GetSelectedEquipments(selectedEquipments);
                    // Passing the existing model opens the dialog in edit mode for that decoder.
                    var registWindow = new ExDeviceDecorderRegistWindow(selectedEquipments[0]);
                    registWindow.Loaded += Window_Loaded;
                    registWindow.Owner = ownerWindow;
                    registWindow.DataContext = ownerWindow.DataContext;
                    var vm1 = ownerWindow.DataContext as AsmWindowViewModel;
                    if (vm1 != null)
                    {
                        registWindow.Width = registWindow.Width * vm1.ScaleX;
                        registWindow.Height = registWindow.Height * vm1.ScaleY;
                    }
                    registWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    registWindow.ShowActivated = true;
                    registWindow.ShowDialog();
                    if (registWindow.DialogResult == true && registWindow.DialogResult.HasValue)
                    {
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Decoder);
                        dialogResult = true;
                    }
                    registWindow.Loaded -= Window_Loaded;
                    registWindow = null;
                    break;
                // POS連動
                default:
                    var selectPosEquipments = new Collection<EquipmentModel>();
                    GetSelectedEquipments(selectPosEquipments);
                    // The POS camera-linkage details are loaded by the selected equipment's id
                    // into a dictionary filled by ref, and are handed to the dialog with the
                    // model.
                    Dictionary<int, POSLinkageCameraModel> selectedPosInfo = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetPOSInfo(selectPosEquipments[0].EquipmentId, ref selectedPosInfo);
                    var posWindow = new POSRegistWindow(selectPosEquipments[0], selectedPosInfo);
                    posWindow.Loaded += Window_Loaded;
                    posWindow.Owner = ownerWindow;
                    posWindow.DataContext = ownerWindow.DataContext;
                    var vm2 = ownerWindow.DataContext as AsmWindowViewModel;
                    if (vm2 != null)
                    {
                        posWindow.Width = posWindow.Width * vm2.ScaleX;
                        posWindow.Height = posWindow.Height * vm2.ScaleY;
                    }
                    posWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    posWindow.ShowActivated = true;
                    posWindow.ShowDialog();
                    // As in the Add handler, only an explicit true result notifies listeners and
                    // triggers the reinitialization block below.
                    if (posWindow.DialogResult == true && posWindow.DialogResult.HasValue)
                    {
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Pos);
                        dialogResult = true;
                    }
                    posWindow.Loaded -= Window_Loaded;
                    posWindow = null;
                    break;
            }

            // OKボタン押下時
            if(dialogResult)
            {
                // The post-change steps match the Add handler: reinitialize equipment for the
                // user, rebuild the alarm receiver or restart the service, then refresh the main
                // window's health check and failover.
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq,
                                                                     ref userInfo);
                EquipmentInitializer.Initialize(userInfo.UserId);
                try
                {
                    var serviceRemoteObject = (ServiceRemoteObject)RemoteObjectManager.Instance.
                                                                            GetRemoteObjectClient(
                                                                                @"ServiceRemoteObject");
                    serviceRemoteObject.InitializeLorvolinAlarmReceiver();
                }
                catch (Exception)
                {
                    if (RestartService.restart() == true)
                    {
                        MessageBox.Show(Properties.Resources.TAB_SET_0003_0003_0016, Properties.Resources.COMMON_0012, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                }

                var masterWindow = (MasterWindow)Application.Current.MainWindow;
                masterWindow.HealthCheckRestart();
                masterWindow.FailOverUpdate();
                
            }

            // The list is reloaded and the buttons are reset whether or not the edit was
            // confirmed.
            GetEquipmentInfoList();

            //機器情報が無い時は各ボタンをDisableにする
            switch (this._equipmentType)
            {
                case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                    InitializeDecoderButtonEnabled();
                    break;

                default:
                    InitializePosbButtonEnabled();
                    break;
            }
        }

        /// <summary>
        /// 「削除」ボタン、click時処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // The handler is async only so it can wait on the shared database semaphore without
            // blocking the UI thread. The finally block releases it on every path, including the
            // early returns for non-admins and cancellations.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                APLog.Print(@"ASM300Ap", APLog.LogLevel.TRACE, "ExDeviceInnerAnotherSystem.DeleteBtn_Click()");
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(
                    FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
                // An AdminFlag of 0 stops the delete with an information message, before any
                // selection is read or anything is removed.
                if (userInfo.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK,
                        MessageBoxImage.Information);
                    return;
                }
                var selectedEquipments = new Collection<EquipmentModel>();
                GetSelectedEquipments(selectedEquipments);
                // The in-use check is made only for decoders; POS entries go straight to the
                // general confirmation.
                if (_equipmentType == EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE)
                {
                    bool isNotUsed = true;
                    foreach (EquipmentModel selectedEquipment in selectedEquipments)
                    {
                        // A non-zero result from ConfirmEquipmentInfoUsage marks the device as in
                        // use. One such device among the selection is enough to show the extra
                        // warning.
                        if (ASDBRemoteObjectManager.Instance.ASDB.ConfirmEquipmentInfoUsage(selectedEquipment) != 0)
                        {
                            isNotUsed = false;
                        }
                    }

                    if (!isNotUsed)
                    {
                        // OK continues to the normal confirmation, and Cancel aborts with nothing
                        // deleted; closing an OKCancel box also returns Cancel.
                        MessageBoxResult result = MessageBox.Show(Properties.Resources.TAB_SET_0005_0002, Properties.Resources.COMMON_0005,
                            MessageBoxButton.OKCancel, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                }


                // Every delete needs this confirmation, so an in-use decoder is confirmed twice.
                MessageBoxResult deleteResult = MessageBox.Show(Properties.Resources.TAB_SET_0005_0003, Properties.Resources.COMMON_0005,
                    MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (deleteResult == MessageBoxResult.Cancel)
                {
                    return;
                }
                foreach (EquipmentModel selectedEquipment in selectedEquipments)
                {
                    // Each selected device is deleted one at a time; the return value of
                    // DeleteEquipmentInfo is not checked.
                    ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(selectedEquipment);
                }

                // After the deletes, equipment and the alarm receiver are rebuilt the same way as
                // after a confirmed dialog in Add and Update.
                EquipmentInitializer.Initialize(userInfo.UserId);
                try
                {
                    var serviceRemoteObject = (ServiceRemoteObject)RemoteObjectManager.Instance.
                                                                            GetRemoteObjectClient(
                                                                                @"ServiceRemoteObject");
                    serviceRemoteObject.InitializeLorvolinAlarmReceiver();
                }
                catch (Exception)
                {
                    if (RestartService.restart() == true)
                    {
                        MessageBox.Show(Properties.Resources.TAB_SET_0003_0003_0016, Properties.Resources.COMMON_0012, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                }

                // The reload drops the deleted rows, and the button states are then recomputed
                // from the refreshed grid.
                GetEquipmentInfoList();
                InitializeDecoderButtonEnabled();

               
                if(_equipmentType == EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE)
                {
                        // The timeline server settings are read by ref. A restart is considered
                        // only when both the timeline panel display and the local timeline server
                        // are enabled.
                        TimelineServerSettingModel timelineServerSetting = new TimelineServerSettingModel();
                        ASDBRemoteObjectManager.Instance.ASDB.GetTimelineServerSetting(ref timelineServerSetting);

                        if (timelineServerSetting.TimelinePannelDisp && timelineServerSetting.LocalTLServerEnable)
                        {
                            // When the stop check returns false, tLServiceReboot runs and blocks
                            // on its modal progress window until the worker completes. The
                            // settings-changed notification therefore fires only after the
                            // restart.
                            if(SMRemoteObjectManager.Instance.DBMaintenance.StopCheckTimeLineServerService() == false)
                            {
                                tLServiceReboot();
                            }
                        }
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Decoder);
                }
                else
                {
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Pos);
                }

                // The main-window refresh runs after the notification and before the semaphore is
                // released in finally.
                var masterWindow = (MasterWindow) Application.Current.MainWindow;
                masterWindow.HealthCheckRestart();
                masterWindow.FailOverUpdate();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 「ProgressBar」Loadedイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // This is the shared Loaded handler for every dialog this control opens. Senders that
            // are not a Window are ignored.
            var win = sender as Window;
            if (win != null)
            {
                // The window's HwndSource exposes its HwndTarget; setting RenderMode to
                // SoftwareOnly turns off hardware rendering for this window only.
                HwndSource wndSource = PresentationSource.FromVisual(win) as HwndSource;
                HwndTarget target = wndSource.CompositionTarget;
                if (target.RenderMode != RenderMode.SoftwareOnly)
                {
                    target.RenderMode = RenderMode.SoftwareOnly;
                }
            }

        }

        /// <summary>
        /// 「デコーダータブ」「POSタブ」Clickイベント時処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TabItem_Selected(object sender, RoutedEventArgs e)
        {
            // Senders that are not a TabItem are ignored. Tabs are told apart by their XAML Name,
            // and any tab other than decoderTab is treated as POS.
            var tabItem = sender as TabItem;
            if (tabItem == null)
                return;

            // デコーダー
            if (tabItem.Name == @"decoderTab")
            {
                // The type must be set before GetEquipmentInfoList, because that method queries
                // the database and fills the grid for the current type.
                _equipmentType = EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE;
                // The decoder limit is read as a string and parsed with int.Parse, which throws if
                // the configured value is missing or not an integer.
                _maxDecoderListCount = int.Parse(ConstantManager.Instance.
                                                        GetAsString(@"MaxIndependenceDecoder"));
                GetEquipmentInfoList();
                InitializeDecoderButtonEnabled();
                return;
            }

            // POS
            _equipmentType = EquipmentTypeConstantManager.EQUIP_TYPE_POS;
            // The POS limit is read directly as an int and stored for the count text shown next to
            // the grid.
            _maxPosListCount = ConstantManager.Instance.GetAsInt(@"MaxPOS");
            GetEquipmentInfoList();
            InitializePosbButtonEnabled();
        }

        /// <summary>
        /// デコーダーリストの選択状態が変わったときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DecoderDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InitializeDecoderButtonEnabled();
        }

        /// <summary>
        /// POSリストの選択状態が変わったときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PosDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InitializePosbButtonEnabled();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 初期化（共通処理）
        /// </summary>
        private void InitializeSetting()
        {
            // 初期化処理失敗時用
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiVideoInfo) &&
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.RegisterFromRCSInfo) &&
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiCameraPOSLink))
            {
                // With none of the three options licensed, setup stops here, leaving
                // _deviceDataTable null and _equipmentType unassigned.
                return;
            }

            // 初期化処理
            this._deviceDataTable = this.CreateDataTable(@"DeviceDataList");
            // This first load runs before _equipmentType is assigned below, so it queries with the
            // field's default value.
            GetEquipmentInfoList();

            // デコーダ
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiVideoInfo) &&
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.RegisterFromRCSInfo))
            {
                //ライセンスが無い場合はPOSを表示
                this._equipmentType = EquipmentTypeConstantManager.EQUIP_TYPE_POS;
                this._maxDecoderListCount = int.Parse(ConstantManager.Instance.
                                                      GetAsString(@"MaxIndependenceDecoder"));
                InitializeDecoderButtonEnabled();
                return;
            }

            // POS
            this._equipmentType = EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE;
            this._maxPosListCount = ConstantManager.Instance.GetAsInt(@"MaxPOS");
            InitializePosbButtonEnabled();
        }

        /// <summary>
        /// 機器情報リストを取得し、リストに表示
        /// </summary>
        private void GetEquipmentInfoList()
        {
            // Both grids are unbound before the shared table is cleared. Only the grid for the
            // current type is bound again, so the other grid shows nothing.
            DecoderDataGrid.ItemsSource = null;
            PosDataGrid.ItemsSource = null;
            _deviceDataTable.Rows.Clear();
            // This row is only a placeholder; each equipment item below gets a fresh row from
            // NewRow.
            DataRow dr = _deviceDataTable.NewRow();

            // A return value of 0 means the query succeeded and _equipments was replaced by ref.
            // On any other value, both grids stay unbound and the count text shows 0 against the
            // maximum.
            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(_equipmentType, ref _equipments) == 0)
            {
                foreach (EquipmentModel equipmentInfo in _equipments)
                {
                    dr = _deviceDataTable.NewRow();
                    switch (_equipmentType)
                    {
                        case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                            // The catalog name goes through NameChangeManager so the grid shows
                            // its mapped display name. The id is stored as a plain decimal string
                            // and parsed back in GetSelectedEquipments.
                            string displayCatalogName = NameChangeManager.Instance.GetAfterName(equipmentInfo.DispCatalogName);
                            dr[DT_COL_DECODER_TITLE] = equipmentInfo.EquipmentName;
                            dr[DT_COL_DECODER_MODEL] = displayCatalogName;
                            dr[DT_COL_DECODER_ADDRESS] = equipmentInfo.IPAddress;
                            dr[DT_COL_DECODER_ID] = equipmentInfo.EquipmentId.ToString(@"d", null);

                            //Decoderオプションが無い時はGXD300のみ、ある時はGXD300以外をデコーダーリストに追加する
                            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MultiVideoInfo))
                            {
                                if (equipmentInfo.CatalogName.Contains("GXD300"))
                                {
                                    _deviceDataTable.Rows.Add(dr);
                                }
                            }
                            else
                            {
                                if (!equipmentInfo.CatalogName.Contains("GXD300"))
                                {
                                    _deviceDataTable.Rows.Add(dr);
                                }
                            }
                            break;
                        case EquipmentTypeConstantManager.EQUIP_TYPE_POS:
                            // A POS row is added only while the POS grid's item count is below the
                            // MaxPOS setting, which is read again for every item.
                            if (PosDataGrid.Items.Count < ConstantManager.Instance.GetAsInt(@"MaxPOS"))
                            {
                                displayCatalogName = NameChangeManager.Instance.GetAfterName(equipmentInfo.DispCatalogName);
                                dr[DT_COL_DECODER_TITLE] = equipmentInfo.EquipmentName;
                                dr[DT_COL_DECODER_MODEL] = displayCatalogName;
                                dr[DT_COL_DECODER_ADDRESS] = equipmentInfo.IPAddress;
                                dr[DT_COL_DECODER_ID] = equipmentInfo.EquipmentId.ToString(@"d", null);
                                _deviceDataTable.Rows.Add(dr);
                            }
                            break;
                    }
                }
                // Only the active grid is bound to the table's DefaultView, so the rows shown are
                // exactly those added above.
                if (this._equipmentType == EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE)
                {
                    DecoderDataGrid.ItemsSource = _deviceDataTable.DefaultView;
                }
                else
                {
                    PosDataGrid.ItemsSource = _deviceDataTable.DefaultView;
                }
            }

            switch (this._equipmentType)
            {
                case EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE:
                    this.registCountTxt.Text = null;
                    // The count text is "shown/maximum"; for example, 3 visible decoder rows with
                    // a limit of 8 gives "3/8". The shown count is the grid's item count after
                    // filtering, not the number of equipment records.
                    this.registCountTxt.Text = DecoderDataGrid.Items.Count.ToString(CultureInfo.CurrentCulture) + @"/" + _maxDecoderListCount;
                    break;
                    
                case EquipmentTypeConstantManager.EQUIP_TYPE_POS:
                    this.registCountTxt.Text = null;
                    this.registCountTxt.Text = PosDataGrid.Items.Count.ToString(CultureInfo.CurrentCulture) + @"/" + _maxPosListCount;
                    break;
            }

            // DeleteExDeviceLinkageFromEquipment runs on every reload, whatever the outcome of the
            // query above.
            ASDBRemoteObjectManager.Instance.ASDB.DeleteExDeviceLinkageFromEquipment();
        }

        /// <summary>
        /// デコーダー各ボタンの有効／無効を初期化
        /// </summary>
        private void InitializeDecoderButtonEnabled()
        {
            // The limit is read fresh from ConstantManager here, not from _maxDecoderListCount.
            // Add is disabled when the grid holds that many rows or more; for example, with a
            // limit of 4, four rows turn Add off.
            int maxDecoderListCount = ConstantManager.Instance.GetAsInt(@"MaxIndependenceDecoder");
            if (DecoderDataGrid.Items.Count >= maxDecoderListCount)
            {
                AddBtn.IsEnabled = false;
            }
            else
            {
                AddBtn.IsEnabled = true;
            }

            // Update edits a single device, so it is enabled only for exactly one selected row.
            // Delete accepts one or more, and nothing selected disables both.
            if (DecoderDataGrid.SelectedItems.Count < 1)
            {
                UpdateBtn.IsEnabled = false;
                DeleteBtn.IsEnabled = false;
            }
            else if (DecoderDataGrid.SelectedItems.Count > 1)
            {
                UpdateBtn.IsEnabled = false;
                DeleteBtn.IsEnabled = true;
            }
            else
            {
                UpdateBtn.IsEnabled = true;
                DeleteBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// POS各ボタンの有効／無効を初期化
        /// </summary>
        private void InitializePosbButtonEnabled()
        {
            APLog.Print(@"SetupAp", APLog.LogLevel.VERBOSE, "MiddleItemPOSMain.InitializePOSTabButtonEnabled()");
            // The POS rules mirror the decoder ones: Add is off at or above MaxPOS, and Update
            // needs exactly one selection.
            int maxPOSListCount = ConstantManager.Instance.GetAsInt(@"MaxPOS");
            if (PosDataGrid.Items.Count >= maxPOSListCount)
            {
                AddBtn.IsEnabled = false;
            }
            else
            {
                AddBtn.IsEnabled = true;
            }

            if (PosDataGrid.SelectedItems.Count < 1)
            {
                UpdateBtn.IsEnabled = false;
                DeleteBtn.IsEnabled = false;
            }
            else if (PosDataGrid.SelectedItems.Count > 1)
            {
                UpdateBtn.IsEnabled = false;
                DeleteBtn.IsEnabled = true;
            }
            else
            {
                UpdateBtn.IsEnabled = true;
                DeleteBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// 一覧表示用のデータテーブルを作成して返す
        /// </summary>
        /// <param name="tableName">データテーブル名</param>
        /// <returns>一覧表示用のデータテーブル</returns>
        private DataTable CreateDataTable(string tableName)
        {
            // All four columns hold strings, including the id, which GetSelectedEquipments
            // converts back to an int to match against _equipments.
            return new DataTable(tableName)
            {
                Columns =
                {
                    new DataColumn(DT_COL_DECODER_TITLE, typeof (string)),
                    new DataColumn(DT_COL_DECODER_MODEL, typeof (string)),
                    new DataColumn(DT_COL_DECODER_ADDRESS, typeof (string)),
                    new DataColumn(DT_COL_DECODER_ID, typeof (string))
                }
            };
        }

        /// <summary>
        /// TLサーバーサービスを再起動する。
        /// </summary>
        private void tLServiceReboot()
        {
            // The progress window is owned by this control's window, takes its DataContext and
            // scale like the other dialogs, and is shown modally below.
            Window owner = Window.GetWindow(this);
            _progressTl = new TLServiceRebootWindow();
            _progressTl.Loaded += Window_Loaded;
            _progressTl.Owner = owner;
            _progressTl.DataContext = owner.DataContext;
            var vm = owner.DataContext as AsmWindowViewModel;
            if (vm != null)
            {
                _progressTl.Width = _progressTl.Width * vm.ScaleX;
                _progressTl.Height = _progressTl.Height * vm.ScaleY;
            }
            _progressTl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _progressTl.ShowActivated = true;
            // The window opens at progress 0 with the service-start message before the worker
            // begins.
            _progressTl.ProgressChange(0);
            _progressTl.ProgressStringChange(SettingMessageResource.COM_MSG_TEXT_SERVICE_START);

            _bw = new BackgroundWorker();
            _bw.WorkerSupportsCancellation = true;
            _bw.DoWork += this.Bw_DoWork;
            _bw.ProgressChanged += this.bw_ProgressTlChanged;
            _bw.RunWorkerCompleted += this.bw_RunWorkerTlCompleted;
            _bw.WorkerReportsProgress = true;
            // The worker starts before ShowDialog, so the modal is already open while it runs. The
            // completion handler closes the window, which lets ShowDialog return.
            _bw.RunWorkerAsync();

            _progressTl.ShowDialog();

            // Once the modal has closed, the handler is detached and both fields are cleared; the
            // progress callbacks check _progressTl for null and do nothing after this.
            _progressTl.Loaded -= Window_Loaded;
            _progressTl = null;
            _bw = null;
        }

        /// <summary>
        /// TLサーバーサービスの再起動を行う。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //TLサーバー立ち上げ
                SMRemoteObjectManager.Instance.DBMaintenance.ReStartTimeLineServerService();
                // The value 180 is handed unchanged to the progress window's ProgressChange
                // through bw_ProgressTlChanged.
                this._bw.ReportProgress(180);
            }
            catch (Exception ex)
            {
                //起動に失敗した場合
                ExceptionManager.Instance.ThrowException(ex);
            }
        }

        /// <summary>
        /// TLサーバの起動/停止進捗度合い変化イベント時処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_ProgressTlChanged(object sender, ProgressChangedEventArgs e)
        {
            // The worker was started on the UI thread, so ProgressChanged is raised there and the
            // window can be updated directly.
            if (_progressTl != null)
            {
                _progressTl.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// TLサーバサービス起動/停止失敗結果を取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_RunWorkerTlCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_progressTl != null)
            {
                // Closing the progress window ends the ShowDialog call in tLServiceReboot, which
                // then clears the fields.
                _progressTl.Dispatcher.Invoke(new Action(() =>
                {
                    // ProgressWindowを閉じる
                    _progressTl.Close();
                }));

                // The control is re-enabled after the restart, whatever the result of the worker.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // 画面の操作を有効化する
                    this.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true. Each field is nulled
            // after disposal, so a second Dispose call finds nothing left to release.
            if (disposing)
            {
                if (this._deviceDataTable != null)
                {
                    this._deviceDataTable.Dispose();
                    this._deviceDataTable = null;
                }

                if (this._bw != null)
                {
                    this._bw.Dispose();
                    this._bw = null;
                }
            }
        }

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose(true) has already released the table and
            // the worker.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get the devices.
        /// </summary>
        /// <param name="equipments">Devices need to get.</param>
        private void GetSelectedEquipments(Collection<EquipmentModel> equipments)
        {
            // The grid is chosen by _equipmentType. Each selected row's id string is parsed and
            // matched to the first equipment in _equipments with that id; rows with no match are
            // skipped. Results are appended to the caller's collection in selection order.
            if (_equipmentType == EquipmentTypeConstantManager.EQUIP_TYPE_EX_DEVICE)
            {
                foreach (DataRowView drv in DecoderDataGrid.SelectedItems)
                {
                    DataRow row = drv.Row;
                    string id = row.Field<string>(DT_COL_DECODER_ID);
                    foreach (EquipmentModel equipment in _equipments)
                    {
                        if (equipment.EquipmentId.Equals(Convert.ToInt32(id, null)))
                        {
                            equipments.Add(equipment);
                            break;
                        }
                    }
                }
            }
           else
            {
                // POS selections are resolved the same way, from the POS grid's selected rows.
                foreach (DataRowView drv in PosDataGrid.SelectedItems)
                {
                    DataRow row = drv.Row;
                    string id = row.Field<string>(DT_COL_DECODER_ID);
                    foreach (EquipmentModel equipment in _equipments)
                    {
                        if (equipment.EquipmentId.Equals(Convert.ToInt32(id, null)))
                        {
                            equipments.Add(equipment);
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
