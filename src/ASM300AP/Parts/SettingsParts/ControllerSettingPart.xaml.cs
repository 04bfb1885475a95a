/*
 * Shows the system controller's number lists and saves them under a shared database lock. The
 * constructor asks the database for the logged-on user, turns a zero AdminFlag into read-only rows
 * and a disabled save button, and binds three lists built by NumberSettingAssistant to the grids
 * while keeping them in fields. The save handler hands those same lists back to
 * NumberSettingAssistant. On success it notifies the controller-settings change, flags the
 * database as out of step and shows the saved-and-restart dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The controller page of the settings: the system controller's settings (ControllerInnerBasicSetting), and the
    /// numbers by which the controllers call cameras and sequences and the external systems call cameras.
    /// </summary>
    public partial class ControllerSettingPart : Grid
    {
        /// <summary>
        /// These are the very lists bound as ItemsSource, so the save sends whatever the rows hold
        /// at click time.
        /// </summary>
        private readonly List<ControllerCameraListViewModel> _cameras;
        private readonly List<ControllerSequenceListViewModel> _sequences;
        private readonly List<ExternalCameraListViewModel> _externalCameras;

        static ControllerSettingPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(ControllerSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its pages; only an administrator may change the numbers.</summary>
        public ControllerSettingPart()
        {
            // Named elements such as ControllerCameraList exist only after InitializeComponent, so
            // it must run before they are filled.
            InitializeComponent();

            UserDataModel userInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            // AdminFlag 0 gives isNotEdit true, so the rows are read as not editable and the save
            // button is disabled; any other value enables both.
            bool isNotEdit = userInfo.AdminFlag == 0;
            ControllerCameraList.ItemsSource = _cameras = NumberSettingAssistant.ReadControllerCameras(isNotEdit);
            ControllerSequenceList.ItemsSource = _sequences = NumberSettingAssistant.ReadControllerSequences(isNotEdit);
            ExternalCameraList.ItemsSource = _externalCameras = NumberSettingAssistant.ReadExternalCameras(isNotEdit);
            btnSetNumbers.IsEnabled = !isNotEdit;
        }

        private async void btnSetNumbers_Click(object sender, RoutedEventArgs e)
        {
            // Awaiting keeps the UI thread free while another holder of the semaphore works; the
            // finally releases it on every path, the early return included.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                // On false nothing is notified or flagged; the user only sees the input-error
                // message.
                if (!NumberSettingAssistant.SaveControllerNumbers(_cameras, _sequences, _externalCameras))
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Controller);
                MasterWindow._dbUnsyncFlg = true;
                new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_SAVED_AND_RESTART, SettingMessageResource.COM_MSG_TITLE_SAVED_AND_RESTART,
                    MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, Window.GetWindow(this)).ShowDialog();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
    }
}
