/*
 * Lists the face-matching servers from the database and opens FaceDeviceRegistWindow to add or
 * change one. LoadServers fills the list at construction and again whenever a registration window
 * closes with a true result. Each window gets a freshly read list of all equipment, and changing a
 * server also reads its node information first.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The face search page of the settings: the face-matching servers registered in the database; an
    /// administrator registers a new one or changes one in FaceDeviceRegistWindow.
    /// </summary>
    public partial class FaceMatchingPart : Grid
    {
        /// <summary>
        /// Registered once for the type, it marks each selection in the part handled, so ancestors
        /// without handledEventsToo never get it.
        /// </summary>
        static FaceMatchingPart()
        {
            // the selection of the server list stays inside the part
            EventManager.RegisterClassHandler(typeof(FaceMatchingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Reads the face-matching servers.</summary>
        public FaceMatchingPart()
        {
            InitializeComponent();
            LoadServers();

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            // AdminFlag 0 disables adding, and since ModBtn follows AddBtn.IsEnabled, changing
            // too.
            AddBtn.IsEnabled = user.AdminFlag != 0;
        }

        private void LoadServers()
        {
            Collection<EquipmentModel> servers = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(EqupmentType.FMSERVER_BOX, ref servers);
            ServerList.ItemsSource = servers;
        }

        private void ServerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddBtn.IsEnabled stands for the admin right here: an administrator with a selected
            // server gets ModBtn enabled, anyone else never.
            ModBtn.IsEnabled = AddBtn.IsEnabled && ServerList.SelectedItem != null;
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            ShowRegistWindow(new FaceDeviceRegistWindow(AllEquipments()));
        }

        private void ModBtn_Click(object sender, RoutedEventArgs e)
        {
            EquipmentModel server = ServerList.SelectedItem as EquipmentModel;
            // Nothing selected, or an item that is not an EquipmentModel, leaves the click without
            // effect.
            if (server == null)
            {
                return;
            }
            ServerNodeInfoData serverNodeInfo = null;
            // Both arguments go by ref, so the call may replace server as well as fill
            // serverNodeInfo before the window gets them.
            ASDBRemoteObjectManager.Instance.ASDB.GetFMServerCameraInfo(ref server, ref serverNodeInfo);
            ShowRegistWindow(new FaceDeviceRegistWindow(AllEquipments(), server, serverNodeInfo));
        }

        private void ShowRegistWindow(Window window)
        {
            window.Owner = Window.GetWindow(this);
            // Only a true dialog result reloads; a cancelled window keeps the current list.
            if (window.ShowDialog() == true)
            {
                LoadServers();
            }
        }

        private static Collection<EquipmentModel> AllEquipments()
        {
            Collection<EquipmentModel> equipments = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipments);
            return equipments;
        }
    }
}
