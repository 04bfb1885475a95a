using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Asks for the administrator to register on the devices that have none: one for the
    /// recorders, one for the cameras; only the kinds among those devices are asked for.
    /// </summary>
    public partial class DeviceAdministratorRegistrationWindow : MetroWindow
    {
        private readonly bool _askRecorder;
        private readonly bool _askCamera;

        /// <summary>A window for the devices of <paramref name="devices"/> without administrator (NoUserRegist).</summary>
        public DeviceAdministratorRegistrationWindow(ObservableCollection<EquipmentSettingDataModel> devices)
        {
            InitializeComponent();
            var without = (devices ?? new ObservableCollection<EquipmentSettingDataModel>()).Where(d => d.NoUserRegist).ToList();
            _askRecorder = without.Any(d => d.EquipmentType == EquipmentSettingType.Recorder);
            _askCamera = without.Any(d => d.EquipmentType != EquipmentSettingType.Recorder);
            RecorderUserNameBox.IsEnabled = RecorderPasswordBox.IsEnabled = RecorderConfirmBox.IsEnabled = _askRecorder;
            CameraUserNameBox.IsEnabled = CameraPasswordBox.IsEnabled = CameraConfirmBox.IsEnabled = _askCamera;
        }

        /// <summary>Administrator user name for the recorders.</summary>
        public string DefaultRecorderUserName { get; private set; }

        /// <summary>Administrator password for the recorders.</summary>
        public string DefaultRecorderPass { get; private set; }

        /// <summary>Administrator user name for the cameras.</summary>
        public string DefaultCameraUserName { get; private set; }

        /// <summary>Administrator password for the cameras.</summary>
        public string DefaultCameraPass { get; private set; }

        /// <summary>The reason an administrator is refused, or null: a user name of 1 to 32 characters, a password entered twice the same.</summary>
        private static string Check(string kind, string userName, string password, string confirm)
        {
            if (!new CheckInputStringLength(userName, 1, 32).CheckInputData())
            {
                return "Enter the " + kind + " user name (1 to 32 characters).";
            }
            if (string.IsNullOrEmpty(password))
            {
                return "Enter the " + kind + " password.";
            }
            if (password != confirm)
            {
                return "The " + kind + " passwords differ.";
            }
            return null;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string error = null;
            if (_askRecorder)
            {
                error = Check("recorder", RecorderUserNameBox.Text, RecorderPasswordBox.Password, RecorderConfirmBox.Password);
            }
            if (error == null && _askCamera)
            {
                error = Check("camera", CameraUserNameBox.Text, CameraPasswordBox.Password, CameraConfirmBox.Password);
            }
            if (error != null)
            {
                ErrorText.Text = error;
                return;
            }
            DefaultRecorderUserName = RecorderUserNameBox.Text;
            DefaultRecorderPass = RecorderPasswordBox.Password;
            DefaultCameraUserName = CameraUserNameBox.Text;
            DefaultCameraPass = CameraPasswordBox.Password;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
