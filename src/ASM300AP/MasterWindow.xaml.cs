/*
 * Keeps a per-equipment record of disconnected cameras in _errorDevices and mirrors camera
 * connection and failover state onto icons in the operation device tree and download control, and
 * also in the map and search trees when those views are shown. SetCameraIcon updates the record
 * first and then pushes the change to every view. SetErrorDevices replays the whole record later
 * as error marks. The Merge methods copy IsError flags from the operation device tree into the map
 * or search trees by matching equipment and camera IDs. The rest is a WndProc hook that saves the
 * window position before certain system commands, plus wrappers that start, stop or restart
 * health-check and failover monitoring on _asLogic, with debug logs around each call.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using OperationDataModel = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// MasterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : MetroWindow, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// カメラのアイコンを変更する
        /// </summary>
        /// <param name="cameraConnectionState">カメラ接続エラー状態</param>
        /// <param name="equipmentId">機器のId</param>
        /// <param name="cameraId">カメラのId</param>
        public void SetCameraIcon(HardwareErrorEventArgs.CameraConnectionState cameraConnectionState, int equipmentId, int cameraId)
        {
            // GetEquipmentInfo fills equipment through ref. Its DispCatalogName later decides
            // whether a single camera event is widened to the whole equipment.
            OperationDataModel.EquipmentModel equipment = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipment);

            // Disconnect branch: the camera is recorded in _errorDevices first, then every view is
            // refreshed with the error flag set to true.
            if (cameraConnectionState == HardwareErrorEventArgs.CameraConnectionState.DisConnect)
            {
                // The per-equipment list is created lazily, so the first disconnect for an
                // equipment has a place to be stored.
                if (!_errorDevices.ContainsKey(equipmentId))
                {
                    _errorDevices.Add(equipmentId, new List<int>());
                }

                // The Contains check keeps each camera ID at most once per equipment. Repeated
                // disconnect events then add no duplicates, and the single Remove on reconnect
                // clears the camera completely.
                if (!_errorDevices[equipmentId].Contains(cameraId))
                {
                    _errorDevices[equipmentId].Add(cameraId);
                }

                // The whole-equipment path runs when the camera ID is zero or less with a positive
                // equipment ID, or when the catalog name marks a multi-sensor camera. For example,
                // (equipment 5, camera 0) marks all of equipment 5, and so does (5, 12) on a
                // multi-sensor unit; (5, 12) on an ordinary unit marks only camera 12.
                if ((cameraId <= 0 && equipmentId > 0) || MultiSensorCameraCommon.IsMultiSensorCamera(equipment.DispCatalogName))
                {
                    // The operation tree and download control are updated unconditionally. The map
                    // and search trees are updated only when their shown flags are set, because
                    // they are reached through _mapTabItem and _searchTabItem.
                    SetCameraIconAll(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>, equipmentId, true);
                    opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIconAll(equipmentId, true);

                    if (MapContent.IsMapShown)
                    {
                        // In the map view, the tree icons and the map's error alarms are set
                        // together, so both views of equipment 5 agree.
                        SetMapCameraIconAll(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, equipmentId, true);
                        _mapTabItem.MapTabItemContent.SetErrAlarmAll(equipmentId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        // The recorded-event, VMD and thumbnail search trees each get the same
                        // update, each under the same shown flag.
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, true);
                    }
                }
                else
                {
                    // Single-camera path: nodes are looked up by cameraId alone, and equipmentId
                    // is not passed on.
                    SetCameraIcon(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, true);
                    opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIcon(cameraId, true);

                    if (MapContent.IsMapShown)
                    {
                        SetMapCameraIcon(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, true);
                        _mapTabItem.MapTabItemContent.SetErrAlarm(cameraId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                    }
                }
            }
            else if (cameraConnectionState == HardwareErrorEventArgs.CameraConnectionState.Connect)
            {
                // The camera is removed only if it was recorded. The icons below are reset to
                // normal even when the camera was never in the record.
                if (_errorDevices.ContainsKey(equipmentId) && _errorDevices[equipmentId].Contains(cameraId))
                {
                    _errorDevices[equipmentId].Remove(cameraId);

                    // An emptied list is dropped, so a key in _errorDevices always has at least
                    // one camera. Example: {5:[12]} with Connect(5, 12) gives {5:[]}, and key 5 is
                    // then removed.
                    if (_errorDevices[equipmentId].Count == 0)
                    {
                        _errorDevices.Remove(equipmentId);
                    }
                }

                // The same widening rule as the disconnect branch is used, so a connect event
                // clears the same scope that the matching disconnect marked.
                if ((cameraId <= 0 && equipmentId > 0) || MultiSensorCameraCommon.IsMultiSensorCamera(equipment.DispCatalogName))
                {
                    SetCameraIconAll(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>, equipmentId, false);
                    opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIconAll(equipmentId, false);

                    if (MapContent.IsMapShown)
                    {
                        SetMapCameraIconAll(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, equipmentId, false);
                        _mapTabItem.MapTabItemContent.SetErrAlarmAll(equipmentId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIconAll(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, false);
                    }
                }
                else
                {
                    SetCameraIcon(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, false);
                    opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIcon(cameraId, false);

                    if (MapContent.IsMapShown)
                    {
                        SetMapCameraIcon(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, false);
                        _mapTabItem.MapTabItemContent.SetErrAlarm(cameraId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, false);
                    }

                    if (SearchContent.IsSearchShown)
                    {
                        SetSearchCameraIcon(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, false);
                    }
                }
            }
        }

        /// <summary>
        /// エラーデバイス情報
        /// </summary>
        public Dictionary<int, List<int>> ErrorDevices
        {
            // Returns the live dictionary, not a copy. Changes made through this property alter
            // what SetCameraIcon and SetErrorDevices see.
            get
            {
                return _errorDevices;
            }
        }

        /// <summary>
        /// エラーデバイスを設定する
        /// </summary>
        public void SetErrorDevices()
        {
            // Every recorded disconnect is replayed as an error (true). Nothing is cleared here,
            // so cameras that are back online must already have been removed by SetCameraIcon.
            foreach (var kv in _errorDevices)
            {
                foreach (var cameraId in kv.Value)
                {
                    // Only the camera ID rule picks whole-equipment handling here; the
                    // multi-sensor catalog check is not repeated. Example: {5:[0, 12]} marks all
                    // of equipment 5, then camera 12 on its own. A multi-sensor entry stored as
                    // (5, 12) is replayed as camera 12 only.
                    if ((cameraId <= 0 && kv.Key > 0))
                    {
                        SetCameraIconAll(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>, kv.Key, true);
                        opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIconAll(kv.Key, true);

                        if (MapContent.IsMapShown)
                        {
                            SetMapCameraIconAll(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, kv.Key, true);
                            _mapTabItem.MapTabItemContent.SetErrAlarmAll(kv.Key, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIconAll(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, kv.Key, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIconAll(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, kv.Key, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIconAll(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, kv.Key, true);
                        }
                    }
                    else
                    {
                        SetCameraIcon(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, true);
                        opeItem.OperationTabItemContent.DownloadCommonControl.SetCameraIcon(cameraId, true);

                        if (MapContent.IsMapShown)
                        {
                            SetMapCameraIcon(_mapTabItem.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId, true);
                            _mapTabItem.MapTabItemContent.SetErrAlarm(cameraId, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIcon(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIcon(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                        }

                        if (SearchContent.IsSearchShown)
                        {
                            SetSearchCameraIcon(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 機器のアイコン(冗長情報)を更新する
        /// </summary>
        /// <param name="equipmentId">機器のId</param>
        /// <param name="status">機器の稼働状態</param>
        public void UpdateEquipmentIcon(int equipmentId, FailOverStatus status)
        {
            // Equipment IDs of zero or less are ignored, so no tree is touched.
            if (equipmentId <= 0)
            {
                return;
            }

            // The operation tree and download control are always updated. The map tree is not
            // updated by this method.
            UpdateEquipmentIcon(opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>, equipmentId, status);
            opeItem.OperationTabItemContent.DownloadCommonControl.UpdateEquipmentIcon(equipmentId, status);
            
            if (SearchContent.IsSearchShown)
            {
                UpdateSearchEquipmentIcon(_searchTabItem.SearchContent.RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, status);
            }

            if (SearchContent.IsSearchShown)
            {
                UpdateSearchEquipmentIcon(_searchTabItem.SearchContent.VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, status);
            }

            if (SearchContent.IsSearchShown)
            {
                UpdateSearchEquipmentIcon(_searchTabItem.SearchContent.ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, equipmentId, status);
            }
        }

        /// <summary>
        /// Walks the tree depth-first. Every node whose EquipmentID matches and whose CameraID is 0
        /// gets all four icon states (normal, selected, expanded, selected-expanded) from
        /// ResourceAssistant for the given status.
        /// </summary>
        private void UpdateEquipmentIcon(IEnumerable<AsmTreeViewModel> items, int equipmentId, FailOverStatus status)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // Both branches apply the same update. Only nodes with children recurse, and they
                // recurse whether or not they matched, so matching nodes at any depth are reached.
                if (item.Items.Count > 0)
                {
                    if (item.EquipmentID == equipmentId && item.CameraID == 0)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                    }

                    UpdateEquipmentIcon(item.Items, equipmentId, status);
                }
                else
                {
                    if (item.EquipmentID == equipmentId && item.CameraID == 0)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first walk and the same CameraID 0 match as the AsmTreeViewModel version, but
        /// over the search trees' CheckTreeViewModel nodes.
        /// </summary>
        private void UpdateSearchEquipmentIcon(IEnumerable<CheckTreeViewModel> items, int equipmentId, FailOverStatus status)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                if (item.Items.Count > 0)
                {
                    if (item.EquipmentID == equipmentId && item.CameraID == 0)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                    }

                    UpdateSearchEquipmentIcon(item.Items, equipmentId, status);
                }
                else
                {
                    if (item.EquipmentID == equipmentId && item.CameraID == 0)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                    }
                }
            }
        }

        /// <summary>
        /// 窓のサイズを変更するイベントハンドラのメッセージ処理
        /// </summary>
        /// <param name="hwnd">ウィンドウハンドル</param>
        /// <param name="msg">処理メッセージ</param>
        /// <param name="wParam">パラメータ</param>
        /// <param name="lParam">パラメータ</param>
        /// <param name="handled">イベントが処理されたかどうか</param>
        /// <returns>結果</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // On a system command of SC_MAXIMIZE or the other value checked here, the window's
            // current top-left corner is saved in _windowLastPos before the command takes effect.
            if (msg == WM_SYSCOMMAND)
            {
                if (wParam.ToInt32() == SC_MAXIMIZE || wParam.ToInt32() == 61490)
                {
                    // The rectangle is read through the window's HwndSource handle. If there is no
                    // HwndSource yet, no position is saved.
                    HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                    if (hwndSource != null)
                    {
                        var handle = WindowInfo.GetWindowRectangle(hwndSource.Handle);
                        _windowLastPos.Y = handle.Top;
                        _windowLastPos.X = handle.Left;
                    }
                }
            }
            // handled is left unchanged and Zero is returned, so WPF still processes the message
            // normally.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 機器ツリーからエラー状態を反映させる
        /// </summary>
        /// <param name="mContent">マップコンテンツ</param>
        /// <param name="mapItems">マップツリー</param>
        /// <param name="devItems">機器ツリー</param>
        private void MergeTreeDeviceError(MapContent mContent, IEnumerable<AsmTreeViewModel> mapItems, IEnumerable<AsmTreeViewModel> devItems)
        {
            // Walks the operation device tree and pushes each node's IsError into the map tree
            // through MergeDeviceError.
            if (devItems == null)
            {
                return;
            }

            foreach (var item in devItems)
            {
                AsmTreeViewModel groupItem = item as AsmTreeViewModel;
                if (groupItem == null)
                {
                    // A null entry ends the whole walk, and the remaining siblings are skipped.
                    return;
                }

                // Children are merged before the group node itself, so nodes at every depth are
                // searched for in the map tree.
                if(groupItem.Items.Count > 0)
                {
                    MergeTreeDeviceError(mContent, mapItems, groupItem.Items);
                }
                MergeDeviceError(mContent, mapItems, groupItem);
            }
        }
        /// <summary>
        /// デバイスのエラー状態を反映させる
        /// </summary>
        /// <param name="mContent">マップコンテンツ</param>
        /// <param name="items">マップツリー</param>
        /// <param name="searchDevice">機器ツリー</param>
        private int MergeDeviceError(MapContent mContent, IEnumerable<AsmTreeViewModel> items, AsmTreeViewModel searchDevice)
        {
            // Returns the camera ID of the map leaf that was updated, or 0 when nothing matched at
            // this level.
            int changedCameraId = 0;
            if (items != null)
            {
                foreach (var item in items)
                {
                    AsmTreeViewModel tmpDevice = item as AsmTreeViewModel;
                    if (tmpDevice != null)
                    {
                        if (tmpDevice.Items.Count > 0)
                        {
                            // A child group's result is kept, but the loop continues. A later
                            // group's search overwrites it, possibly with 0.
                            changedCameraId = MergeDeviceError(mContent, tmpDevice.Items, searchDevice);
                        }
                        else if (tmpDevice.EquipmentID == searchDevice.EquipmentID && tmpDevice.CameraID == searchDevice.CameraID)
                        {
                            tmpDevice.IsError = searchDevice.IsError;
                            mContent.SetErrAlarm(tmpDevice.CameraID, tmpDevice.IsError);
                            return tmpDevice.CameraID;
                        }
                    }
                }
            }

            return changedCameraId;
        }

        /// <summary>
        /// 機器ツリーから検索条件ツリーにエラー状態を反映する
        /// </summary>
        /// <param name="targetItems">検索条件ツリー</param>
        public void MergeSearchDeviceTreeError(IEnumerable<CheckTreeViewModel> targetItems)
        {
            // The operation device tree is the source of the error flags. The given search tree is
            // only written to.
            MergeTreeDeviceError(targetItems, opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>);
        }

        /// <summary>
        /// 検索条件ツリーへのエラー状態を再帰的に反映させる
        /// </summary>
        /// <param name="targetItems">検索条件ツリー</param>
        /// <param name="searchItems">機器ツリー</param>
        private void MergeTreeDeviceError(IEnumerable<CheckTreeViewModel> targetItems, IEnumerable<AsmTreeViewModel> searchItems)
        {
            // With no source tree there is nothing to merge.
            if (searchItems == null)
            {
                return;
            }

            foreach (var item in searchItems)
            {
                // A null source node ends the walk over the remaining siblings.
                if (item == null)
                {
                    return;
                }

                // Source children are handled before their parent, so every node's flag is looked
                // up in the target tree.
                if (item.Items.Count > 0)
                {
                    MergeTreeDeviceError(targetItems, item.Items);
                }
                MergeDeviceError(targetItems, item);
            }
        }

        /// <summary>
        /// 検索条件ツリーへのエラー状態を反映する
        /// </summary>
        /// <param name="targetItems">検索条件ツリー</param>
        /// <param name="deviceItem">機器ツリー</param>
        private void MergeDeviceError(IEnumerable<CheckTreeViewModel> targetItems, AsmTreeViewModel deviceItem)
        {
            // Searches the target tree depth-first for the node with the same camera and equipment
            // IDs and copies IsError to it.
            if (targetItems == null)
            {
                return;
            }

            foreach (var item in targetItems)
            {
                CheckTreeViewModel target = item as CheckTreeViewModel;
                if (target != null)
                {
                    // Children are searched before the node itself is compared. A match found
                    // inside a child does not stop the loop at this level.
                    if (target.Items.Count > 0)
                    {
                        MergeDeviceError(target.Items, deviceItem);
                    }

                    // The first match at this level takes the flag and ends the search, so later
                    // duplicates at the same level are left unchanged.
                    if (target.CameraID == deviceItem.CameraID && target.EquipmentID == deviceItem.EquipmentID)
                    {
                        target.IsError = deviceItem.IsError;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ヘルスチェック監視を再起動する
        /// </summary>
        public void HealthCheckRestart()
        {
            // Start and End are logged even when _asLogic is null and nothing is restarted.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if (_asLogic != null)
            {
                _asLogic.RestartHealthCheck();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }
        /// <summary>
        /// ヘルスチェック監視を開始する
        /// </summary>
        public void HealthCheckStart()
        {
            // The start request goes to _asLogic only when it exists; otherwise the call just logs
            // and returns.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if (_asLogic != null)
            {
                _asLogic.StartHealthCheck();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }

        /// <summary>
        /// ヘルスチェック監視を停止する
        /// </summary>
        public void HealthCheckStop()
        {
            // The stop request is skipped quietly when _asLogic is null.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if (_asLogic != null)
            {
                _asLogic.StopHealthCheck();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }

        /// <summary>
        /// 冗長化エラー監視を開始する
        /// </summary>
        public void FailOverStart()
        {
            // Same guard as the health-check wrappers: failover monitoring starts only if _asLogic
            // is set.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if (_asLogic != null)
            {
                _asLogic.StartFailOver();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }

        /// <summary>
        /// 冗長化エラー監視を停止する
        /// </summary>
        public void FailOverStop()
        {
            // Stops failover monitoring through _asLogic, with the same null guard and logging as
            // the other wrappers.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if(_asLogic != null)
            {
                _asLogic.StopFailOver();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }

        /// <summary>
        /// 冗長化エラー監視を再開する
        /// </summary>
        public void FailOverUpdate()
        {
            // Passes the update request to _asLogic.UpdateFailOver. Without _asLogic, only the two
            // log lines are written.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            if (_asLogic != null)
            {
                _asLogic.UpdateFailOver();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "End");
        }
    }
}
