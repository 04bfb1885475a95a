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
		private void CameraTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if ((this.CameraTree.SelectedItem as AdvancedSettingTreeNodeViewModel)?.Nodes.Count == 0)
			{
				System.Windows.DragDrop.DoDragDrop(this.CameraTree, this.CameraTree.SelectedItem, System.Windows.DragDropEffects.Copy);
				this.CameraTree.MouseMove -= CameraTree_MouseMove;
			}
		}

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
						if ((!(this._PreviewTargetIPAddress != targetData.IpAddress) || this._PreviewTargetPort == targetData.HttpPort) && !(this._PreviewTargetTitle != targetData.Text))
						{
							if (bmp != null)
							{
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
								this.PreviewImage.Source = null;
								this.NoPreviewText.Visibility = System.Windows.Visibility.Visible;
							}
						}
					}));
				});
			}
		}

		private void RegistTree_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
			if (treeViewItemFromPoint != null)
			{
				AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
				advancedSettingTreeNodeViewModel.IsChecked = !advancedSettingTreeNodeViewModel.IsChecked;
				if (advancedSettingTreeNodeViewModel.NodeID > 0)
				{
					if (!advancedSettingTreeNodeViewModel.IsRegisted && advancedSettingTreeNodeViewModel.EquipmentType != DeviceEditorDataModel.EquipmentSettingType.Recorder && advancedSettingTreeNodeViewModel.Nodes.Count == 0)
					{
						this._prevDownPoint = e.GetPosition(this.RegistTree);
						treeViewItemFromPoint.IsSelected = true;
						this.RegistTree.MouseMove += RegistTree_MouseMove;
						this.RegistTree.CaptureMouse();
					}
					if ((this._PreviewTargetIPAddress != advancedSettingTreeNodeViewModel.IpAddress && this._PreviewTargetPort != advancedSettingTreeNodeViewModel.HttpPort) || this._PreviewTargetTitle != advancedSettingTreeNodeViewModel.Text)
					{
						RegistTree_SelectedItemChanged(null, null);
					}
				}
			}
		}

		private void RegistTree_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
			if (treeViewItemFromPoint != null)
			{
				treeViewItemFromPoint.IsSelected = true;
				AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
				if (advancedSettingTreeNodeViewModel.NodeID > 0)
				{
					if (advancedSettingTreeNodeViewModel.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
					{
						if (advancedSettingTreeNodeViewModel.Nodes.Count > 0)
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
					if ((this._PreviewTargetIPAddress != advancedSettingTreeNodeViewModel.IpAddress && this._PreviewTargetPort != advancedSettingTreeNodeViewModel.HttpPort) || this._PreviewTargetTitle != advancedSettingTreeNodeViewModel.Text)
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

		private void RegistTree_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.RegistTree.MouseMove -= RegistTree_MouseMove;
			this.RegistTree.ReleaseMouseCapture();
		}

		private void RegistTree_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Point position = e.GetPosition(this.RegistTree);
			AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
			if (advancedSettingTreeNodeViewModel != null && (System.Math.Abs(position.X - this._prevDownPoint.X) > AdvancedSettingInnerCameraRegister.MINIMUM_DRAGDISTANCE || System.Math.Abs(position.Y - this._prevDownPoint.Y) > AdvancedSettingInnerCameraRegister.MINIMUM_DRAGDISTANCE))
			{
				System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel> nodes = advancedSettingTreeNodeViewModel.Parent.Nodes;
				bool flag = false;
				switch ((!(advancedSettingTreeNodeViewModel.Parent.NodeID > 0)) ? advancedSettingTreeNodeViewModel.EquipmentType : advancedSettingTreeNodeViewModel.Parent.EquipmentType)
				{
				case DeviceEditorDataModel.EquipmentSettingType.Camera:
				case DeviceEditorDataModel.EquipmentSettingType.Encoder:
				case DeviceEditorDataModel.EquipmentSettingType.Mic:
					if (advancedSettingTreeNodeViewModel.Parent.NodeID >= 0)
					{
						AdvancedSettingTreeNodeViewModel copy = advancedSettingTreeNodeViewModel.GetCopy();
						copy.Parent = advancedSettingTreeNodeViewModel.Parent;
						advancedSettingTreeNodeViewModel = copy;
						break;
					}
					flag = true;
					break;
				default:
					flag = true;
					break;
				}
				System.Windows.DragDropEffects dragDropEffects = System.Windows.DragDrop.DoDragDrop(this.RegistTree, advancedSettingTreeNodeViewModel, System.Windows.DragDropEffects.Move);
				this.RegistTree.MouseMove -= RegistTree_MouseMove;
				this.RegistTree.ReleaseMouseCapture();
				if (dragDropEffects == System.Windows.DragDropEffects.Move && nodes != null && flag)
				{
					nodes.Remove(advancedSettingTreeNodeViewModel);
				}
			}
		}

		private void TreeViewItem_DragEnterAndOver(object sender, System.Windows.DragEventArgs e)
		{
			System.Windows.DragDropEffects effects = System.Windows.DragDropEffects.None;
			if (e.Data.GetDataPresent(typeof(AdvancedSettingTreeNodeViewModel)))
			{
				AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel = e.Data.GetData(typeof(AdvancedSettingTreeNodeViewModel)) as AdvancedSettingTreeNodeViewModel;
				if (advancedSettingTreeNodeViewModel != null)
				{
					System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
					AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel2 = null;
					if (treeViewItemFromPoint != null)
					{
						advancedSettingTreeNodeViewModel2 = (treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel);
						if (advancedSettingTreeNodeViewModel2.RecorderInfo != null && advancedSettingTreeNodeViewModel2.RecorderInfo.FailoverMode == 3)
						{
							e.Effects = System.Windows.DragDropEffects.None;
							e.Handled = true;
							return;
						}
						bool flag = true;
						bool flag2 = true;
						if (advancedSettingTreeNodeViewModel2.NodeID != -1 && advancedSettingTreeNodeViewModel2.NodeID != -2)
						{
							if (advancedSettingTreeNodeViewModel2.NodeID >= 1)
							{
								string text = string.Empty;
								string text2 = string.Empty;
								bool flag3 = false;
								if (advancedSettingTreeNodeViewModel2.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
								{
									text = advancedSettingTreeNodeViewModel2.RecorderInfo.DispCatalogName;
									if (advancedSettingTreeNodeViewModel2.OffLineFlag)
									{
										text2 = RecorderSettingManager.Instance.GetRecorderLastVersion(text).ToString("0.00", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
									}
									else
									{
										text2 = advancedSettingTreeNodeViewModel2.RecorderInfo.VersionNo;
									}
									if (advancedSettingTreeNodeViewModel2.MaxCh <= advancedSettingTreeNodeViewModel2.Nodes.Count)
									{
										flag = false;
									}
								}
								else if (advancedSettingTreeNodeViewModel2.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera || advancedSettingTreeNodeViewModel2.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || advancedSettingTreeNodeViewModel2.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
								{
									if (advancedSettingTreeNodeViewModel2.ParentNodeID == -3)
									{
										flag3 = true;
									}
									else if (advancedSettingTreeNodeViewModel2.Parent != null && advancedSettingTreeNodeViewModel2.Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder && advancedSettingTreeNodeViewModel2.Parent.RecorderInfo != null)
									{
										if (advancedSettingTreeNodeViewModel2.Parent.MaxCh <= advancedSettingTreeNodeViewModel2.Parent.Nodes.Count)
										{
											flag = false;
										}
										text = advancedSettingTreeNodeViewModel2.Parent.RecorderInfo.DispCatalogName;
										if (advancedSettingTreeNodeViewModel2.Parent.OffLineFlag)
										{
											text2 = RecorderSettingManager.Instance.GetRecorderLastVersion(text).ToString("0.00", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
										}
										else
										{
											text2 = advancedSettingTreeNodeViewModel2.Parent.RecorderInfo.VersionNo;
										}
									}
								}
								if (!flag3)
								{
									if (flag && !string.IsNullOrEmpty(text))
									{
										if (advancedSettingTreeNodeViewModel.CamModel == null)
										{
											flag2 = false;
										}
										else
										{
											flag2 = RecorderSettingManager.Instance.IsSupportModel(text, text2, advancedSettingTreeNodeViewModel.CamModel.DispCatalogName);
										}
									}
								}
								else
								{
									flag2 = advancedSettingTreeNodeViewModel.CamModel != null && DeviceSettingCommon.IsRegistrableCamera(advancedSettingTreeNodeViewModel.CamModel.DispCatalogName);
								}
							}
							else
							{
								flag2 = advancedSettingTreeNodeViewModel.CamModel != null && DeviceSettingCommon.IsRegistrableCamera(advancedSettingTreeNodeViewModel.CamModel.DispCatalogName);
							}
							if (flag && flag2 && !CheckNodeSameItem(advancedSettingTreeNodeViewModel2, advancedSettingTreeNodeViewModel))
							{
								effects = e.AllowedEffects;
							}
						}
					}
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

		private void RegistTree_Drop(object sender, System.Windows.DragEventArgs e)
		{
			AdvancedSettingTreeNodeViewModel data = e.Data.GetData(typeof(AdvancedSettingTreeNodeViewModel)) as AdvancedSettingTreeNodeViewModel;
			if (data != null)
			{
				AdvancedSettingTreeNodeViewModel dropTarget = data;
				if (e.Effects == System.Windows.DragDropEffects.Copy)
				{
					dropTarget = data.GetCopy();
					dropTarget.Parent = data.Parent;
					foreach (AdvancedSettingTreeNodeViewModel node in dropTarget.Nodes)
					{
						node.Parent = dropTarget;
					}
				}
				System.Windows.Controls.TreeViewItem treeViewItemFromPoint = GetTreeViewItemFromPoint(this.RegistTree, e.GetPosition(this.RegistTree));
				if (treeViewItemFromPoint != null)
				{
					AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel = treeViewItemFromPoint.DataContext as AdvancedSettingTreeNodeViewModel;
					AdvancedSettingTreeNodeViewModel nodeItemFromNodeID = GetNodeItemFromNodeID(-3);
					AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel2 = null;
					System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel> observableCollection = null;
					if (advancedSettingTreeNodeViewModel.Parent != null)
					{
						int num = 0;
						if (advancedSettingTreeNodeViewModel.NodeID == -3 || advancedSettingTreeNodeViewModel.ParentNodeID == -3 || advancedSettingTreeNodeViewModel.Parent.ParentNodeID == -3)
						{
							advancedSettingTreeNodeViewModel2 = nodeItemFromNodeID;
							observableCollection = nodeItemFromNodeID.Nodes;
							if (advancedSettingTreeNodeViewModel.ParentNodeID == -3)
							{
								num = observableCollection.IndexOf(advancedSettingTreeNodeViewModel);
							}
							else if (advancedSettingTreeNodeViewModel.Parent.ParentNodeID == -3)
							{
								num = observableCollection.IndexOf(advancedSettingTreeNodeViewModel.Parent);
							}
							else
							{
								num = advancedSettingTreeNodeViewModel.Nodes.Count;
							}
						}
						else if (advancedSettingTreeNodeViewModel.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
						{
							advancedSettingTreeNodeViewModel2 = advancedSettingTreeNodeViewModel;
							observableCollection = advancedSettingTreeNodeViewModel.Nodes;
						}
						else if (advancedSettingTreeNodeViewModel.Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Recorder)
						{
							advancedSettingTreeNodeViewModel2 = advancedSettingTreeNodeViewModel.Parent;
							observableCollection = advancedSettingTreeNodeViewModel.Parent.Nodes;
							num = observableCollection.IndexOf(advancedSettingTreeNodeViewModel);
						}
						if (CheckRecorderNode(advancedSettingTreeNodeViewModel))
						{
							dropTarget.Text = dropTarget.Text;
							if (e.AllowedEffects == System.Windows.DragDropEffects.Copy)
							{
								dropTarget.Parent = advancedSettingTreeNodeViewModel2;
								dropTarget.ParentNodeID = advancedSettingTreeNodeViewModel2.NodeID;
								observableCollection.Add(dropTarget);
							}
							else
							{
								dropTarget.Parent = advancedSettingTreeNodeViewModel2;
								dropTarget.ParentNodeID = advancedSettingTreeNodeViewModel2.NodeID;
								observableCollection.Add(dropTarget);
							}
						}
						else
						{
							if (!dropTarget.IsDBRegistered)
							{
								bool flag = false;
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera)
								{
									int num2 = 0;
									foreach (AdvancedSettingTreeNodeViewModel node2 in nodeItemFromNodeID.Nodes)
									{
										if (!node2.IsDBRegistered && node2.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera)
										{
											num2++;
										}
									}
									if (num2 + this._RegisteredCamera >= this._LicenceCameraMax)
									{
										flag = true;
									}
								}
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
								{
									int num3 = 0;
									bool flag2 = false;
									foreach (AdvancedSettingTreeNodeViewModel node3 in nodeItemFromNodeID.Nodes)
									{
										if (node3.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder)
										{
											if (node3.NodeID == dropTarget.Parent.NodeID)
											{
												flag2 = true;
											}
											if (!node3.IsDBRegistered)
											{
												num3++;
											}
										}
									}
									if (!flag2 && num3 + this._RegisteredEncoder >= this._LicenceEncoderMax)
									{
										flag = true;
									}
								}
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
								{
									int num4 = 0;
									foreach (AdvancedSettingTreeNodeViewModel node4 in nodeItemFromNodeID.Nodes)
									{
										if (!node4.IsDBRegistered && node4.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Mic)
										{
											num4++;
										}
									}
									if (num4 + this._RegisteredMic >= this._LicenceMicMax)
									{
										flag = true;
									}
								}
								if (flag)
								{
									System.Windows.MessageBox.Show(SettingMessageResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0002, "", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel);
									return;
								}
							}
							if (CheckRecorderNode(advancedSettingTreeNodeViewModel.Parent))
							{
								dropTarget.Text = dropTarget.Text;
								dropTarget.Parent = advancedSettingTreeNodeViewModel2;
								dropTarget.ParentNodeID = advancedSettingTreeNodeViewModel2.NodeID;
								observableCollection.Insert(num, dropTarget);
							}
							else
							{
								dropTarget.Text = dropTarget.Text;
								if (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || (dropTarget.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera && dropTarget.AdvancedViewModel.FourStreamMode == 9))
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
									if (this._allDeviceDic.ContainsKey(dropTarget.NodeID) && this._allDeviceDic[dropTarget.NodeID].Parent != null)
									{
										if (this._allDeviceDic[dropTarget.NodeID].Parent.EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Encoder || (this._allDeviceDic[dropTarget.NodeID].EquipmentType == DeviceEditorDataModel.EquipmentSettingType.Camera && this._allDeviceDic[dropTarget.NodeID].AdvancedViewModel.FourStreamMode == 9))
										{
											AdvancedSettingTreeNodeViewModel advancedSettingTreeNodeViewModel3 = nodeItemFromNodeID.Nodes.Where((AdvancedSettingTreeNodeViewModel p) => p.CamModel != null && p.SerialNo == this._allDeviceDic[dropTarget.NodeID].Parent.SerialNo && p.CamModel.CameraID == this._allDeviceDic[dropTarget.NodeID].Parent.CamModel.CameraID).DefaultIfEmpty(null).First();
											if (advancedSettingTreeNodeViewModel3 != null)
											{
												advancedSettingTreeNodeViewModel3.Nodes.Add(dropTarget);
												dropTarget.Parent = advancedSettingTreeNodeViewModel3;
												dropTarget.ParentNodeID = advancedSettingTreeNodeViewModel3.NodeID;
												advancedSettingTreeNodeViewModel3.Nodes = new System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel>(from p in advancedSettingTreeNodeViewModel3.Nodes
												orderby p.CamModel.FourStreamCHNo
												select p);
												advancedSettingTreeNodeViewModel3.IsExpanded = true;
											}
											else
											{
												AdvancedSettingTreeNodeViewModel copy2 = this._allDeviceDic[dropTarget.NodeID].Parent.GetCopy();
												copy2.Parent = nodeItemFromNodeID;
												copy2.ParentNodeID = nodeItemFromNodeID.NodeID;
												copy2.Nodes.Clear();
												copy2.Nodes.Add(dropTarget);
												copy2.Nodes = new System.Collections.ObjectModel.ObservableCollection<AdvancedSettingTreeNodeViewModel>(from p in copy2.Nodes
												orderby p.CamModel.FourStreamCHNo
												select p);
												copy2.IsExpanded = true;
												dropTarget.Parent = copy2;
												dropTarget.ParentNodeID = copy2.NodeID;
												nodeItemFromNodeID.Nodes.Add(copy2);
												nodeItemFromNodeID.IsExpanded = true;
											}
											this.RegistTree.Dispatcher.BeginInvoke(new System.Action(delegate
											{
												ContainerFromNode(dropTarget)?.Focus();
											}), DispatcherPriority.Loaded);
											return;
										}
									}
									APLog.PrintEx("ASM300", APLog.LogLevel.Log_Warn, "Invalid Parent. " + dropTarget.IpAddress);
									e.Effects = System.Windows.DragDropEffects.None;
									e.Handled = true;
									return;
								}
								dropTarget.Parent = advancedSettingTreeNodeViewModel2;
								dropTarget.ParentNodeID = advancedSettingTreeNodeViewModel2.NodeID;
								observableCollection.Insert((num >= 0) ? num : observableCollection.Count, dropTarget);
							}
						}
						treeViewItemFromPoint.IsExpanded = true;
						this.RegistTree.Dispatcher.BeginInvoke(new System.Action(delegate
						{
							ContainerFromNode(dropTarget)?.Focus();
						}), DispatcherPriority.Loaded);
					}
				}
			}
		}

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
