/*
 * Supports a tree view of recorders and cameras inside a camera-registration settings control. It
 * finds the tree item behind a visual element, flattens the node hierarchy, and looks nodes up by
 * ID through the shared _allDeviceDic dictionary. It fetches snapshot images, choosing the
 * connection parameters from each node's registration state. Before a drop is accepted, it checks
 * whether the dropped node or an equivalent camera is already present. It also shows a modal
 * progress window whose bar is advanced through the shared _progress field by background-worker
 * progress events.
 */
using MahApps.Metro.IconPacks;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
  /// <summary>
  /// AdvancedSettingInnerCameraRegister.xaml の相互作用ロジック
  /// </summary>
  public partial class AdvancedSettingInnerCameraRegister : UserControl
  {

    private static double MINIMUM_DRAGDISTANCE = 10.0;
    /// <summary>
    /// Walks up the TemplatedParent chain recursively. The type check uses exact equality, so a
    /// class derived from TreeViewItem is skipped and the walk continues above it. The method
    /// returns null if the element is null, the chain ends, or a templated parent is not a
    /// FrameworkElement.
    /// </summary>
    private TreeViewItem GetTemplateParentTreeViewItem(System.Windows.FrameworkElement fe)
    {
      //指定されたオブジェクトがTreeViewItemの場合はそれを返します。
      if (fe != null && fe.TemplatedParent != null)
      {
        if (fe.TemplatedParent.GetType() == typeof(System.Windows.Controls.TreeViewItem)) {

          return fe.TemplatedParent as TreeViewItem;//取得したオブジェクトを返します。
        }
        //取得したオブジェクトがTreeViewItemでなければ再起呼び出しでその上のオブジェクトを確認します。 
        return GetTemplateParentTreeViewItem(fe.TemplatedParent as System.Windows.FrameworkElement);
      }
      return null;
    }

    /// <summary>
    /// Returns null when nodeID is not a key of _allDeviceDic, so callers must handle a missing
    /// node.
    /// </summary>
    private AdvancedSettingTreeNodeViewModel GetNodeItemFromNodeID(int nodeID)
    {
      AdvancedSettingTreeNodeViewModel ret = null;

      if (_allDeviceDic.ContainsKey(nodeID))
      {
        ret = _allDeviceDic[nodeID];
      }

      return ret;
    }

    /// <summary>
    /// Flattens the subtree. All direct children come first, then each child's descendants are
    /// appended in turn. For example, [A, B] where A has A1 and B has B1 yields [A, B, A1, B1]. The
    /// roots of the passed collection are included, but its owner is not.
    /// </summary>
    private List<AdvancedSettingTreeNodeViewModel> GetNodeList(ObservableCollection<AdvancedSettingTreeNodeViewModel> nodes)
    {
      List<AdvancedSettingTreeNodeViewModel> ret = nodes.Select(data => { return data; }).ToList();

      foreach (AdvancedSettingTreeNodeViewModel nodeChild in nodes)
      {
        List<AdvancedSettingTreeNodeViewModel> child = GetNodeList(nodeChild.Nodes);

        ret.AddRange(child);

      }

      return ret;
    }

    /// <summary>
    /// Picks one of four parameter sets for ImageAssistant.GetSnapshot based on whether the node is
    /// registered and how its camera is reached. Any exception is logged at Debug level, and null
    /// is returned instead.
    /// </summary>
    private System.Drawing.Bitmap GetSnapshotImage(AdvancedSettingTreeNodeViewModel targetData)
    {
      APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
      Bitmap snapshot = null;
      try
      {
        if (targetData.CamModel != null && targetData.IsRegisted) //登録済み
        {
          // A registered REST API camera is normally queried through its parent recorder's
          // address, port and camera login, with encoder channel and target both 0.
          if (targetData.CamModel.GetTarget == (int)CameraImageSettingsDataModel.GetTargetKind.RestApi)
          {
            if (targetData.Parent.RecorderInfo.CatalogName != "NX100")
            {
              snapshot = ImageAssistant.GetSnapshot(targetData.Parent.RecorderInfo.EquipmentType, targetData.Parent.RecorderInfo.CatalogName, targetData.Parent.RecorderInfo.IPAddress, targetData.Parent.RecorderInfo.HttpPortNo, targetData.CamModel.ChannelId, 0, 0, targetData.CamModel.CameraLogId, targetData.CamModel.CameraLogPass, targetData.SslFlag, (HttpConnection.AuthenticationType)targetData.Authentication);

            }
            else
            {
              // For the NX100 catalog, the camera's own address and encoder channel are used
              // instead. The SSL flag comes from the camera model (1 means on) rather than from
              // the node.
              snapshot = ImageAssistant.GetSnapshot((int)targetData.EquipmentType, targetData.CamModel.CatalogName, targetData.CamModel.IPAddress, targetData.CamModel.HttpPortNo, targetData.CamModel.ChannelId, targetData.CamModel.EncChannelId, targetData.CamModel.GetTarget, targetData.CamModel.CameraLogId, targetData.CamModel.CameraLogPass, targetData.CamModel.Ssl == 1 ? true : false, (HttpConnection.AuthenticationType)targetData.Authentication);
            }
          }
          else
          {
            // Registered cameras with other acquisition targets are reached directly, using the
            // camera login and the node's SSL flag.
            snapshot = ImageAssistant.GetSnapshot((int)targetData.EquipmentType, targetData.CamModel.CatalogName, targetData.CamModel.IPAddress, targetData.CamModel.HttpPortNo, targetData.CamModel.ChannelId, targetData.CamModel.EncChannelId, targetData.CamModel.GetTarget, targetData.CamModel.CameraLogId, targetData.CamModel.CameraLogPass, targetData.SslFlag, (HttpConnection.AuthenticationType)targetData.Authentication);
          }

        }
        else if (targetData.EquipmentType == EquipmentSettingType.Single || MultiSensorCameraCommon.IsMultiSensorCamera(targetData.RecorderInfo.DispCatalogName))
        {
          // An unregistered single or multi-sensor node without a camera model cannot be queried,
          // so no image is returned.
          if (targetData.CamModel == null)
          {
            return null;
          }
          //カメラ単体で接続したほうとON-vifカメラのHTTPポートを指定したほうが
          //デバイス編集で登録する前でもスナップショットが取れるようにする
          snapshot = ImageAssistant.GetSnapshot((int)targetData.EquipmentType,
                                                             targetData.CamModel.CatalogName,
                                                             targetData.CamModel.IPAddress,
                                                             targetData.CamModel.HttpPortNo,
                                                             targetData.CamModel.ChannelId,
                                                             targetData.CamModel.EncChannelId,
                                                             targetData.CamModel.GetTarget,
                                                             targetData.UserName,
                                               targetData.Password,
                                                             targetData.SslFlag,
                                                             (HttpConnection.AuthenticationType)targetData.Authentication);

        }
        else
        {
          // Any other unregistered node uses its own address with fixed channel 1, encoder channel
          // 0 and target 1.
          snapshot = ImageAssistant.GetSnapshot((int)targetData.EquipmentType,
                                                             targetData.RecorderInfo.CatalogName,
                                                             targetData.IpAddress,
                                                             targetData.HttpPort,
                                                             1, 0, 1,
                                                             targetData.UserName,
                                                             targetData.Password,
                                                             targetData.SslFlag, (HttpConnection.AuthenticationType)targetData.Authentication);
        }

      }
      catch (Exception e)
      {
        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error:" + e);
      }

      return snapshot;
    }

    /// <summary>
    /// Two nodes count as the same item only by NodeID; no other field is compared.
    /// </summary>
    private bool CheckSameItem(AdvancedSettingTreeNodeViewModel destination, AdvancedSettingTreeNodeViewModel droppedItem)
    {
      bool ret = false;
      if (destination.NodeID == droppedItem.NodeID)
      {
        ret = true;
      }
      return ret;
    }

    /// <summary>
    /// 同じNODEはいるかを確認する
    /// </summary>
    /// <param name="destination"></param>
    /// <param name="droppedItem"></param>
    /// <returns></returns>
    private bool CheckNodeSameItem(AdvancedSettingTreeNodeViewModel destination, AdvancedSettingTreeNodeViewModel droppedItem)
    {
      bool ret = false;
      if (destination != null)
      {
        // Uses the parent as the reference node when the parent has a positive ID, so a child
        // camera is judged by its device's type. This dereferences destination.Parent, so a
        // destination without a parent would throw here.
        AdvancedSettingTreeNodeViewModel targetItem = (destination.Parent.NodeID > 0) ? destination.Parent : destination;

        if (destination.NodeID == -3 || targetItem.EquipmentType == EquipmentSettingType.Single || targetItem.EquipmentType == EquipmentSettingType.Doubling || targetItem.EquipmentType == EquipmentSettingType.MultiSensorCamera || destination.EquipmentType == EquipmentSettingType.Recorder)
        {
          AdvancedSettingTreeNodeViewModel recorderItem = destination;

          // Camera-type destinations and node -3 itself are checked against the whole subtree of
          // node -3. A recorder destination is checked only against its own subtree.
          if (destination.NodeID == -3 || targetItem.EquipmentType == EquipmentSettingType.Single || targetItem.EquipmentType == EquipmentSettingType.Doubling || targetItem.EquipmentType == EquipmentSettingType.MultiSensorCamera)
          {
            recorderItem = GetNodeItemFromNodeID(-3);
          }

          //同じIPの中にどのNODEもあるかどうかを確かめる
          List<AdvancedSettingTreeNodeViewModel> ret1 = GetNodeList(recorderItem.Nodes);
          List<AdvancedSettingTreeNodeViewModel> ret1_1 = ret1.Where(data => { return data.NodeID != droppedItem.NodeID; }).ToList();

          // The counts are equal only when the dropped NodeID is absent from the subtree. If it is
          // present, the drop is reported as a duplicate without further checks.
          if (ret1.Count == ret1_1.Count) //同じIPは無い
          {
            List<int> droppedEncCh = new List<int>();
            // Encoder channel 0 always counts as a clash. For example, a Doubling node with
            // FourStreamMode 2 yields {0, 1, 2, 3, 4}, while mode 9 adds only its own encoder
            // channel.
            droppedEncCh.Add(0);
            if (droppedItem.EquipmentType == EquipmentSettingType.Single)
            {
              droppedEncCh.Add(droppedItem.CamModel.EncChannelId);
            }
            else if (droppedItem.EquipmentType == EquipmentSettingType.Doubling && droppedItem.AdvancedViewModel.FourStreamMode != 0)
            {
              if (droppedItem.AdvancedViewModel.FourStreamMode == 9)
              {
                droppedEncCh.Add(droppedItem.CamModel.EncChannelId);
              }
              else
              {
                droppedEncCh.Add(1);
                droppedEncCh.Add(2);
                droppedEncCh.Add(3);
                droppedEncCh.Add(4);
              }
            }
            //同じIP、HTTP、RTCPがある
            List<AdvancedSettingTreeNodeViewModel> ret2 = ret1.Where(data => { return data.IpAddress == droppedItem.IpAddress; }).Where(data => { return data.HttpPort == droppedItem.HttpPort; })
              .Where(data => { if (data.ParentNodeID != -3) return true; else { if (data.Nodes.Count == 0) return true; else return false; } }).Where(data => { return data.CamModel != null; })
              .Where(data => { return droppedEncCh.Contains(data.CamModel.EncChannelId); }).ToList();

            if (ret2.Count > 0)
            {
              ret = true;
            }
          }
          else
          {
            ret = true;
          }
        }
        else
        {
          // For any other destination, such as a camera under a recorder, the check is repeated on
          // the parent when that parent is a recorder. Otherwise the drop is allowed.
          if (destination.Parent.EquipmentType == EquipmentSettingType.Recorder)
          {
            ret = CheckNodeSameItem(destination.Parent, droppedItem);
          }
        }
      }

      return ret;
    }

    private bool CheckRecorderNode(AdvancedSettingTreeNodeViewModel item)
    {
      bool ret = false;
      // Only recorders with a positive NodeID qualify, so node -3 and other non-positive IDs are
      // excluded.
      if (item.EquipmentType == EquipmentSettingType.Recorder && item.NodeID > 0)
      {
        ret = true;
      }
      return ret;
    }

    //プログレスバー表示
    private void ShowProgressBar(string message)
    {
      // A new window replaces _progress on each call. Its owner falls back to the window hosting
      // this control when _window is null.
      _progress = new EquipmentProgressView(Visibility.Collapsed, null);
      _progress.Owner = _window != null ? _window : Window.GetWindow(this);
      _progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      _progress.ProgressChange(0);
      _progress.ProgressStringChange(message);
      // ShowDialog blocks until the window is closed elsewhere. Its modal loop still dispatches UI
      // events, such as the worker's progress reports.
      _progress.ShowDialog();
    }

    #region プロツバー
    /// <summary>
    /// Forwards the worker's percentage to the current progress window. It does nothing when no
    /// window has been shown yet.
    /// </summary>
    private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      //プロツバー
      if (_progress != null)
      {
        _progress.ProgressChange(e.ProgressPercentage);
      }
    }
    #endregion
  }
}
