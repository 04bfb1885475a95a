/*
 * Shows and edits the motion object removal setting of one camera and returns it as a one-item
 * list. The constructor fills both learning-rate lists from LearningTable, whose choices depend on
 * the PC's mains frequency in PCMORComponent. It then selects the values of the first setting
 * given. OkButton_Click builds a new setting from the controls into PCMORInfoList and closes the
 * window with true. CancelButton_Click closes it with false and leaves PCMORInfoList null.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The PC motion object removal of one camera: on or off, its learning rates (at the mains
    /// frequency of PCMORComponent).
    /// </summary>
    public partial class MORSettingWindow : MetroWindow
    {
        /// <summary>
        /// The settings given; only the first one is read, for its values and for its equipment and
        /// camera IDs.
        /// </summary>
        private readonly List<PCMORSettingModel> _source;

        /// <summary>
        /// A window for the camera on <paramref name="channel"/> of a device of the kind
        /// <paramref name="deviceKind"/> (Recorder, Camera or Encoder), reached through <paramref name="connection"/>.
        /// </summary>
        public MORSettingWindow(List<PCMORSettingModel> settings, string deviceKind, int channel, string catalogName, HttpConnection connection, string deviceName)
        {
            InitializeComponent();
            // A null list is taken as empty, so the window opens with the check off and the first
            // choices selected.
            _source = settings ?? new List<PCMORSettingModel>();
            DeviceNameText.Text = deviceName;
            InitialLearnBox.ItemsSource = LearningTable(true).DefaultView;
            NormalLearnBox.ItemsSource = LearningTable(false).DefaultView;
            PCMORSettingModel current = _source.FirstOrDefault();
            EnableCheck.IsChecked = current != null && current.EnableFlag;
            InitialLearnBox.SelectedValue = current == null ? null : (object)current.InitialLearn;
            NormalLearnBox.SelectedValue = current == null ? null : (object)current.NormalLearn;
            // When there is no setting, or its stored value is not among the choices of the
            // current frequency, nothing is selected and the first choice is taken instead.
            if (InitialLearnBox.SelectedIndex < 0)
            {
                InitialLearnBox.SelectedIndex = 0;
            }
            if (NormalLearnBox.SelectedIndex < 0)
            {
                NormalLearnBox.SelectedIndex = 0;
            }
        }

        /// <summary>The camera's setting (with OK).</summary>
        public List<PCMORSettingModel> PCMORInfoList { get; private set; }

        /// <summary>Learning rate choices (number of pictures and the learning value) at the mains frequency of the PC.</summary>
        private static DataTable LearningTable(bool initial)
        {
            int[][] rates;
            // Each pair is the number shown and the value stored. The 60 Hz and 50 Hz lists
            // differ, and any other frequency value offers a single choice.
            switch (PCMORComponent.Instance.PcMorFrameRate)
            {
                case (int)PCMORComponent.PcMorFrameRateType._60_Hz:
                    rates = initial
                        ? new[] { new[] { 30, 4 }, new[] { 60, 7 }, new[] { 100, 13 }, new[] { 200, 26 }, new[] { 300, 38 } }
                        : new[] { new[] { 100, 4 }, new[] { 180, 7 }, new[] { 240, 10 }, new[] { 300, 13 }, new[] { 600, 26 }, new[] { 900, 38 }, new[] { 1200, 52 }, new[] { 1500, 65 } };
                    break;
                case (int)PCMORComponent.PcMorFrameRateType._50_Hz:
                    rates = initial
                        ? new[] { new[] { 30, 20 }, new[] { 60, 38 }, new[] { 100, 65 } }
                        : new[] { new[] { 100, 20 }, new[] { 180, 38 }, new[] { 240, 52 }, new[] { 300, 65 } };
                    break;
                default:
                    rates = initial ? new[] { new[] { 33, 65 } } : new[] { new[] { 100, 65 } };
                    break;
            }
            // Text is what the list shows and Value is the int kept: at 60 Hz the first initial
            // row is "30" followed by the unit title, with the value 4.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            foreach (int[] rate in rates)
            {
                table.Rows.Add(rate[0].ToString(CultureInfo.InvariantCulture) + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, rate[1]);
            }
            return table;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            PCMORSettingModel current = _source.FirstOrDefault();
            PCMORInfoList = new List<PCMORSettingModel>
            {
                new PCMORSettingModel
                {
                    // The equipment and camera IDs come from the first setting given, or 0 when
                    // there was none; a selection that is not an int is stored as 0.
                    EquipmentID = current == null ? 0 : current.EquipmentID,
                    CameraID = current == null ? 0 : current.CameraID,
                    EnableFlag = EnableCheck.IsChecked == true,
                    InitialLearn = InitialLearnBox.SelectedValue is int ? (int)InitialLearnBox.SelectedValue : 0,
                    NormalLearn = NormalLearnBox.SelectedValue is int ? (int)NormalLearnBox.SelectedValue : 0,
                },
            };
            // PCMORInfoList is set before this, so it holds the new setting once ShowDialog
            // returns true.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
