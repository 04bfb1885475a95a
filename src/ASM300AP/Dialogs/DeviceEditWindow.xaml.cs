using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Edits the connection of the chosen devices one after the other: everything (address, port,
    /// name, account) or the IP address only (to change the address of the device itself).
    /// </summary>
    public partial class DeviceEditWindow : MetroWindow
    {
        /// <summary>What the window edits.</summary>
        public enum EditModes
        {
            /// <summary>Address, port, name and account.</summary>
            ALL,

            /// <summary>The IP address only.</summary>
            IPAddress,
        }

        /// <summary>The values being edited of one device.</summary>
        private class Entry
        {
            public string IpAddress;
            public string Port;
            public string Name;
            public string UserName;
            public string Password;
        }

        private readonly EditModes _mode;
        private readonly List<Entry> _entries = new List<Entry>();
        private int _index;

        /// <summary>Edits <paramref name="targets"/>, starting with the one at <paramref name="index"/>.</summary>
        public DeviceEditWindow(EditModes mode, int index, List<EquipmentSettingDataModel> targets)
        {
            InitializeComponent();
            _mode = mode;
            EqModelList = (targets ?? new List<EquipmentSettingDataModel>()).Select(device => device.Copy()).ToList();
            foreach (EquipmentSettingDataModel device in EqModelList)
            {
                _entries.Add(new Entry
                {
                    IpAddress = device.IpAddress,
                    Port = device.HttpPort.ToString(CultureInfo.InvariantCulture),
                    Name = device.CameraName,
                    UserName = device.UserName,
                    Password = device.Password,
                });
            }
            bool all = mode == EditModes.ALL;
            PortBox.IsEnabled = all;
            NameBox.IsEnabled = all;
            UserNameBox.IsEnabled = all;
            PasswordBox.IsEnabled = all;
            _index = index >= 0 && index < _entries.Count ? index : 0;
            ShowEntry();
        }

        /// <summary>
        /// Copies of the devices, in their order, with the values given (changed only with OK); the devices
        /// themselves are left as they are for the caller to check and take the copies.
        /// </summary>
        public List<EquipmentSettingDataModel> EqModelList { get; private set; }

        private void ShowEntry()
        {
            PositionText.Text = _entries.Count == 0 ? "0 / 0" : (_index + 1) + " / " + _entries.Count;
            PrevButton.IsEnabled = _index > 0;
            NextButton.IsEnabled = _index < _entries.Count - 1;
            if (_entries.Count == 0)
            {
                return;
            }
            Entry entry = _entries[_index];
            ModelText.Text = EqModelList[_index].ModelName;
            IpAddressBox.Text = entry.IpAddress;
            PortBox.Text = entry.Port;
            NameBox.Text = entry.Name;
            UserNameBox.Text = entry.UserName;
            PasswordBox.Password = entry.Password ?? string.Empty;
        }

        private void KeepEntry()
        {
            if (_entries.Count == 0)
            {
                return;
            }
            Entry entry = _entries[_index];
            entry.IpAddress = IpAddressBox.Text.Trim();
            entry.Port = PortBox.Text.Trim();
            entry.Name = NameBox.Text;
            entry.UserName = UserNameBox.Text;
            entry.Password = PasswordBox.Password;
        }

        /// <summary>The reason an entry is refused, or null: a bad IP address or port, an empty or too long name.</summary>
        private string Check(Entry entry)
        {
            if (!new CheckAddress(entry.IpAddress, 7, 15).CheckInputData())
            {
                return "Enter a valid IP address.";
            }
            if (_mode == EditModes.IPAddress)
            {
                return null;
            }
            if (!new CheckEquipmentHttpPortNo(entry.Port, 1, 5).CheckInputData())
            {
                return "Enter a port from 1 to 65535.";
            }
            if (!new CheckInputStringLength(entry.Name, 1, 60).CheckInputData())
            {
                return "Enter a device name of 1 to 60 characters.";
            }
            return null;
        }

        private void PrevButton_Click(object sender, RoutedEventArgs e)
        {
            KeepEntry();
            _index--;
            ShowEntry();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            KeepEntry();
            _index++;
            ShowEntry();
        }

        /// <summary>Applies the values when every device passes the checks; shows the first one refused otherwise.</summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            KeepEntry();
            for (int i = 0; i < _entries.Count; i++)
            {
                string error = Check(_entries[i]);
                if (error != null)
                {
                    _index = i;
                    ShowEntry();
                    ErrorText.Text = error;
                    return;
                }
            }
            for (int i = 0; i < _entries.Count; i++)
            {
                EquipmentSettingDataModel device = EqModelList[i];
                Entry entry = _entries[i];
                device.IsChangedIPAddress = device.IpAddress != entry.IpAddress;
                device.IpAddress = entry.IpAddress;
                if (_mode == EditModes.ALL)
                {
                    device.HttpPort = int.Parse(entry.Port, CultureInfo.InvariantCulture);
                    device.CameraName = entry.Name;
                    device.UserName = entry.UserName;
                    device.Password = entry.Password;
                    // the row's password cell shows and gives back the same password (as the add path sets them);
                    // the copy gets a box of its own, the device's box being left to the device
                    PasswordBox box = device.PassBox as PasswordBox;
                    if (box != null)
                    {
                        device.PassBox = new PasswordBox { Password = entry.Password, MaxLength = box.MaxLength, Style = box.Style, FontFamily = box.FontFamily };
                        device.ViewPassword = AdvancedSettingInnerAddDevice.ConvertPasswordChar(entry.Password, box.PasswordChar);
                    }
                    // a registered device is stored again from its stored equipment, so the edit is made there too
                    if (device.IsRegistered && device.RecorderInfo != null)
                    {
                        EquipmentModel equipment = (EquipmentModel)device.RecorderInfo.Clone();
                        equipment.IPAddress = device.IpAddress;
                        equipment.HttpPortNo = device.HttpPort;
                        equipment.EquipmentLoginId = device.UserName;
                        equipment.EquipmentLoginPass = device.Password;
                        if (device.EquipmentType != EquipmentSettingType.Camera)
                        {
                            equipment.EquipmentName = device.CameraName;
                        }
                        else
                        {
                            foreach (CameraModel camera in equipment.CameraList.Values)
                            {
                                camera.IPAddress = device.IpAddress;
                                camera.HttpPortNo = device.HttpPort;
                                camera.CameraLogId = device.UserName;
                                camera.CameraLogPass = device.Password;
                            }
                        }
                        device.RecorderInfo = equipment;
                    }
                }
                else if (device.IsRegistered && device.RecorderInfo != null)
                {
                    // an address edited alone is stored in the same way
                    EquipmentModel equipment = (EquipmentModel)device.RecorderInfo.Clone();
                    equipment.IPAddress = device.IpAddress;
                    if (device.EquipmentType == EquipmentSettingType.Camera)
                    {
                        foreach (CameraModel camera in equipment.CameraList.Values)
                        {
                            camera.IPAddress = device.IpAddress;
                        }
                    }
                    device.RecorderInfo = equipment;
                }
            }
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
