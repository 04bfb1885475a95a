using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Links each camera of a face-matching server to the recorder camera that shows the same picture: the
    /// recorder cameras with the camera's address are offered (and the camera linked so far); the camera name
    /// and model follow the choice, the pan/tilt type can be set. OK writes the links into the server's camera
    /// list given (one camera per channel); unlinked cameras get camera ID 0 and "--".
    /// </summary>
    public partial class FaceCameraSettingWindow : MetroWindow
    {
        private const string DISPLAY_NAME = "Text";
        private const string VALUE_NAME = "Value";
        private const string NOT_LINKED = "--";

        /// <summary>The face-matching server whose cameras are linked.</summary>
        private readonly EquipmentModel _server;

        /// <summary>The cameras each channel can be linked to, by channel.</summary>
        private readonly Dictionary<int, List<CameraModel>> _targets = new Dictionary<int, List<CameraModel>>();

        /// <summary>The server and its cameras as shown.</summary>
        private readonly FaceServerViewModel _viewModel = new FaceServerViewModel();

        /// <summary>Creates the window.</summary>
        /// <param name="server">the face-matching server; its cameras are rewritten on OK</param>
        /// <param name="equipments">the equipments of the database</param>
        /// <param name="matchingCameras">the recorder cameras with the address of each channel's camera, by channel</param>
        /// <param name="serverNodeInfo">the server's node information</param>
        public FaceCameraSettingWindow(EquipmentModel server, Collection<EquipmentModel> equipments,
            Dictionary<int, Collection<CameraModel>> matchingCameras, ServerNodeInfoData serverNodeInfo)
        {
            InitializeComponent();
            _server = server;
            _viewModel.ServerIpAddress = server.IPAddress;
            ServerAddressTextBlock.Text = server.IPAddress;

            DataTable panTiltTypes = GetPanTiltTypes();
            foreach (KeyValuePair<int, CameraModel> pair in server.CameraList)
            {
                CameraModel camera = pair.Value;
                if (panTiltTypes.Select(VALUE_NAME + " = " + camera.PanTiltType).Length == 0)
                {
                    panTiltTypes.Rows.Add(new object[] { camera.PanTiltType.ToString(), camera.PanTiltType });
                }
                var targets = new List<CameraModel>();
                Collection<CameraModel> matching;
                if (matchingCameras != null && matchingCameras.TryGetValue(camera.ChannelId, out matching))
                {
                    targets.AddRange(matching);
                }
                if (camera.CameraId != 0 && targets.All(t => t.CameraId != camera.CameraId))
                {
                    // the camera linked so far (e.g. a camera of another face-matching server)
                    targets.Add(FindCamera(equipments, camera.CameraId) ?? new CameraModel(camera));
                }
                _targets[camera.ChannelId] = targets;

                DataTable choices = new DataTable();
                choices.Columns.Add(DISPLAY_NAME, typeof(string));
                choices.Columns.Add(VALUE_NAME, typeof(int));
                choices.Rows.Add(new object[] { NOT_LINKED, 0 });
                foreach (CameraModel target in targets)
                {
                    choices.Rows.Add(new object[] { string.IsNullOrEmpty(target.CameraName) ? target.ChannelId.ToString() : target.CameraName, target.CameraId });
                }

                _viewModel.Children.Add(new FaceCameraSettingViewModel
                {
                    CH = camera.ChannelId,
                    ChannelId = camera.ChannelId,
                    IpAddress = camera.IPAddress,
                    CameraName = camera.CameraName,
                    DispCatalogName = camera.DispCatalogName,
                    PanTiltType = camera.PanTiltType,
                    PantiltCmb = panTiltTypes,
                    GetTarget = ((IListSource)choices).GetList(),
                    SelectedTargetValue = camera.CameraId,
                });
            }
            CameraDataGrid.ItemsSource = _viewModel.Children;
        }

        /// <summary>The camera name, model and pan/tilt type follow the recorder camera chosen.</summary>
        private void Target_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var row = ((FrameworkElement)sender).DataContext as FaceCameraSettingViewModel;
            if (row == null || e.AddedItems.Count == 0)
            {
                return;
            }
            int cameraId = (int)((DataRowView)e.AddedItems[0]).Row[VALUE_NAME];
            if (cameraId == row.SelectedTargetValue)
            {
                // the choice shown again
                return;
            }
            CameraModel target = FindTarget(row.ChannelId, cameraId);
            row.SelectedTargetValue = cameraId;
            row.CameraName = target == null ? NOT_LINKED : target.CameraName;
            row.DispCatalogName = target == null ? NOT_LINKED : target.DispCatalogName;
            row.PanTiltType = target == null ? 0 : target.PanTiltType;
            CameraDataGrid.Items.Refresh();
        }

        /// <summary>Writes the links into the server's cameras.</summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            CameraDataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            foreach (FaceCameraSettingViewModel row in _viewModel.Children)
            {
                CameraModel camera = _server.CameraList.Values.FirstOrDefault(c => c.ChannelId == row.ChannelId);
                if (camera == null)
                {
                    continue;
                }
                CameraModel target = FindTarget(row.ChannelId, row.SelectedTargetValue);
                if (target == null)
                {
                    camera.CameraId = 0;
                    camera.CatalogName = NOT_LINKED;
                    camera.DispCatalogName = NOT_LINKED;
                    camera.CameraName = NOT_LINKED;
                    camera.PanTiltType = 0;
                }
                else
                {
                    camera.CameraId = target.CameraId;
                    camera.CatalogName = target.CatalogName;
                    camera.DispCatalogName = target.DispCatalogName;
                    camera.CameraName = string.IsNullOrEmpty(target.CameraName) ? target.ChannelId.ToString() : target.CameraName;
                    camera.PanTiltType = row.PanTiltType;
                }
            }
            DialogResult = true;
            Close();
        }

        /// <summary>The camera a channel can be linked to with the ID given; null for none.</summary>
        private CameraModel FindTarget(int channelId, int cameraId)
        {
            List<CameraModel> targets;
            if (cameraId == 0 || !_targets.TryGetValue(channelId, out targets))
            {
                return null;
            }
            return targets.FirstOrDefault(t => t.CameraId == cameraId);
        }

        /// <summary>The camera of the equipments with the ID given; null when none has it.</summary>
        private static CameraModel FindCamera(IEnumerable<EquipmentModel> equipments, int cameraId)
        {
            if (equipments == null)
            {
                return null;
            }
            return equipments.SelectMany(eq => eq.CameraList.Values).FirstOrDefault(c => c.CameraId == cameraId);
        }

        /// <summary>The pan/tilt types as rows of Text and Value.</summary>
        private static DataTable GetPanTiltTypes()
        {
            DataTable types = new DataTable();
            types.Columns.Add(DISPLAY_NAME, typeof(string));
            types.Columns.Add(VALUE_NAME, typeof(int));
            foreach (int value in Enum.GetValues(typeof(PanTiltType)).Cast<int>().Distinct().OrderBy(v => v))
            {
                types.Rows.Add(new object[] { Enum.GetName(typeof(PanTiltType), value), value });
            }
            return types;
        }
    }
}
