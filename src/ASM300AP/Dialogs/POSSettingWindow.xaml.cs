using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Links a camera to each terminal of a POS: one row per POS terminal number, the camera chosen among the
    /// cameras of the recorders, cameras and encoders of the database (none: camera ID 0).
    /// The rows are edited on copies; POSLinkageCameraList holds them once OK is pressed.
    /// </summary>
    public partial class POSSettingWindow : MetroWindow
    {
        private const string DISPLAY_NAME = "Text";
        private const string VALUE_NAME = "Value";

        /// <summary>The equipment of each camera offered, by camera ID.</summary>
        private readonly Dictionary<int, int> _cameraEquipments = new Dictionary<int, int>();

        /// <summary>The rows edited, by their key.</summary>
        private readonly Dictionary<int, POSLinkageCameraModel> _rows = new Dictionary<int, POSLinkageCameraModel>();

        /// <summary>Creates the window for the links given (null: none).</summary>
        /// <param name="linkageCameras">the cameras linked to the POS terminals, by row key</param>
        public POSSettingWindow(Dictionary<int, POSLinkageCameraModel> linkageCameras)
        {
            InitializeComponent();

            if (linkageCameras != null)
            {
                foreach (KeyValuePair<int, POSLinkageCameraModel> pair in linkageCameras.OrderBy(p => p.Key))
                {
                    _rows.Add(pair.Key, new POSLinkageCameraModel
                    {
                        No = pair.Value.No,
                        POSNumber = pair.Value.POSNumber,
                        EquipmentID = pair.Value.EquipmentID,
                        CameraID = pair.Value.CameraID,
                    });
                }
            }
            CameraColumn.ItemsSource = GetCameraChoices();
            LinkageDataGrid.ItemsSource = new ObservableCollection<POSLinkageCameraModel>(_rows.Values);
        }

        /// <summary>The links as set in the window, by row key.</summary>
        public Dictionary<int, POSLinkageCameraModel> POSLinkageCameraList { get; private set; }

        /// <summary>Takes the links: each row gets the equipment of its camera.</summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            LinkageDataGrid.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            foreach (POSLinkageCameraModel row in _rows.Values)
            {
                int equipmentId;
                row.EquipmentID = _cameraEquipments.TryGetValue(row.CameraID, out equipmentId) ? equipmentId : 0;
            }
            POSLinkageCameraList = _rows;
            DialogResult = true;
            Close();
        }

        /// <summary>The cameras a POS terminal can be linked to (first "none"), as rows of Text and Value.</summary>
        private System.Collections.IList GetCameraChoices()
        {
            DataTable choices = new DataTable();
            choices.Columns.Add(DISPLAY_NAME, typeof(string));
            choices.Columns.Add(VALUE_NAME, typeof(int));
            choices.Rows.Add(new object[] { "--", 0 });

            var equipments = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ref equipments);
            foreach (EquipmentModel equipment in equipments)
            {
                if (equipment.EquipmentType != (int)DBEquipmentType.Recorder
                    && equipment.EquipmentType != (int)DBEquipmentType.Camera
                    && equipment.EquipmentType != (int)DBEquipmentType.VideoEncoder)
                {
                    continue;
                }
                foreach (CameraModel camera in equipment.CameraList.Values)
                {
                    if (_cameraEquipments.ContainsKey(camera.CameraId))
                    {
                        continue;
                    }
                    _cameraEquipments.Add(camera.CameraId, equipment.EquipmentId);
                    choices.Rows.Add(new object[] { equipment.EquipmentName + " - " + camera.CameraName, camera.CameraId });
                }
            }
            return ((IListSource)choices).GetList();
        }
    }
}
