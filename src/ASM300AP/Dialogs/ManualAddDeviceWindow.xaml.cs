/*
 * Collects devices typed in by hand that are not reached now, so they can be added offline.
 * AddButton_Click checks model, address, port and name in turn and shows the first failure in
 * ErrorText. It refuses an address and port pair already held by the existing devices or by those
 * added here, and otherwise appends a device built by NewOfflineDevice. The added entries live in
 * an observable collection bound to the list, so RemoveButton_Click can drop the selected one.
 * InputDataList hands the entries out after OK.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Adds devices that are not reached now (offline devices): model, address, port and name
    /// of each, checked as they are added; an address and port already in the list is refused.
    /// </summary>
    public partial class ManualAddDeviceWindow : MetroWindow
    {
        /// <summary>
        /// The devices already registered; only the duplicate check reads them, and they are never
        /// changed.
        /// </summary>
        private readonly List<EquipmentSettingDataModel> _existing;
        /// <summary>
        /// The devices added in this window; bound to InputList, so each Add and Remove shows in
        /// the list at once.
        /// </summary>
        private readonly ObservableCollection<EquipmentSettingDataModel> _inputs = new ObservableCollection<EquipmentSettingDataModel>();

        /// <summary>A window adding devices beside <paramref name="existing"/>.</summary>
        public ManualAddDeviceWindow(List<EquipmentSettingDataModel> existing)
        {
            InitializeComponent();
            _existing = existing ?? new List<EquipmentSettingDataModel>();
            ModelBox.ItemsSource = CameraSettingManager.Instance.GetCameraModelNames();
            InputList.ItemsSource = _inputs;
        }

        /// <summary>The devices added (with OK).</summary>
        public List<EquipmentSettingDataModel> InputDataList
        {
            // A new list on each read, so changing it does not change the window's entries.
            get { return _inputs.ToList(); }
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Model, address and port are trimmed before checking; the name is checked and stored
            // as typed.
            string model = (ModelBox.Text ?? string.Empty).Trim();
            string address = IpAddressBox.Text.Trim();
            string port = PortBox.Text.Trim();
            string name = NameBox.Text;
            if (!new CheckInputStringLength(model, 1, 60).CheckInputData())
            {
                ErrorText.Text = "Enter the model.";
                return;
            }
            if (!new CheckAddress(address, 7, 15).CheckInputData())
            {
                ErrorText.Text = "Enter a valid IP address.";
                return;
            }
            if (!new CheckEquipmentHttpPortNo(port, 1, 5).CheckInputData())
            {
                ErrorText.Text = "Enter a port from 1 to 65535.";
                return;
            }
            if (!new CheckInputStringLength(name, 1, 60).CheckInputData())
            {
                ErrorText.Text = "Enter a device name of 1 to 60 characters.";
                return;
            }
            // The port text is parsed only after the port check has passed.
            int portNo = int.Parse(port, CultureInfo.InvariantCulture);
            // The same address and port is refused whether it belongs to a registered device or to
            // one added earlier in this window; the address is compared as text.
            if (_existing.Concat(_inputs).Any(d => d.IpAddress == address && d.HttpPort == portNo))
            {
                ErrorText.Text = "A device with this address and port is already listed.";
                return;
            }
            _inputs.Add(NewOfflineDevice(model, address, portNo, name));
            // Model and port are kept for the next entry, while address and name are cleared.
            ErrorText.Text = string.Empty;
            IpAddressBox.Clear();
            NameBox.Clear();
        }

        /// <summary>An offline device: its equipment with one camera unless it is a recorder.</summary>
        private static EquipmentSettingDataModel NewOfflineDevice(string model, string address, int port, string name)
        {
            // The equipment type is derived from the model text and decides below whether a camera
            // is added.
            EquipmentSettingType type = EquipmentSettingDataModel.AnalyzeEquipmentTypeFromCatalogName(model);
            EquipmentModel equipment = new EquipmentModel
            {
                EquipmentName = name,
                CatalogName = model,
                DispCatalogName = model,
                IPAddress = address,
                HttpPortNo = port,
            };
            if (type != EquipmentSettingType.Recorder)
            {
                // Every type other than a recorder gets one camera at key 1, channel 1, named and
                // addressed like the device itself.
                equipment.CameraList.Add(1, new CameraModel
                {
                    ChannelId = 1,
                    EncChannelId = 1,
                    CameraName = name,
                    CatalogName = model,
                    DispCatalogName = model,
                    IPAddress = address,
                    HttpPortNo = port,
                });
            }
            // OffLineFlag marks the device as offline, and it starts with empty time
            // synchronization settings.
            return new EquipmentSettingDataModel
            {
                ModelName = model,
                CameraName = name,
                IpAddress = address,
                HttpPort = port,
                EquipmentType = type,
                OffLineFlag = true,
                // the row's password cell edits this box, as on the rows of the found and registered devices
                PassBox = new System.Windows.Controls.PasswordBox { MaxLength = 32, Style = Assistants.ResourceAssistant.GetResources("MaterialDesignPasswordBox") as Style },
                RecorderInfo = equipment,
                TimeSyncSettingInfo = new TimeSyncSettingDataModel(),
            };
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            EquipmentSettingDataModel selected = InputList.SelectedItem as EquipmentSettingDataModel;
            // Nothing happens when no row is selected.
            if (selected != null)
            {
                _inputs.Remove(selected);
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // OK adds no checks of its own: each entry already passed them when it was added, and
            // an empty list is accepted.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
