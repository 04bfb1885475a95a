using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The face search page of the settings: the face-matching servers registered in the database.
    /// </summary>
    public partial class FaceMatchingPart : Grid
    {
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
            Collection<EquipmentModel> servers = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(EqupmentType.FMSERVER_BOX, ref servers);
            ServerList.ItemsSource = servers;
        }
    }
}
