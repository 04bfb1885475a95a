using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Recording setup, the third step of the device editor: the recording settings of each
    /// registered camera and the schedule of each recorder, before the configuration is sent.
    /// </summary>
    public partial class AdvancedSettingInnerSetupRecording : UserControl
    {
        #region delegates

        /// <summary>Back to the camera registration.</summary>
        public delegate void BackToCameraRegistDisplay();

        /// <summary>On to sending the configuration of the registered devices.</summary>
        public delegate void GoToSendConfigDisplay(List<AdvancedSettingTreeNodeViewModel> registEquipmentList, Dictionary<string, RecorderBinModel> binInfo);

        /// <summary>Hands the recorders' settings files (by MAC address) to the sending step.</summary>
        public delegate void SetBinDelegate(Dictionary<string, RecorderBinModel> recorderBinDic);

        /// <summary>Adds the recorders' cameras that are not registered to the recorders' camera lists.</summary>
        public delegate void SetNonRegistCameraDelegate(ObservableCollection<AdvancedSettingTreeNodeViewModel> registTreeViewList, Dictionary<int, int> nodeIdChannelIdDic);

        /// <summary>Writes a recorder's settings (sending them when <c>isSending</c>).</summary>
        public delegate void WriteRecorderSettingDelegate(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList,
            Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting, bool isSending);

        #endregion

        #region fields

        private BackToCameraRegistDisplay _delegateBackToCameraRegistDisplay;
        private GoToSendConfigDisplay _delegateGoToSendConfigDisplay;
        private SetBinDelegate _delegateSetBin;
        private SetNonRegistCameraDelegate _delegateSetNonRegistCameraForRecorderCameraList;
        private WriteRecorderSettingDelegate _delegateWriteRecorderSetting;

        /// <summary>The window the editor is in.</summary>
        private Window _window;

        /// <summary>Whether a changed setting needs the cameras to restart.</summary>
        private bool _needChildReboot;

        /// <summary>Whether the settings common to all cameras are being copied to them.</summary>
        private bool _isMasterChanging;

        /// <summary>The recorders' settings files by MAC address.</summary>
        private Dictionary<string, RecorderBinModel> _recorderPropertieDic = new Dictionary<string, RecorderBinModel>();

        /// <summary>The registered devices being set up.</summary>
        private List<AdvancedSettingTreeNodeViewModel> _registEquipmentList = new List<AdvancedSettingTreeNodeViewModel>();

        /// <summary>Smart coding of each camera node when the setup began.</summary>
        private Dictionary<int, int> _smartCodingDic = new Dictionary<int, int>();

        #endregion

        /// <summary>The step, with the hours (to 24) and minutes of the schedule choices; -1 leaves a range unset.</summary>
        public AdvancedSettingInnerSetupRecording()
        {
            InitializeComponent();
            // The lists include -1 to leave a range unset. Enumerable.Range(-1, 26) gives -1 to
            // 24, so a range can end at 24:00; Range(-1, 61) gives -1 to 59.
            List<int> hours = Enumerable.Range(-1, 26).ToList();
            List<int> minutes = Enumerable.Range(-1, 61).ToList();
            // Only combos found by FindTimeCombos get choices. A time combo placed anywhere else
            // keeps an empty list.
            foreach (ComboBox combo in FindTimeCombos(RecordingTable).Concat(FindTimeCombos(NXRecordingTable)))
            {
                combo.ItemsSource = combo.Name.EndsWith("Hour", System.StringComparison.Ordinal) ? hours : minutes;
            }
        }

        /// <summary>
        /// Searches one level deep: each direct child of the table that is a Panel is a row, and
        /// its ComboBox children are taken when the name ends in "Hour" or "Minute". Children that
        /// are not panels and deeper nesting are skipped.
        /// </summary>
        private static IEnumerable<ComboBox> FindTimeCombos(Panel panel)
        {
            foreach (UIElement child in panel.Children)
            {
                Panel row = child as Panel;
                if (row == null)
                {
                    continue;
                }
                foreach (ComboBox combo in row.Children.OfType<ComboBox>())
                {
                    if (combo.Name.EndsWith("Hour", System.StringComparison.Ordinal) || combo.Name.EndsWith("Minute", System.StringComparison.Ordinal))
                    {
                        yield return combo;
                    }
                }
            }
        }

        #region properties

        /// <summary>Whether a changed setting needs the cameras to restart.</summary>
        public bool NeedChildReboot
        {
            get { return _needChildReboot; }
            set { _needChildReboot = value; }
        }

        /// <summary>Back to the camera registration.</summary>
        public BackToCameraRegistDisplay DelegateBackToCameraRegistDisplay
        {
            set { _delegateBackToCameraRegistDisplay = value; }
        }

        /// <summary>On to sending the configuration.</summary>
        public GoToSendConfigDisplay DetegateGoToSendConfigDisplay
        {
            set { _delegateGoToSendConfigDisplay = value; }
        }

        /// <summary>Hands the settings files to the sending step.</summary>
        public SetBinDelegate SetBin
        {
            set { _delegateSetBin = value; }
        }

        /// <summary>Adds the unregistered cameras to the recorders' camera lists.</summary>
        public SetNonRegistCameraDelegate SetNonRegistCameraForRecorderCameraList
        {
            set { _delegateSetNonRegistCameraForRecorderCameraList = value; }
        }

        /// <summary>Writes a recorder's settings.</summary>
        public WriteRecorderSettingDelegate WriteRecorderSetting
        {
            set { _delegateWriteRecorderSetting = value; }
        }

        #endregion

        /// <summary>
        /// A recorder entering the setup, from its settings file: its schedule, and its HTTPS port,
        /// which offers the secure switch (on when the recorder is reached over HTTPS).
        /// </summary>
        private void SetRecorderSetting(AdvancedSettingTreeNodeViewModel recorder, int recorderModelId)
        {
            RecorderBinModel bin;
            // Only recorders with a settings file are set up. A null MAC address is looked up as
            // an empty string, because a null dictionary key would throw.
            if (recorder.EquipmentType != EquipmentSettingType.Recorder
                || !_recorderPropertieDic.TryGetValue(recorder.RecorderInfo.MacAddress ?? string.Empty, out bin))
            {
                return;
            }
            recorder.SchView = DeviceSettingAssistant.GetScheduleViewModel(recorderModelId, bin.BinProperties);
            // A missing HTTPS_PORT reads as 0, which leaves the secure switch unoffered.
            recorder.securePort = bin.BinProperties.GetInt("HTTPS_PORT", 0);
            recorder.IsSecureActivate = recorder.securePort > 0;
            // The switch starts from the recorder's current SSL flag, not from the port.
            recorder.IsSecure = recorder.SslFlag;
        }

        /// <summary>The secure switch: the chosen recorder (or the recorder of the chosen camera) is to be reached over HTTPS only.</summary>
        private void SecureShButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            // A node with RecorderInfo or without a parent is taken as it is; otherwise its parent
            // is used. With nothing selected, nothing changes.
            AdvancedSettingTreeNodeViewModel recorder = selected == null || selected.RecorderInfo != null || selected.Parent == null ? selected : selected.Parent;
            if (recorder != null)
            {
                // An indeterminate (null) IsChecked counts as off.
                recorder.IsSecure = SecureShButton.IsChecked == true;
            }
        }

        /// <summary>
        /// Asks the camera (or its recorder for a recorder's channel) for its capabilities, to
        /// learn whether its live picture can be taken by event. False with
        /// INVALID_CAMERAINFORMATION when it does not answer, with INVALID_PARAMETER when it
        /// answers without the event function.
        /// </summary>
        private bool GetCapabilityInfo(AdvancedSettingViewModel vm, ref CatalogInfoCallCgiResult result)
        {
            CameraModel camera = vm.DeviceInfo;
            // Without camera data no request is made, and this reports the same result as a camera
            // lacking the event function.
            if (camera == null)
            {
                result = CatalogInfoCallCgiResult.INVALID_PARAMETER;
                return false;
            }
            // A recorder's channel follows the recorder's SSL flag; a camera on its own follows
            // its own Ssl value, where 1 means on.
            bool ssl = vm.ParentDeviceInfo != null ? vm.ParentDeviceInfo.SslFlag : camera.Ssl == 1;
            HttpConnection connection = new HttpConnection(camera.IPAddress, camera.HttpPortNo, null, 0, false,
                camera.CameraLogId, SecureStringConverter.Encode(camera.CameraLogPass), ssl, camera.Authentication);
            CapabilityInfoItem capability = CapabilityCgiSender.Send(connection);
            if (capability == null || capability.Result != CapabilityCgiResult.OK || capability.ConvertedData == null)
            {
                result = CatalogInfoCallCgiResult.INVALID_CAMERAINFORMATION;
                return false;
            }
            string eventValue;
            // EVENT must be present and read "1" after trimming. A missing key and any other value
            // both give INVALID_PARAMETER.
            if (!capability.ConvertedData.TryGetValue("EVENT", out eventValue) || eventValue.Trim() != 1.ToString(CultureInfo.InvariantCulture))
            {
                result = CatalogInfoCallCgiResult.INVALID_PARAMETER;
                return false;
            }
            result = CatalogInfoCallCgiResult.OK;
            return true;
        }
    }
}
