using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The action "PTZ preset" of an alarm linkage: the camera turned to a preset (chosen in tvwActionCamTree,
    /// shown in lblActionTargetIP with the camera ID as Tag) and the preset number (cboPTZPresetNo, rows of
    /// Text and Value).
    /// </summary>
    public partial class PTZPresetPart : UserControl
    {
        /// <summary>Highest preset number of a camera.</summary>
        private const int MAX_PRESET = 256;

        private const string DISPLAY_NAME = "Text";
        private const string VALUE_NAME = "Value";

        /// <summary>Creates the part with the preset numbers.</summary>
        public PTZPresetPart()
        {
            InitializeComponent();
            InitializeSetting();
        }

        /// <summary>Offers the preset numbers 1 to MAX_PRESET, each shown by its number, the first chosen.</summary>
        public void InitializeSetting()
        {
            DataTable presets = new DataTable();
            presets.Columns.Add(DISPLAY_NAME, typeof(string));
            presets.Columns.Add(VALUE_NAME, typeof(int));
            for (int preset = 1; preset <= MAX_PRESET; preset++)
            {
                presets.Rows.Add(new object[] { preset.ToString(CultureInfo.CurrentCulture), preset });
            }

            cboPTZPresetNo.ItemsSource = null;
            cboPTZPresetNo.DisplayMemberPath = DISPLAY_NAME;
            cboPTZPresetNo.SelectedValuePath = VALUE_NAME;
            cboPTZPresetNo.ItemsSource = ((IListSource)presets).GetList();
            cboPTZPresetNo.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the cameras of the recorders, cameras and encoders; a click on a camera calls mouseDown with the
        /// camera's node as sender. The camera with the ID given (0: none) is chosen and shown.
        /// </summary>
        /// <param name="mouseDown">left button pressed on a node</param>
        /// <param name="mouseUp">left button released on a node</param>
        /// <param name="cameraId">ID of the camera chosen</param>
        public void SetActionCamTree(MouseButtonEventHandler mouseDown, MouseButtonEventHandler mouseUp, int cameraId)
        {
            var types = new List<DBEquipmentType> { DBEquipmentType.Recorder, DBEquipmentType.Camera, DBEquipmentType.VideoEncoder };
            var items = TreeViewItemAssistant.GetDeviceTreeViewItems(types, false, ResourceAssistant.GetSmallFontSize(), mouseDown, mouseUp, null, null, false);
            tvwActionCamTree.ItemsSource = items;

            if (cameraId == 0)
            {
                return;
            }
            foreach (AsmTreeViewModel equipment in items)
            {
                foreach (AsmTreeViewModel camera in equipment.Items)
                {
                    if (camera.CameraID == cameraId)
                    {
                        equipment.IsExpanded = true;
                        camera.IsSelected = true;
                        lblActionTargetIP.Text = camera.Title;
                        lblActionTargetIP.Tag = camera.CameraID;
                        return;
                    }
                }
            }
        }
    }
}
