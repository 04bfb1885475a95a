using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// What the tab item tells the content (drag, parent window, closing, settings, selection) and the device trees.
    /// </summary>
    public partial class OperationContent
    {
        /// <summary>
        /// Where the left button went down on the device tree; null when no drag is pending.
        /// </summary>
        private Point? _dragStart;

        /// <summary>
        /// The tab started being dragged: the live-monitor windows are moved out of sight.
        /// </summary>
        public void ItemTabDragStarted(bool isSelected)
        {
            HideLiveIp();
        }

        /// <summary>
        /// The tab was dropped: the live-monitor windows come back when the tab is shown.
        /// </summary>
        public void ItemTabDragCompleted(bool isSelected)
        {
            if (isSelected)
            {
                // Deferred to Loaded priority so the tab's layout is done before the windows are
                // sized to it.
                Dispatcher.BeginInvoke(new System.Action(AdjustLiveIpSize), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// The window of the tab moved.
        /// </summary>
        public void ItemParentMoving()
        {
            // An unselected tab's windows stay hidden.
            if (TabSelected)
            {
                AdjustLiveIpSize();
            }
        }

        /// <summary>
        /// The window of the tab changed size.
        /// </summary>
        public void ItemParentSizing()
        {
            if (TabSelected)
            {
                AdjustLiveIpSize();
            }
        }

        /// <summary>
        /// The window of the tab changed scale: the live monitor and the download queue follow.
        /// </summary>
        public void ItemParentScaling(double scale)
        {
            if (_liveIP_Assist != null && _liveIP_Assist.WcfCtl != null)
            {
                _liveIP_Assist.WcfCtl.SetDisplayScaleNty(scale);
            }
            SetDownloadQueueWindowScaleChange(scale);
        }

        /// <summary>
        /// The window of the tab is closing: the live-monitor processes end.
        /// </summary>
        public void ItemParentClosing()
        {
            CloseTab();
        }

        /// <summary>
        /// The tab is closing: timers stop and the live-monitor processes end.
        /// </summary>
        /// <param name="bMessageCheck">True when the user is to be asked (nothing to ask here).</param>
        /// <returns>True: the tab may close.</returns>
        public bool ItemTabClosing(bool bMessageCheck)
        {
            CloseTab();
            // This content never refuses the close.
            return true;
        }

        /// <summary>
        /// Settings changed: the trees and the live monitor are set up again for what changed.
        /// </summary>
        public void ItemSettingsChanged(SettingsType type)
        {
            switch (type)
            {
                case SettingsType.Group:
                    SetGroupTree();
                    break;
                case SettingsType.Sequence:
                    SetSequenceTree();
                    break;
                case SettingsType.Device:
                case SettingsType.Folder:
                case SettingsType.User:
                    SetDeviceTree();
                    SetGroupTree();
                    SetSequenceTree();
                    break;
                case SettingsType.RebootChild:
                    RebootChildControl();
                    break;
                case SettingsType.TerminateChild:
                    TerminateChildControl();
                    break;
                case SettingsType.System:
                    if (_liveIP_Assist != null && _liveIP_Assist.WcfCtl != null)
                    {
                        SetCameraTitle();
                    }
                    break;
            }
        }

        /// <summary>
        /// The tab was selected or unselected: its live-monitor windows are shown or hidden.
        /// </summary>
        public void ItemTabSelectedChange(object sender, RoutedEventArgs e)
        {
            var item = sender as TabItem;
            if (item == null)
            {
                return;
            }
            // Set before the windows are shown or hidden, so moving and sizing of the parent act
            // on the new state.
            TabSelected = item.IsSelected;
            if (item.IsSelected)
            {
                Dispatcher.BeginInvoke(new System.Action(AdjustLiveIpSize), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            else
            {
                HideLiveIp();
            }
        }

        /// <summary>
        /// Reads the equipment the user may see into the device and download trees.
        /// </summary>
        public void SetDeviceTree()
        {
            // The device tree lists recorders, cameras and encoders; the download tree lists
            // recorders only.
            var equipments = new List<DBEquipmentType> { DBEquipmentType.Recorder, DBEquipmentType.Camera, DBEquipmentType.VideoEncoder };
            // Devices are shown as a hierarchy only when the registry asks for it and HSMode is
            // not 1.
            bool hierarchy = RegistryAssistant.Instance.IsHierarchyTree && ConstantManager.Instance.GetAsInt("HSMode") != 1;
            DeviceTreeView.ItemsSource = TreeViewItemAssistant.GetDeviceTreeViewItems(equipments, hierarchy, ResourceAssistant.GetMiddleFontSize(),
                DeviceItem_MouseDown, null, null, null, true);
            DownloadTreeView.ItemsSource = CheckTreeViewItemAssistant.GetDeviceTreeViewItems(new List<DBEquipmentType> { DBEquipmentType.Recorder }, hierarchy,
                ResourceAssistant.GetMiddleFontSize(), DownloadTreeItem_CheckChanged, null, false, true);
        }

        private void DeviceItem_MouseDown(object sender, RoutedEventArgs e)
        {
            var item = sender as AsmTreeViewModel;
            // Nodes without a camera (CameraID 0) and clicks before the live monitor exists are
            // ignored.
            if (item == null || item.CameraID == 0 || !IsLiveIpCreated)
            {
                return;
            }
            var mouse = e as MouseEventArgs;
            if (mouse != null && mouse.LeftButton == MouseButtonState.Pressed && item.EquipmentID != 0)
            {
                // the camera chosen stays: a running sequence stops, as when a group is chosen
                if (_displayControl.SequenceTimer != null)
                {
                    _displayControl.SequenceTimer.Stop();
                    _displayControl.SequenceTimer = null;
                    // The sequence is marked stopped in the live monitor and locally; the local
                    // index goes to -1 and the shared one to 0.
                    _liveIP_Assist.WcfCtl.SequenceStateNty(false);
                    _sequenceStatus = false;
                    _sequenceSeq = -1;
                    _commonData.SequenceSeq = 0;
                }
                StartLive(item.EquipmentID, item.CameraID, ConstantManager.CallControls.Ope);
            }
        }

        /// <summary>
        /// The left button went down on the device tree: a drag may start from there.
        /// </summary>
        private void DeviceTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(DeviceTreeView);
        }

        /// <summary>
        /// The mouse moved over the device tree: the node pressed, once moved past the drag distance, is dragged onto an
        /// image area.
        /// </summary>
        private void DeviceTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragStart == null || e.LeftButton != MouseButtonState.Pressed || !IsLiveIpCreated)
            {
                return;
            }
            // A drag starts only once the pointer has moved the system's minimum drag distance on
            // either axis.
            Vector moved = e.GetPosition(DeviceTreeView) - _dragStart.Value;
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            // The node is looked up at the press point, so the drag carries the node pressed even
            // if the pointer has left it.
            AsmTreeViewModel item = TreeViewItemAssistant.GetTreeViewItemFromPoint(DeviceTreeView, _dragStart.Value);
            // Cleared so that one press starts at most one drag.
            _dragStart = null;
            _displayControl.tvwEquipmentsTree_MouseMove(item, e);
        }

        private void DownloadTreeItem_CheckChanged(object sender, RoutedEventArgs e)
        {
            DownloadBtn.IsEnabled = !_isDownloadingForm && DLButtonIsValidCheck();
        }

        private void HideLiveIp()
        {
            if (_liveIP_Assist == null)
            {
                return;
            }
            // Each live-monitor process is hidden through its main window handle.
            foreach (Process prc in _liveIP_Assist.LiveIP)
            {
                _liveIP_Assist.HideChildProcess(prc.MainWindowHandle);
            }
        }

        private void CloseTab()
        {
            // CloseTab is reached from both the window close and the tab close; IsShown makes it
            // run once.
            if (!IsShown)
            {
                return;
            }
            IsShown = false;
            APLog.Print("OperationContent", APLog.LogLevel.Debug, "CloseTab() group=" + _tabGrpId);
            StatusTimer.Stop();
            LogTimer.Stop();
            if (_liveIpLifeCheckTimer != null)
            {
                _liveIpLifeCheckTimer.Stop();
            }
            if (_displayControl.SequenceTimer != null)
            {
                _displayControl.SequenceTimer.Stop();
                _displayControl.SequenceTimer = null;
            }
            if (_cu950Control.cu950ControllerEventManager != null)
            {
                _cu950Control.cu950ControllerEventManager.Dispose();
                _cu950Control.cu950ControllerEventManager = null;
            }
            if (_liveIP_Assist != null)
            {
                _liveIP_Assist.Dispose();
            }
            // Group ids map to slots one lower: group 1 is slot 0. Ids outside 1..Length leave the
            // slots alone.
            if (_tabGrpId > 0 && _tabGrpId <= LiveIpIndex.Length)
            {
                LiveIpIndex.Set(_tabGrpId - 1, false);
            }
            if (_tabGrpId >= 0)
            {
                ExclusionControlManage.Instance.RemoveExclusionControl(_tabGrpId);
            }
            if (_faceMonitor != null)
            {
                _faceMonitor.Close();
            }
            if (_reportingWindow != null)
            {
                _reportingWindow.Close();
            }
            // Disposed last, after the timers, sequence, controller and child processes are
            // stopped.
            Dispose();
        }
    }
}
