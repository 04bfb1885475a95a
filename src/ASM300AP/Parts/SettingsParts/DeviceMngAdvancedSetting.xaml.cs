/*
 * A four-step advanced device setup: device selection (No.5), camera registration (No.6),
 * recording setup and configuration sending, each shown in its own selectable content item. The
 * constructor wires each step's navigation delegates to private methods here, so steps move
 * through this control rather than referencing each other. Each move selects the target item and
 * assigns its step control, and moving forward also passes on the data gathered so far. Every move
 * copies NeedChildReboot from the step being left into the step being shown, carrying that flag
 * both forward and back. SetRegisteredDevice resets the flag and loads the first step's data.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.SettingContent;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// DeviceMngAdvancedSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class DeviceMngAdvancedSetting : Grid
    {
        /// <summary>
        /// Each step control is created once with this control and reused on every visit, so its
        /// state survives moving back and forth between steps.
        /// </summary>
        AdvancedSettingInnerAddDevice _advancedSettingInnerAddDevice = new AdvancedSettingInnerAddDevice();
        AdvancedSettingInnerCameraRegister _advancedSettingInnerCameraRegister = new AdvancedSettingInnerCameraRegister(false);    // 未登録カメラの取得スキップ制御。
        AdvancedSettingInnerSetupRecording _advancedSettingInnerSetupRecording = new AdvancedSettingInnerSetupRecording();
        AdvancedSettingInnerSendConfig _advancedSettingInnerSendConfig = new AdvancedSettingInnerSendConfig();

        /// <summary>ウィンドウ参照</summary>
        private Window _window;

        /// <summary>機器設定へ戻る処理</summary>
        private FinishEquipmentSetting _delegateBackEquipmentSetting;

        /// <summary>機器設定完了処理</summary>
        private FinishEquipmentSetting _delegateFinishedEquipmentSetting;

        /// <summary>
        /// The window is handed to each step when that step loads its data. The back delegate is
        /// given to device selection. The finish delegate reaches only the send-config step,
        /// through GoToSendConfig.
        /// </summary>
        public DeviceMngAdvancedSetting(Window window, FinishEquipmentSetting delegateBackEquipmentSetting, FinishEquipmentSetting delegateFinishEquipmentSetting)
        {
            InitializeComponent();

            this._window = window;
            this._delegateBackEquipmentSetting = delegateBackEquipmentSetting;
            this._delegateFinishedEquipmentSetting = delegateFinishEquipmentSetting;

            // Device selection can leave only backward, through the caller's delegate, or forward
            // to camera registration.
            this._advancedSettingInnerAddDevice.DelegateBackEquipmentSetting = this._delegateBackEquipmentSetting;
            this._advancedSettingInnerAddDevice.DelegateGoToCameraRegistDisplay = this.GoToCameraRegister;

            this._advancedSettingInnerCameraRegister.DelegateGoToAddDeviceDisplay = this.GoToDeviceDetection;
            this._advancedSettingInnerCameraRegister.DelegateGoToSetUpRecordingDisplay = this.GoToSetUpRecording;
            // Camera registration calls straight into the device-selection instance to report that
            // the move to its screen has completed.
            this._advancedSettingInnerCameraRegister.DelegateNoticeCompletedGoToCameraRegistScreen = this._advancedSettingInnerAddDevice.NoticeCompletedGoToCameraRegistScreen;

            this._advancedSettingInnerSetupRecording.DelegateBackToCameraRegistDisplay = this.BackToCameraRegister;
            this._advancedSettingInnerSetupRecording.DetegateGoToSendConfigDisplay = this.GoToSendConfig;
            // These three delegates point at methods of the send-config step. Recording setup
            // therefore writes bin data, unregistered cameras and recorder settings directly into
            // that step's instance.
            this._advancedSettingInnerSetupRecording.SetBin = this._advancedSettingInnerSendConfig.SetBin;
            this._advancedSettingInnerSetupRecording.SetNonRegistCameraForRecorderCameraList = this._advancedSettingInnerSendConfig.SetNonRegistCameraForRecorderCameraList;
            this._advancedSettingInnerSetupRecording.WriteRecorderSetting = this._advancedSettingInnerSendConfig.RegisterRecorder;

            // Send config gets only a back route here. Its finish route arrives later through
            // SetEquipmentInfo in GoToSendConfig.
            this._advancedSettingInnerSendConfig.DelegateBack = this.BackToStep3;

            // No5. 機器選択を表示。
            this.AddDevices.Content = _advancedSettingInnerAddDevice;
        }

        /// <summary>
        /// 初期表示時の機器選択画面の情報設定。
        /// </summary>
        public void SetRegisteredDevice()
        {
            // The reboot flag is reset to false on each initial display, then passed from step to
            // step by the navigation methods below.
            this._advancedSettingInnerAddDevice.NeedChildReboot = false;
            this._advancedSettingInnerAddDevice.SetRegisteredDevice(this._window);
        }

        /// <summary>
        /// No.6カメラ登録へ
        /// </summary>
        /// <param name="eqModeList">機器情報リスト</param>
        /// <param name="eqAllList">機器選択で登録処理対象機器一覧</param>
        private void GoToCameraRegister(List<EquipmentSettingDataModel> eqModeList, List<EquipmentSettingDataModel> eqAllList)
        {
            // The flag is copied before the step is shown, so camera registration starts with the
            // value device selection left.
            this._advancedSettingInnerCameraRegister.NeedChildReboot = this._advancedSettingInnerAddDevice.NeedChildReboot;
            // No.6(カメラ登録)を表示
            RegisterCamera.IsSelected = true;
            RegisterCamera.Content = this._advancedSettingInnerCameraRegister;

            // Data is loaded after the step is shown. The step receives both the equipment list
            // and the full list of devices chosen for registration.
            this._advancedSettingInnerCameraRegister.SetEquipmentInfo(eqModeList, eqAllList, this._window);
        }

        /// <summary>
        /// No.6カメラ登録へ戻る
        /// </summary>
        private void BackToCameraRegister()
        {
            // Going back copies the flag from recording setup, so a reboot need raised in a later
            // step is kept. No data is reloaded, so the step keeps what it showed before.
            this._advancedSettingInnerCameraRegister.NeedChildReboot = this._advancedSettingInnerSetupRecording.NeedChildReboot;
            // No.6(カメラ登録)を表示
            RegisterCamera.IsSelected = true;
            RegisterCamera.Content = this._advancedSettingInnerCameraRegister;
        }

        /// <summary>
        /// No.5 機器選択へ戻る。
        /// </summary>
        private void GoToDeviceDetection()
        {
            // Returning to device selection carries the camera step's flag back and shows the same
            // instance without reloading it.
            this._advancedSettingInnerAddDevice.NeedChildReboot = this._advancedSettingInnerCameraRegister.NeedChildReboot;
            // No.5 を表示
            AddDevices.IsSelected = true;
            AddDevices.Content = _advancedSettingInnerAddDevice;
        }

        /// <summary>
        /// 録画設定に移動
        /// </summary>
        /// <param name="treeInfoList">登録処理対象機器一覧</param>
        /// <param name="binInfo">bin情報</param>
        /// <param name="eqList">機器一覧</param>
        private void GoToSetUpRecording(List<AdvancedSettingTreeNodeViewModel> treeInfoList, Dictionary<string, RecorderBinModel> binInfo, List<AdvancedSettingTreeNodeViewModel> eqList)
        {
            this._advancedSettingInnerSetupRecording.NeedChildReboot = this._advancedSettingInnerCameraRegister.NeedChildReboot;

            SetUpRecording.IsSelected = true;
            SetUpRecording.Content = this._advancedSettingInnerSetupRecording;

            // treeInfoList, binInfo and eqList are passed unchanged to the recording step,
            // together with the window.
            this._advancedSettingInnerSetupRecording.SetTreeView(treeInfoList, binInfo, eqList, this._window);
        }

        /// <summary>
        /// 設定送信に移動
        /// </summary>
        /// <param name="registEquipmentList">登録処理対象機器一覧</param>
        /// <param name="binInfo">bin情報</param>
        private void GoToSendConfig(List<AdvancedSettingTreeNodeViewModel> registEquipmentList, Dictionary<string, RecorderBinModel> binInfo)
        {
            this._advancedSettingInnerSendConfig.NeedChildReboot = this._advancedSettingInnerSetupRecording.NeedChildReboot;

            SendConfig.IsSelected = true;
            SendConfig.Content = this._advancedSettingInnerSendConfig;

            // Besides the forward data, the send-config step receives the finish delegate and the
            // items source of device selection's grid, so it works from the same device rows shown
            // in step No.5.
            this._advancedSettingInnerSendConfig.SetEquipmentInfo(this._window, registEquipmentList, this._delegateFinishedEquipmentSetting, binInfo, _advancedSettingInnerAddDevice.DeviceDataGrid.Items.SourceCollection);
        }

        /// <summary>
        /// 録画設定へ戻る
        /// </summary>
        private void BackToStep3()
        {
            // Coming back from send config copies that step's flag into recording setup and
            // reselects it without calling SetTreeView again.
            this._advancedSettingInnerSetupRecording.NeedChildReboot = this._advancedSettingInnerSendConfig.NeedChildReboot;


            SetUpRecording.IsSelected = true;
            SetUpRecording.Content = this._advancedSettingInnerSetupRecording;
        }
    }
}
