using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The recording setup's advanced settings windows: the cameras' image, light, OSD and stream
    /// settings (CameraAdvancedSettingWindow), the streams of one camera with its four-stream
    /// channel names (SetupSettingCameraAdvancedWindow), and the connection of the cameras under a
    /// recorder (SetupSettingRecorderAdvancedWindow). Each edits copies; OK writes them back to
    /// the cameras' settings, cancel leaves them.
    /// </summary>
    public partial class AdvancedSettingInnerSetupRecording
    {
        /// <summary>Every node of the device tree, depth first.</summary>
        private IEnumerable<AdvancedSettingTreeNodeViewModel> AllTreeNodes()
        {
            // An explicit stack gives a pre-order walk without recursion. Roots and children are
            // pushed in reverse so they pop in display order: for roots A, B with A's child A1,
            // the order is A, A1, B.
            var pending = new Stack<AdvancedSettingTreeNodeViewModel>();
            IEnumerable roots = this.RegistTree.ItemsSource;
            // A tree with no ItemsSource yields nothing, and items that are not tree nodes are
            // skipped.
            if (roots == null)
            {
                yield break;
            }
            foreach (AdvancedSettingTreeNodeViewModel root in roots.OfType<AdvancedSettingTreeNodeViewModel>().Reverse())
            {
                pending.Push(root);
            }
            while (pending.Count > 0)
            {
                AdvancedSettingTreeNodeViewModel node = pending.Pop();
                yield return node;
                // A node whose Nodes is null counts as a leaf.
                if (node.Nodes != null)
                {
                    foreach (AdvancedSettingTreeNodeViewModel child in node.Nodes.Reverse())
                    {
                        pending.Push(child);
                    }
                }
            }
        }

        /// <summary>
        /// The cameras to edit: those checked in the list, else the camera chosen in the tree.
        /// </summary>
        private List<AdvancedSettingTreeNodeViewModel> CamerasToEdit()
        {
            var checkedRows = new List<AdvancedSettingViewModel>();
            IEnumerable rows = this.DataGridEquipmentList.ItemsSource;
            if (rows != null)
            {
                // Master rows never count, even when checked.
                checkedRows.AddRange(rows.OfType<AdvancedSettingViewModel>().Where(vm => !vm.IsMaster && vm.IsChecked));
            }
            // The result follows tree order, not list order. A row is matched to a node through
            // the view model the node holds.
            List<AdvancedSettingTreeNodeViewModel> nodes = this.AllTreeNodes()
                .Where(node => node.AdvancedViewModel != null && checkedRows.Contains(node.AdvancedViewModel))
                .ToList();
            // The tree selection is used only when no camera row is checked. A selected node
            // without a view model leaves the list empty, and the caller then does nothing.
            if (nodes.Count == 0)
            {
                var selected = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
                if (selected != null && selected.AdvancedViewModel != null)
                {
                    nodes.Add(selected);
                }
            }
            return nodes;
        }

        /// <summary>Image, light, OSD and stream settings of the checked cameras.</summary>
        private void BtnCameraAdvancedSetting_Click(object sender, RoutedEventArgs e)
        {
            List<AdvancedSettingTreeNodeViewModel> cameras = this.CamerasToEdit();
            if (cameras.Count == 0)
            {
                return;
            }
            // Without a stored window, the window that contains this control becomes the owner.
            var window = new CameraAdvancedSettingWindow(cameras) { Owner = this._window ?? Window.GetWindow(this) };
            if (window.ShowDialog() == true)
            {
                // The flag is OR-ed so that a dialog needing no reboot cannot clear a reboot that
                // an earlier edit required.
                this._needChildReboot |= window.NeedChildReboot;
                this.DataGridEquipmentList.Items.Refresh();
            }
        }

        /// <summary>Streams of the first checked camera (and of the other checked ones alike), with its four-stream channel names.</summary>
        private void BtnStreamSetting_Click(object sender, RoutedEventArgs e)
        {
            List<AdvancedSettingTreeNodeViewModel> cameras = this.CamerasToEdit();
            if (cameras.Count == 0)
            {
                return;
            }
            // The window edits copies, so cancelling leaves the cameras untouched. targets[i]
            // stays paired with cameras[i] for the write-back.
            var targets = new ObservableCollection<AdvancedSettingViewModel>(cameras.Select(node => node.AdvancedViewModel.GetCopy()));
            // a camera of its own keeps its four streams' channels in its device data, where sending takes their names
            // (from each channel's name) and the database keeps them (as its four-stream name), which a registered camera is read with
            SortedList<int, CameraModel> channels = cameras[0].Parent == null && cameras[0].RecorderInfo != null ? cameras[0].RecorderInfo.CameraList : null;
            var streamNames = new Dictionary<int, SetupSettingCameraAdvancedWindow.CameraInfo>();
            // Names are offered only when there are exactly four channels. Stream 1..4 follow
            // CameraList key order, because a SortedList enumerates by ascending key.
            if (channels != null && channels.Count == 4)
            {
                int stream = 1;
                foreach (CameraModel channel in channels.Values)
                {
                    streamNames[stream++] = new SetupSettingCameraAdvancedWindow.CameraInfo
                    {
                        StreamChNames = channel.FourStreamChName ?? channel.CameraName,
                        StreamType = channel.StreamType,
                    };
                }
            }

            var window = new SetupSettingCameraAdvancedWindow(targets, streamNames) { Owner = this._window ?? Window.GetWindow(this) };
            if (window.ShowDialog() != true)
            {
                return;
            }
            // Bounded by both counts in case the window changed the number of rows.
            for (int i = 0; i < cameras.Count && i < targets.Count; i++)
            {
                AdvancedSettingViewModel original = cameras[i].AdvancedViewModel;
                DeviceSettingAssistant.AdvancedCopy(ref original, targets[i]);
            }
            // Written back in the same key order they were read. CameraName and FourStreamChName
            // both take the edited name.
            if (streamNames.Count == 4)
            {
                int stream = 1;
                foreach (CameraModel channel in channels.Values)
                {
                    channel.CameraName = channel.FourStreamChName = streamNames[stream].StreamChNames;
                    channel.StreamType = streamNames[stream].StreamType;
                    stream++;
                }
            }
            // Unlike the camera settings dialog, OK here always marks a reboot as needed.
            this._needChildReboot = true;
            this.DataGridEquipmentList.Items.Refresh();
        }

        /// <summary>Address, port, account and live settings of the cameras under the chosen recorder.</summary>
        private void BtnRecorderCameras_Click(object sender, RoutedEventArgs e)
        {
            var selected = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            if (selected == null)
            {
                return;
            }
            // A selected camera resolves to its parent. A top-level node stays itself and is
            // turned away below unless it is a recorder.
            AdvancedSettingTreeNodeViewModel recorder = selected.EquipmentType == EquipmentSettingType.Recorder || selected.Parent == null
                ? selected : selected.Parent;
            if (recorder.EquipmentType != EquipmentSettingType.Recorder || recorder.Nodes == null)
            {
                return;
            }
            // Only children with a view model are edited. Their order pairs rows[i] with
            // cameras[i].
            List<AdvancedSettingTreeNodeViewModel> cameras = recorder.Nodes.Where(node => node.AdvancedViewModel != null).ToList();
            if (cameras.Count == 0)
            {
                return;
            }
            var rows = new ObservableCollection<AdvancedSettingViewModel>(cameras.Select(node => node.AdvancedViewModel.GetCopy()));
            var window = new SetupSettingRecorderAdvancedWindow(rows, true) { Owner = this._window ?? Window.GetWindow(this) };
            if (window.ShowDialog() != true)
            {
                return;
            }
            // the window took its recorder row off again: the rows are the cameras in order
            for (int i = 0; i < cameras.Count && i < rows.Count; i++)
            {
                AdvancedSettingViewModel original = cameras[i].AdvancedViewModel;
                DeviceSettingAssistant.AdvancedCopy(ref original, rows[i]);
            }
            this._needChildReboot = true;
            this.DataGridEquipmentList.Items.Refresh();
        }
    }
}
