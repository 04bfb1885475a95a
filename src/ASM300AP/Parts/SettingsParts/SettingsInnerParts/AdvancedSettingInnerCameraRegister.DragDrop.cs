/*
 * Drives drag-and-drop between a camera tree and a registration tree, and refreshes a snapshot
 * preview when a node is selected. A leaf in the camera tree is dragged as a copy. In the
 * registration tree, a left press on an eligible leaf records the press point and captures the
 * mouse, and the move handler starts a move drag once the pointer travels far enough.
 * DragEnter/DragOver decides for each target node whether a drop is allowed and scrolls near the
 * edges, and Drop inserts the node under a recorder or the camera root after license-count checks.
 * The selection handlers and their background snapshot callbacks share _PreviewTargetIPAddress,
 * _PreviewTargetPort and _PreviewTargetTitle, so a result is only shown if it still matches the
 * current target.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DeviceEditorDataModel = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
	public partial class AdvancedSettingInnerCameraRegister : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Starts a copy drag of the selected camera-tree item only when it is a leaf with no child
		/// nodes; a null or non-node selection makes the null-conditional yield null, so no drag
		/// starts. DoDragDrop blocks until the drop ends, then the handler unsubscribes itself and
		/// no longer runs for CameraTree until it is subscribed again.
		/// </summary>
		private void CameraTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if ((this.CameraTree.SelectedItem as AdvancedSettingTreeNodeViewModel)?.Nodes.Count == 0)
			{
				System.Windows.DragDrop.DoDragDrop(this.CameraTree, this.CameraTree.SelectedItem, System.Windows.DragDropEffects.Copy);
				this.CameraTree.MouseMove -= CameraTree_MouseMove;
			}
		}

		/// <summary>
		/// Fills the address and title labels, records the preview target, then fetches a snapshot
		/// off the UI thread. Offline state is taken from the parent when there is one, so a
		/// channel under an offline device is not queried.
		/// </summary>
		private async void CameraTree_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
		{
			if (this.CameraTree.SelectedItem != null)
			{
				AdvancedSettingTreeNodeViewModel targetData = this.CameraTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
				this.txtImageIPAddress.Text = targetData.IpAddress + ":" + targetData.HttpPort;
				this.txtImageEquipmentTitle.Text = targetData.Text;
				this._PreviewTargetIPAddress = targetData.IpAddress;
				this._PreviewTargetPort = targetData.HttpPort;
				this._PreviewTargetTitle = targetData.Text;
				this.NoPreviewText.Visibility = System.Windows.Visibility.Hidden;
				this.PreviewImage.Source = null;
				// Task.Run keeps GetSnapshotImage off the UI thread; the result comes back through
				// Dispatcher.BeginInvoke because WPF controls may only be touched on their own
				// thread.
				await System.Threading.Tasks.Task.Run(delegate
				{
					System.Drawing.Bitmap bmp = null;
					bool offLineFlag = false;
					if (targetData.Parent != null)
					{
						offLineFlag = targetData.Parent.OffLineFlag;
					}
					else
					{
						offLineFlag = targetData.OffLineFlag;
					}
					if (!offLineFlag)
					{
						bmp = GetSnapshotImage(targetData);
					}
					this.Dispatcher.BeginInvoke(new System.Action(delegate
					{
						// Shows the result only if the title still equals the preview title and
						// either the IP address or the port still matches. Example: selecting A
						// and then B quickly sets the fields to B, so A's late callback, which has
						// a different title, changes nothing.
						if ((!(this._PreviewTargetIPAddress != targetData.IpAddress) || this._PreviewTargetPort == targetData.HttpPort) && !(this._PreviewTargetTitle != targetData.Text))
						{
							if (bmp != null)
							{
								// The bitmap is disposed in finally after conversion, so its
								// System.Drawing resources are released even if the conversion
								// throws.
								try
								{
									this.NoPreviewText.Visibility = System.Windows.Visibility.Hidden;
									this.PreviewImage.Source = null;
									this.PreviewImage.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
								}
								finally
								{
									if (bmp != null)
									{
										bmp.Dispose();
										bmp = null;
									}
								}
							}
							else
							{
								// With no bitmap (offline node or no image returned), the preview
								// is cleared and the placeholder text is shown.
								this.PreviewImage.Source = null;
								this.NoPreviewText.Visibility = System.Windows.Visibility.Visible;
							}
						}
					}));
				});
			}
		}

		/// <summary>
		/// Toggles IsChecked on the node under the pointer. For a NodeID above zero, an
		/// unregistered, non-recorder leaf becomes a drag candidate: the press point goes into
		/// _prevDownPoint, the item is selected, RegistTree_MouseMove is attached and the mouse is
		/// captured so moves outside the tree still arrive.
		/// </summary>
		private void RegistTree_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
			if (treeViewItemFromPoint != null)
			{
				AdvancedSettingTreeNodeViewModel nodeAtPoint = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
				nodeAtPoint.IsChecked = !nodeAtPoint.IsChecked;
				if (nodeAtPoint.NodeID > 0)
				{
					if (!nodeAtPoint.IsRegisted && nodeAtPoint.EquipmentType != DeviceEditorDataModel.EquipmentSettingType.Recorder && nodeAtPoint.Nodes.Count == 0)
					{
						this._prevDownPoint = e.GetPosition(this.RegistTree);
						treeViewItemFromPoint.IsSelected = true;
						this.RegistTree.MouseMove += RegistTree_MouseMove;
						this.RegistTree.CaptureMouse();
					}
					// Refreshes the preview directly when the title differs, or when both IP and
					// port differ. Passing null sender and args works because
					// RegistTree_SelectedItemChanged reads only RegistTree.SelectedItem.
					if ((this._PreviewTargetIPAddress != nodeAtPoint.IpAddress && this._PreviewTargetPort != nodeAtPoint.HttpPort) || this._PreviewTargetTitle != nodeAtPoint.Text)
					{
						RegistTree_SelectedItemChanged(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Selects the node under the pointer and sets the context menu's delete buttons. A
		/// recorder with children enables only delete-all, and an empty recorder enables neither.
		/// Any other device enables single delete. A NodeID not above zero, or empty space,
		/// disables both.
		/// </summary>
		private void RegistTree_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
			if (treeViewItemFromPoint != null)
			{
				treeViewItemFromPoint.IsSelected = true;
				AdvancedSettingTreeNodeViewModel nodeAtPoint = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
				if (nodeAtPoint.NodeID > 0)
				{
					if (nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
					{
						if (nodeAtPoint.Nodes.Count > 0)
						{
							this.ContextDeleteButton.IsEnabled = false;
							this.ContextAllDeleteButton.IsEnabled = true;
						}
						else
						{
							this.ContextDeleteButton.IsEnabled = false;
							this.ContextAllDeleteButton.IsEnabled = false;
						}
					}
					else
					{
						this.ContextDeleteButton.IsEnabled = true;
						this.ContextAllDeleteButton.IsEnabled = false;
					}
					if ((this._PreviewTargetIPAddress != nodeAtPoint.IpAddress && this._PreviewTargetPort != nodeAtPoint.HttpPort) || this._PreviewTargetTitle != nodeAtPoint.Text)
					{
						RegistTree_SelectedItemChanged(null, null);
					}
				}
				else
				{
					this.ContextDeleteButton.IsEnabled = false;
					this.ContextAllDeleteButton.IsEnabled = false;
				}
			}
			else
			{
				this.ContextDeleteButton.IsEnabled = false;
				this.ContextAllDeleteButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// Detaching the move handler and releasing capture here means a click that never moved far
		/// enough starts no drag.
		/// </summary>
		private void RegistTree_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.RegistTree.MouseMove -= RegistTree_MouseMove;
			this.RegistTree.ReleaseMouseCapture();
		}

		/// <summary>
		/// Starts the move drag once the pointer is more than MINIMUM_DRAGDISTANCE from
		/// _prevDownPoint on either axis; smaller movement leaves the candidate waiting for more
		/// moves or the button release.
		/// </summary>
		private void RegistTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Point position = e.GetPosition(this.RegistTree);
			AdvancedSettingTreeNodeViewModel draggedNode = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
			if (draggedNode != null && (System.Math.Abs(position.X - this._prevDownPoint.X) > AdvancedSettingInnerCameraRegister.MINIMUM_DRAGDISTANCE || System.Math.Abs(position.Y - this._prevDownPoint.Y) > AdvancedSettingInnerCameraRegister.MINIMUM_DRAGDISTANCE))
			{
				// The original parent's child collection is taken before any copy is made, so
				// removal after the drop targets the old location.
				System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel> nodes = draggedNode.Parent.Nodes;
				bool removeAfterMove = false;
				// The deciding type is the parent's when the parent's NodeID is above zero, as for
				// a channel under another device; otherwise it is the node's own type.
				switch ((!(draggedNode.Parent.NodeID > 0)) ? draggedNode.EquipmentType : draggedNode.Parent.EquipmentType)
				{
				case DeviceEditorDataModel.EquipmentSettingType.Camera:
				case DeviceEditorDataModel.EquipmentSettingType.Encoder:
				case DeviceEditorDataModel.EquipmentSettingType.Mic:
					// For a camera, encoder or mic whose parent NodeID is zero or above, a copy
					// with the same parent is dragged and the original stays in place. Only a
					// negative parent NodeID, or any other type, sets removeAfterMove.
					if (draggedNode.Parent.NodeID >= 0)
					{
						AdvancedSettingTreeNodeViewModel copy = draggedNode.GetCopy();
						copy.Parent = draggedNode.Parent;
						draggedNode = copy;
						break;
					}
					removeAfterMove = true;
					break;
				default:
					removeAfterMove = true;
					break;
				}
				// DoDragDrop blocks until the drop completes and returns the effect the drop
				// target reported.
				System.Windows.DragDropEffects dragDropEffects = System.Windows.DragDrop.DoDragDrop(this.RegistTree, draggedNode, System.Windows.DragDropEffects.Move);
				this.RegistTree.MouseMove -= RegistTree_MouseMove;
				this.RegistTree.ReleaseMouseCapture();
				// The node is removed from its old collection only when the target reported Move
				// and removal was requested.
				if (dragDropEffects == System.Windows.DragDropEffects.Move && nodes != null && removeAfterMove)
				{
					nodes.Remove(draggedNode);
				}
			}
		}

		/// <summary>
		/// For each DragEnter/DragOver, sets e.Effects to None unless the payload is a tree node
		/// that the node under the pointer accepts, then scrolls near the edges. Handled stops
		/// further routing.
		/// </summary>
		private void TreeViewItem_DragEnterAndOver(object sender, System.Windows.DragEventArgs e)
		{
			System.Windows.DragDropEffects effects = System.Windows.DragDropEffects.None;
			if (e.Data.GetDataPresent(typeof(AdvancedSettingTreeNodeViewModel)))
			{
				AdvancedSettingTreeNodeViewModel draggedNode = e.Data.GetData(typeof(AdvancedSettingTreeNodeViewModel)) as AdvancedSettingTreeNodeViewModel;
				if (draggedNode != null)
				{
					System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
					AdvancedSettingTreeNodeViewModel nodeAtPoint = null;
					if (treeViewItemFromPoint != null)
					{
						nodeAtPoint = (treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel);
						// A recorder in Standby failover mode refuses every drop and returns
						// before any scrolling.
						if (nodeAtPoint.RecorderInfo != null && nodeAtPoint.RecorderInfo.FailoverMode == (int)Lorvolin.Bus.Asx.Logic.Equipments.FailoverMode.Standby)
						{
							e.Effects = System.Windows.DragDropEffects.None;
							e.Handled = true;
							return;
						}
						bool hasFreeChannel = true;
						bool cameraSupported = true;
						// The available root and the recorder root never accept drops, so effects
						// stays None. Other nodes with NodeID below 1 only require a registrable
						// camera model.
						if (nodeAtPoint.NodeID != AVAILABLE_ROOT_NODE_ID && nodeAtPoint.NodeID != RECORDER_ROOT_NODE_ID)
						{
							if (nodeAtPoint.NodeID >= 1)
							{
								string recorderModelName = string.Empty;
								string recorderVersion = string.Empty;
								bool underCameraRoot = false;
								if (nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
								{
									recorderModelName = nodeAtPoint.RecorderInfo.DispCatalogName;
									if (nodeAtPoint.OffLineFlag)
									{
										// For an offline recorder, the version comes from
										// GetRecorderLastVersion, formatted with two decimals in
										// en-US so the separator is a dot whatever the UI culture;
										// 2.1 becomes "2.10".
										recorderVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(recorderModelName).ToString("0.00", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
									}
									else
									{
										recorderVersion = nodeAtPoint.RecorderInfo.VersionNo;
									}
									// A recorder is full when its child count reaches MaxCh; MaxCh
									// 4 with 4 children blocks the drop.
									if (nodeAtPoint.MaxCh <= nodeAtPoint.Nodes.Count)
									{
										hasFreeChannel = false;
									}
								}
								else if (nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera || nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
								{
									// A device directly under the camera root only needs a
									// registrable camera model. A device under a recorder takes
									// that recorder's capacity, model and version instead.
									if (nodeAtPoint.ParentNodeID == CAMERA_ROOT_NODE_ID)
									{
										underCameraRoot = true;
									}
									else if (nodeAtPoint.Parent != null && nodeAtPoint.Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder && nodeAtPoint.Parent.RecorderInfo != null)
									{
										if (nodeAtPoint.Parent.MaxCh <= nodeAtPoint.Parent.Nodes.Count)
										{
											hasFreeChannel = false;
										}
										recorderModelName = nodeAtPoint.Parent.RecorderInfo.DispCatalogName;
										if (nodeAtPoint.Parent.OffLineFlag)
										{
											recorderVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(recorderModelName).ToString("0.00", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
										}
										else
										{
											recorderVersion = nodeAtPoint.Parent.RecorderInfo.VersionNo;
										}
									}
								}
								if (!underCameraRoot)
								{
									// The support check runs only when there is a free channel and
									// a recorder model was found; a dragged node without CamModel
									// is refused.
									if (hasFreeChannel && !string.IsNullOrEmpty(recorderModelName))
									{
										if (draggedNode.CamModel == null)
										{
											cameraSupported = false;
										}
										else
										{
											cameraSupported = RecorderSettingManager.Instance.IsSupportModel(recorderModelName, recorderVersion, draggedNode.CamModel.DispCatalogName);
										}
									}
								}
								else
								{
									cameraSupported = draggedNode.CamModel != null && DeviceSettingCommon.IsRegistrableCamera(draggedNode.CamModel.DispCatalogName);
								}
							}
							else
							{
								cameraSupported = draggedNode.CamModel != null && DeviceSettingCommon.IsRegistrableCamera(draggedNode.CamModel.DispCatalogName);
							}
							// Acceptance also needs CheckNodeSameItem to be false for target and
							// dragged node; the source's allowed effects are then passed through
							// unchanged.
							if (hasFreeChannel && cameraSupported && !CheckNodeSameItem(nodeAtPoint, draggedNode))
							{
								effects = e.AllowedEffects;
							}
						}
					}
					// Auto-scroll: within the outer 20% of the scroll viewer on any side, each
					// event shifts the content 8 units toward that side. With width 500, X below
					// 100 scrolls left and X above 400 scrolls right. The tree's template must
					// contain a ScrollViewer named "_tv_scrollviewer_".
					System.Windows.Point position = e.GetPosition(this.RegistTree);
					System.Windows.Controls.ScrollViewer scrollViewer = this.RegistTree.Template.FindName("_tv_scrollviewer_", this.RegistTree) as System.Windows.Controls.ScrollViewer;
					if (scrollViewer.ActualWidth * 0.2 > position.X)
					{
						scrollViewer.ScrollToHorizontalOffset(scrollViewer.ContentHorizontalOffset - 8.0);
					}
					if (scrollViewer.ActualWidth * 0.8 < position.X)
					{
						scrollViewer.ScrollToHorizontalOffset(scrollViewer.ContentHorizontalOffset + 8.0);
					}
					if (scrollViewer.ActualHeight * 0.2 > position.Y)
					{
						scrollViewer.ScrollToVerticalOffset(scrollViewer.ContentVerticalOffset - 8.0);
					}
					if (scrollViewer.ActualHeight * 0.8 < position.Y)
					{
						scrollViewer.ScrollToVerticalOffset(scrollViewer.ContentVerticalOffset + 8.0);
					}
				}
			}
			e.Effects = effects;
			e.Handled = true;
		}

		/// <summary>
		/// Places the dragged node, or a copy when the effect is Copy, under a parent chosen from
		/// the node under the pointer.
		/// </summary>
		private void RegistTree_Drop(object sender, System.Windows.DragEventArgs e)
		{
			AdvancedSettingTreeNodeViewModel draggedNode = e.Data.GetData(typeof(AdvancedSettingTreeNodeViewModel)) as AdvancedSettingTreeNodeViewModel;
			if (draggedNode != null)
			{
				AdvancedSettingTreeNodeViewModel dropTarget = draggedNode;
				if (e.Effects == System.Windows.DragDropEffects.Copy)
				{
					dropTarget = draggedNode.GetCopy();
					dropTarget.Parent = draggedNode.Parent;
					// Points the copied children at the copy rather than at the node they were
					// copied from.
					foreach (AdvancedSettingTreeNodeViewModel node in dropTarget.Nodes)
					{
						node.Parent = dropTarget;
					}
				}
				System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
				if (treeViewItemFromPoint != null)
				{
					AdvancedSettingTreeNodeViewModel nodeAtPoint = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
					AdvancedSettingTreeNodeViewModel cameraRoot = GetNodeItemFromNodeID(CAMERA_ROOT_NODE_ID);
					AdvancedSettingTreeNodeViewModel newParent = null;
					System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel> newParentNodes = null;
					if (nodeAtPoint.Parent != null)
					{
						int insertIndex = 0;
						// A target that is the camera root, a direct child of it or a grandchild
						// of it sends the node to the camera root. The insert index is the direct
						// child's position, the grandchild's parent's position, or the root's
						// child count when the root itself was hit.
						if (nodeAtPoint.NodeID == CAMERA_ROOT_NODE_ID || nodeAtPoint.ParentNodeID == CAMERA_ROOT_NODE_ID || nodeAtPoint.Parent.ParentNodeID == CAMERA_ROOT_NODE_ID)
						{
							newParent = cameraRoot;
							newParentNodes = cameraRoot.Nodes;
							if (nodeAtPoint.ParentNodeID == CAMERA_ROOT_NODE_ID)
							{
								insertIndex = newParentNodes.IndexOf(nodeAtPoint);
							}
							else if (nodeAtPoint.Parent.ParentNodeID == CAMERA_ROOT_NODE_ID)
							{
								insertIndex = newParentNodes.IndexOf(nodeAtPoint.Parent);
							}
							else
							{
								insertIndex = nodeAtPoint.Nodes.Count;
							}
						}
						else if (nodeAtPoint.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
						{
							newParent = nodeAtPoint;
							newParentNodes = nodeAtPoint.Nodes;
						}
						else if (nodeAtPoint.Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
						{
							newParent = nodeAtPoint.Parent;
							newParentNodes = nodeAtPoint.Parent.Nodes;
							insertIndex = newParentNodes.IndexOf(nodeAtPoint);
						}
						// When CheckRecorderNode accepts the target, the node is appended to the
						// end of newParentNodes with Parent and ParentNodeID set, and no license
						// check is made.
						if (CheckRecorderNode(nodeAtPoint))
						{
							dropTarget.Text = dropTarget.Text;
							if (e.AllowedEffects == System.Windows.DragDropEffects.Copy)
							{
								dropTarget.Parent = newParent;
								dropTarget.ParentNodeID = newParent.NodeID;
								newParentNodes.Add(dropTarget);
							}
							else
							{
								dropTarget.Parent = newParent;
								dropTarget.ParentNodeID = newParent.NodeID;
								newParentNodes.Add(dropTarget);
							}
						}
						else
						{
							// A node not yet registered in the database is counted against the
							// license first: unregistered devices of its type directly under the
							// camera root, plus the registered count, must stay below the maximum.
							// Example: _RegisteredCamera 6, 2 unregistered cameras and
							// _LicenceCameraMax 8 gives 8 >= 8, so the message shows and nothing
							// is inserted.
							if (!dropTarget.IsDBRegistered)
							{
								bool licenceLimitReached = false;
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera)
								{
									int unregisteredCameraCount = 0;
									foreach (AdvancedSettingTreeNodeViewModel rootChild in cameraRoot.Nodes)
									{
										if (!rootChild.IsDBRegistered && rootChild.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera)
										{
											unregisteredCameraCount++;
										}
									}
									if (unregisteredCameraCount + this._RegisteredCamera >= this._LicenceCameraMax)
									{
										licenceLimitReached = true;
									}
								}
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
								{
									int unregisteredEncoderCount = 0;
									// An encoder whose parent node is already listed under the
									// camera root skips the limit. The loop reads
									// dropTarget.Parent.NodeID, so Parent must be set here.
									bool parentEncoderListed = false;
									foreach (AdvancedSettingTreeNodeViewModel rootChild in cameraRoot.Nodes)
									{
										if (rootChild.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
										{
											if (rootChild.NodeID == dropTarget.Parent.NodeID)
											{
												parentEncoderListed = true;
											}
											if (!rootChild.IsDBRegistered)
											{
												unregisteredEncoderCount++;
											}
										}
									}
									if (!parentEncoderListed && unregisteredEncoderCount + this._RegisteredEncoder >= this._LicenceEncoderMax)
									{
										licenceLimitReached = true;
									}
								}
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
								{
									int unregisteredMicCount = 0;
									foreach (AdvancedSettingTreeNodeViewModel rootChild in cameraRoot.Nodes)
									{
										if (!rootChild.IsDBRegistered && rootChild.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
										{
											unregisteredMicCount++;
										}
									}
									if (unregisteredMicCount + this._RegisteredMic >= this._LicenceMicMax)
									{
										licenceLimitReached = true;
									}
								}
								if (licenceLimitReached)
								{
									// Whichever button the user picks, the drop is abandoned.
									System.Windows.MessageBox.Show(SettingMessageResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0002, "", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
									return;
								}
							}
							// When the target's parent passes CheckRecorderNode, the node is
							// inserted at insertIndex among the new parent's children.
							if (CheckRecorderNode(nodeAtPoint.Parent))
							{
								dropTarget.Text = dropTarget.Text;
								dropTarget.Parent = newParent;
								dropTarget.ParentNodeID = newParent.NodeID;
								newParentNodes.Insert(insertIndex, dropTarget);
							}
							else
							{
								dropTarget.Text = dropTarget.Text;
								// Encoder channels and cameras in live four-stream mode are placed
								// under a copy of their source device in the camera root. Their
								// title is reset first: encoders from GetEncoderChCameraTitle,
								// cameras from CameraName when the model's FourStreamMode is 1,
								// and from FourStreamChName otherwise.
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera && dropTarget.AdvancedViewModel.FourStreamMode == (int)Lorvolin.Bus.Asx.Logic.Equipments.FourStreamMode.FourStreamMode_LIve))
								{
									if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
									{
										dropTarget.Text = GetEncoderChCameraTitle(dropTarget);
									}
									else if (dropTarget.CamModel.FourStreamMode == 1)
									{
										dropTarget.Text = dropTarget.CamModel.CameraName;
									}
									else
									{
										dropTarget.Text = dropTarget.CamModel.FourStreamChName;
									}
									// The source device is looked up in _allDeviceDic by NodeID.
									// Its parent must be an encoder, or the stored node must be a
									// live four-stream camera.
									if (this._allDeviceDic.ContainsKey(dropTarget.NodeID) && this._allDeviceDic[dropTarget.NodeID].Parent != null)
									{
										if (this._allDeviceDic[dropTarget.NodeID].Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || (this._allDeviceDic[dropTarget.NodeID].EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera && this._allDeviceDic[dropTarget.NodeID].AdvancedViewModel.FourStreamMode == (int)Lorvolin.Bus.Asx.Logic.Equipments.FourStreamMode.FourStreamMode_LIve))
										{
											// Finds a camera-root child with the same serial
											// number and camera ID as the original parent;
											// DefaultIfEmpty(null).First() yields null when none
											// match.
											AdvancedSettingTreeNodeViewModel existingParent = cameraRoot.Nodes.Where((AdvancedSettingTreeNodeViewModel p) => p.CamModel != null && p.SerialNo == this._allDeviceDic[dropTarget.NodeID].Parent.SerialNo && p.CamModel.CameraID == this._allDeviceDic[dropTarget.NodeID].Parent.CamModel.CameraID).DefaultIfEmpty(null).First();
											if (existingParent != null)
											{
												existingParent.Nodes.Add(dropTarget);
												dropTarget.Parent = existingParent;
												dropTarget.ParentNodeID = existingParent.NodeID;
												// After adding, the children are sorted by
												// FourStreamCHNo and Nodes is replaced with a new
												// sorted collection; the ordering reads CamModel on
												// every child.
												existingParent.Nodes = new System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel>(from p in existingParent.Nodes
												orderby p.CamModel.FourStreamCHNo
												select p);
												existingParent.IsExpanded = true;
											}
											else
											{
												// With no existing match, a copy of the original
												// parent is made, emptied, given only this node and
												// added under the camera root.
												AdvancedSettingTreeNodeViewModel parentCopy = this._allDeviceDic[dropTarget.NodeID].Parent.GetCopy();
												parentCopy.Parent = cameraRoot;
												parentCopy.ParentNodeID = cameraRoot.NodeID;
												parentCopy.Nodes.Clear();
												parentCopy.Nodes.Add(dropTarget);
												parentCopy.Nodes = new System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel>(from p in parentCopy.Nodes
												orderby p.CamModel.FourStreamCHNo
												select p);
												parentCopy.IsExpanded = true;
												dropTarget.Parent = parentCopy;
												dropTarget.ParentNodeID = parentCopy.NodeID;
												cameraRoot.Nodes.Add(parentCopy);
												cameraRoot.IsExpanded = true;
											}
											// Focus is deferred to Loaded priority so the
											// TreeViewItem container for the new node exists when
											// ContainerFromNode looks for it.
											this.RegistTree.Dispatcher.BeginInvoke(new System.Action(delegate
											{
												ContainerFromNode(dropTarget)?.Focus();
											}), DispatcherPriority.Loaded);
											return;
										}
									}
									// Without a matching source device, this logs a warning with
									// the IP, reports None and leaves the tree unchanged.
									APLog.PrintEx("ASM300", APLog.LogLevel.Log_Warn, "Invalid Parent. " + dropTarget.IpAddress);
									e.Effects = System.Windows.DragDropEffects.None;
									e.Handled = true;
									return;
								}
								dropTarget.Parent = newParent;
								dropTarget.ParentNodeID = newParent.NodeID;
								// A negative insertIndex, from IndexOf finding nothing, appends at
								// the end.
								newParentNodes.Insert((insertIndex >= 0) ? insertIndex : newParentNodes.Count, dropTarget);
							}
						}
						// Expands the target item so the placed node is visible before focus moves
						// to it.
						treeViewItemFromPoint.IsExpanded = true;
						this.RegistTree.Dispatcher.BeginInvoke(new System.Action(delegate
						{
							ContainerFromNode(dropTarget)?.Focus();
						}), DispatcherPriority.Loaded);
					}
				}
			}
		}

		/// <summary>
		/// For a NodeID above zero, fills the labels and the preview target. Only cameras and
		/// encoders fetch a snapshot; other types leave the preview empty with the placeholder
		/// hidden. The mouse handlers also call this directly with null arguments.
		/// </summary>
		private async void RegistTree_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
		{
			if (this.RegistTree.SelectedItem != null)
			{
				AdvancedSettingTreeNodeViewModel targetData = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
				if (targetData.NodeID > 0)
				{
					this.txtImageIPAddress.Text = targetData.IpAddress + ":" + targetData.HttpPort;
					this.txtImageEquipmentTitle.Text = targetData.Text;
					this._PreviewTargetIPAddress = targetData.IpAddress;
					this._PreviewTargetPort = targetData.HttpPort;
					this._PreviewTargetTitle = targetData.Text;
					this.PreviewImage.Source = null;
					System.Drawing.Bitmap bmp = null;
					this.NoPreviewText.Visibility = System.Windows.Visibility.Hidden;
					this.PreviewImage.Source = null;
					if (targetData.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera || targetData.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
					{
						await System.Threading.Tasks.Task.Run(delegate
						{
							// Unlike the camera tree, only the node's own OffLineFlag is checked
							// here, not its parent's.
							if (!targetData.OffLineFlag)
							{
								bmp = GetSnapshotImage(targetData);
							}
							this.Dispatcher.BeginInvoke(new System.Action(delegate
							{
								if ((!(this._PreviewTargetIPAddress != targetData.IpAddress) || this._PreviewTargetPort == targetData.HttpPort) && !(this._PreviewTargetTitle != targetData.Text))
								{
									if (bmp != null)
									{
										try
										{
											// The placeholder is Collapsed here rather than
											// Hidden, so it takes no layout space while the image
											// shows.
											this.NoPreviewText.Visibility = System.Windows.Visibility.Collapsed;
											this.PreviewImage.Source = null;
											this.PreviewImage.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
										}
										finally
										{
											if (bmp != null)
											{
												bmp.Dispose();
												bmp = null;
											}
										}
									}
									else
									{
										this.PreviewImage.Source = null;
										this.NoPreviewText.Visibility = System.Windows.Visibility.Visible;
									}
								}
							}));
						});
					}
				}
			}
		}
	}
}
