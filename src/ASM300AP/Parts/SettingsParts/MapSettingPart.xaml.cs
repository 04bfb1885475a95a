/*
 * Provides a map settings editor in which the user keeps a list of saved maps, gives each a
 * background image, and drags camera icons and links to other maps onto it. The registered-map
 * tree's selection drives the form: selecting a node loads its root map's image, icons and
 * placement list, while Add appends an unsaved placeholder (MapID -1) and locks the tree until Set
 * or Cancel. Each icon carries its position model in Tag, so moving, rotating or deleting an icon
 * edits the map's MapCameraData or MapIconData collection directly. Set and Delete run their
 * database writes under a shared semaphore, then save the tree order and rebuild every tree
 * through InitializeSetting.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    #region using句

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Media.Imaging;
    using System.Threading.Tasks;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Win32;
    using System.IO;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
    using Lorvolin.Bus.Asx.Logic.DataModel;
    using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
    using Lorvolin.Bus.Asx.Gui.GuiLib;
    using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingsValue;
    using Lorvolin.Bus.Asx.FW.Account;
    using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
    using Lorvolin.Bus.Asx.FW.Common;
    using Lorvolin.Bus.Asx.Logic.AsDB;
    using Lorvolin.Bus.Asx.FW.APLogLib;

    #endregion

    public partial class MapSettingPart : UserControl
    {
        #region メンバ変数
        /// <summary>
        /// Upper limit on camera icons per map. The constructor replaces the default of 128 with
        /// the "MaxCameraOnMap" constant when it can be read. TargetDeviceItem_MouseDown compares
        /// the selected map's MapCameraData count against it before it starts a new camera icon
        /// drag.
        /// </summary>
        private int MAX_MAP_CAMERA = 128;
        /// <summary>
        /// Upper limit on map-link icons per map, 20 unless the "MaxMapOnMap" constant overrides
        /// it. TargetMapItem_MouseDown checks it before starting a new map icon drag.
        /// </summary>
        private int MAX_MAP = 20;
        /// <summary>
        /// Upper limit on registered maps, 100 unless "MaxMap" overrides it. InitializeSetting
        /// disables the Add button once the rebuilt tree holds this many items or more.
        /// </summary>
        private int MAX_MAP_LIST = 100;
        /// <summary>
        /// Saved map IDs waiting for deletion. DelButton_Click adds the selected ID, sends the
        /// whole list in one DeleteMapSetting call after the user confirms and then clears it, or
        /// removes the ID again when the user cancels.
        /// </summary>
        private Collection<int> _delMapList = new Collection<int>();
        /// <summary>
        /// True while a newly added, unsaved map is being edited. It makes
        /// RegedMapTree_SelectedItemChanged return at once and keeps the delete button disabled.
        /// Set, Cancel and the image conversion failure path in Set clear it.
        /// </summary>
        private bool _newItemEditFlg;
        /// <summary>
        /// Normal input background. CheckCameraGroupInfo and SetButton_Click restore it only when a
        /// field currently shows the red brush, which they detect with Equals.
        /// </summary>
        private Brush _baseBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;
        /// <summary>
        /// Background that marks an invalid or duplicate map name or detail text.
        /// </summary>
        private Brush _redBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;
        /// <summary>
        /// Name given to each new placeholder map. While an unregistered map still has this exact
        /// name, MapName_TextChanged keeps Set disabled, so a new map cannot be saved under the
        /// default name.
        /// </summary>
        private readonly string DEFAULT_MAP_NAME = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingResource.MAP_SETTING_PART_0018;
        /// <summary>
        /// Pointer position inside an icon when the left button went down. IconBtn_PreviewMouseMove
        /// measures movement from it to decide when a drag begins.
        /// </summary>
        private Point _dragOffset;
        /// <summary>
        /// Pointer position relative to the scroll viewer at the start of a pan. Together with the
        /// two offsets below, MapGrid_MouseMove works out the new scroll position from it.
        /// </summary>
        private Point _startPos;
        private double _horizonOffset;
        private double _verticalOffset;
        /// <summary>
        /// Sort direction of the last Sort click. False means the next click sorts ascending;
        /// InitializeSetting resets it to false along with the button icon.
        /// </summary>
        private bool _isOrderBy;
        /// <summary>
        /// Movement threshold in device-independent pixels. A drag starts only when the pointer
        /// moves more than 2 on either axis, so a plain click on an icon does not start one.
        /// </summary>
        private const int START_DRAG_POS = 2;
        /// <summary>
        /// Set when the left button goes down in the registered-map tree. The button-up handler
        /// uses it to detach the reorder MouseMove handler that the press may have attached.
        /// </summary>
        private bool _mouseLeftBtnDownFlg;
        /// <summary>
        /// When false, selection changes in the registered-map tree do not reload the form. A
        /// reorder drag clears it because hovering during the drag selects each node under the
        /// pointer.
        /// </summary>
        private bool _isSelectedChangedUpdateImageFlg = true;
        private const double ITEM_AREA_RANGE_HEIGHT = 0.5;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MapSettingPart()
        {
            // Each constant is read in its own try block, so one missing or bad value is logged
            // and leaves only that limit at its field default while the others still load.
            try
            {
                this.MAX_MAP_LIST = ConstantManager.Instance.GetAsInt("MaxMap");
            }
            catch (System.Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "MaxMap Error : " + ex);
            }
            try
            {
                this.MAX_MAP_CAMERA = ConstantManager.Instance.GetAsInt("MaxCameraOnMap");
            }
            catch (System.Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "MaxCameraOnMap Error : " + ex);
            }
            try
            {
                this.MAX_MAP = ConstantManager.Instance.GetAsInt("MaxMapOnMap");
            }
            catch (System.Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "MaxMapOnMap Error : " + ex);
            }
            // InitializeComponent creates the named controls, so it must run before the limits are
            // written into the count texts and before the tree events are attached.
            InitializeComponent();
            this.CameraMaxCountText.Text = this.MAX_MAP_CAMERA.ToString();
            this.MapMaxCountText.Text = this.MAX_MAP.ToString();
            this.MapListMaxCountText.Text = this.MAX_MAP_LIST.ToString();
            // The tree accepts only reorders of its own root nodes. Enter and over share one
            // preview handler that sets the allowed effect and selects the hover target, and Drop
            // does the move.
            this.RegedMapTree.AllowDrop = true;
            this.RegedMapTree.PreviewDragEnter += RegedMapTreeItem_DragEnterAndOver;
            this.RegedMapTree.PreviewDragOver += RegedMapTreeItem_DragEnterAndOver;
            this.RegedMapTree.PreviewGiveFeedback += RegedMapTree_PreviewGiveFeedback;
            this.RegedMapTree.Drop += RegedMapTreeItem_Drop;
            // Fills all trees and puts the form into its idle state with nothing selected and
            // editing disabled.
            InitializeSetting();
        }

        #endregion

        #region Class内 イベント
        // イベント- 1
        /// <summary>
        /// 登録済みマップツリー条件指定ボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private async void MapFilter_FilterButtonClick(object sender, FilterButtonClickEventArgs e)
        {
            // Nothing happens when there is no input or no loaded tree. The search runs on a
            // worker thread through Task.Run so the UI thread is not blocked while
            // TreeViewItemAssistant walks the tree.
            if (e.InputString != null && this.RegedMapTree.ItemsSource != null)
            {
                var regedItems = this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                await Task.Run(() => {
                    TreeViewItemAssistant.SearchTreeViewModel(e.InputString, regedItems);
                });
            }
        }

        // イベント- 2
        /// <summary>
        /// 対象設備ラジオボタンチェック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void DeviceRbtn_Checked(object sender, RoutedEventArgs e)
        {
            // Switching the target-type radio buttons clears the filter text and makes every node
            // of all three target trees visible again, so a filter applied to one tree does not
            // remain in force on any of them.
            this.DviceFilter.Text = null;
            InitVisibleState((this.TargetEqTree.ItemsSource as IEnumerable<AsmTreeViewModel>));
            InitVisibleState((this.TargetFolderTree.ItemsSource as IEnumerable<AsmTreeViewModel>));
            InitVisibleState((this.TargetMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>));
        }

        // イベント- 3
        /// <summary>
        /// ツリーの表示状態を初期化する
        /// </summary>
        /// <param name="items">ツリー</param>
        private void InitVisibleState(IEnumerable<AsmTreeViewModel> items)
        {
            // Recursion ends at a null item collection. Each node is made visible before its
            // children are processed, so the whole subtree is reset.
            if (items == null)
            {
                return;
            }
            foreach (var item in items)
            {
                item.Visibility = Visibility.Visible;
                this.InitVisibleState(item.Items);
            }
        }

        // イベント- 4
        /// <summary>
        /// 対象設備・対象フォルダ・対象マップツリー条件指定ボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private async void DviceFilter_FilterButtonClick(object sender, FilterButtonClickEventArgs e)
        {
            if (e.InputString != null)
            {
                // Visibility and item sources are read on the UI thread before Task.Run, because
                // WPF controls may not be touched from the worker. Only the first visible tree
                // with items, checked in equipment, folder, map order, is searched.
                bool eqVisible = this.TargetEqTree.IsVisible;
                var eqItems = this.TargetEqTree.ItemsSource;
                bool folderVisible = this.TargetFolderTree.IsVisible;
                var folderItems = this.TargetFolderTree.ItemsSource;
                bool mapVisible = this.TargetMapTree.IsVisible;
                var mapItems = this.TargetMapTree.ItemsSource;
                await Task.Run(() =>
                {
                    if (eqVisible && eqItems != null)
                    {
                        TreeViewItemAssistant.SearchTreeViewModel(e.InputString, eqItems as ObservableCollection<AsmTreeViewModel>);
                    }
                    else if (folderVisible && folderItems != null)
                    {
                        TreeViewItemAssistant.SearchTreeViewModel(e.InputString, folderItems as ObservableCollection<AsmTreeViewModel>);
                    }
                    else if (mapVisible && mapItems != null)
                    {
                        TreeViewItemAssistant.SearchTreeViewModel(e.InputString, mapItems as ObservableCollection<AsmTreeViewModel>);
                    }
                });
            }
        }

        // イベント- 5
        /// <summary>
        /// 登録済みマップツリーマウスマウス右ボタンダウン
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTree_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right click selects the node under the pointer and stops. A right click on empty
            // space clears the current selection, which RegedMapTree_SelectedItemChanged turns
            // into a disabled, empty form.
            AsmTreeViewModel node = TreeViewItemAssistant.GetTreeViewItemFromPoint(this.RegedMapTree, e.GetPosition(this.RegedMapTree));
            if (node != null)
            {
                node.IsSelected = true;
                return;
            }
            var selectedNode = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedNode != null)
            {
                selectedNode.IsSelected = false;
            }
        }

        // イベント- 6
        /// <summary>
        /// 登録済みマップツリーマウスマウス左ボタンダウン
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The MouseMove handler that starts a reorder drag is attached only when the press
            // lands on a node. A press on empty space only clears the selection, so no drag can
            // begin there.
            _mouseLeftBtnDownFlg = true;
            AsmTreeViewModel node = TreeViewItemAssistant.GetTreeViewItemFromPoint(this.RegedMapTree, e.GetPosition(this.RegedMapTree));
            if (node != null)
            {
                node.IsSelected = true;
                (this.RegedMapTree).MouseMove += RegedMapTreeItem_MouseMove;
                return;
            }
            var selectedNode = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedNode != null)
            {
                selectedNode.IsSelected = false;
            }   
        }
        // イベント- 7
        /// <summary>
        /// 登録済みマップツリーマウスマウス左ボタンアップ
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTree_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The handler is detached whenever the press flag is set, even if the press missed
            // every node and nothing was attached; removing a handler that is not attached has no
            // effect.
            if (_mouseLeftBtnDownFlg)
            {
                this.RegedMapTree.MouseMove -= RegedMapTreeItem_MouseMove;
            }
            _mouseLeftBtnDownFlg = false;
        }
        // イベント- 8
        /// <summary>
        /// 登録済みマップツリーマウスマウス移動
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTreeItem_MouseMove(object sender, MouseEventArgs e)
        {
            // DoDragDrop blocks until the drop or cancel, while the Drag handlers select each node
            // under the pointer. Turning the reload flag off for that time stops every hover
            // selection from rebuilding the map canvas.
            var tree = sender as TreeView;
            var selectedNode = TreeViewItemAssistant.GetSelectedItem(tree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedNode != null && selectedNode.IsSelected)
            {
                _isSelectedChangedUpdateImageFlg = false;
                var result = DragDrop.DoDragDrop(tree, selectedNode, DragDropEffects.Move);
                _isSelectedChangedUpdateImageFlg = true;
                // A cancelled or refused drop has left the last hovered node selected, so the
                // dragged node is selected again to restore the state from before the drag.
                if (result == DragDropEffects.None)
                {
                    selectedNode.IsSelected = true;
                }
                this.Cursor = Cursors.Arrow;
                // The handler removes itself so further moves with the button still down do not
                // start a second drag. The queued call at Render priority then clears the press
                // flag through the button-up handler after the drag ends.
                tree.MouseMove -= RegedMapTreeItem_MouseMove;
                tree.Dispatcher.BeginInvoke(
                    new Action(delegate ()
                    {
                        RegedMapTree_PreviewMouseLeftButtonUp(null, null);
                    }), DispatcherPriority.Render);
            }
        }
        /// <summary>
        /// 登録済みマップツリードラックオーバーイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void RegedMapTreeItem_DragEnterAndOver(object sender, DragEventArgs e)
        {
            // The effect stays None unless every check passes: the data is an AsmTreeViewModel, it
            // is a root node, and it belongs to this tree. Child nodes and items from other trees
            // cannot be dropped here.
            var effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(AsmTreeViewModel)))
            {
                AsmTreeViewModel dragItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;
                if (dragItem != null)
                {
                    if (dragItem.Parent == null)
                    {
                        var tree = sender as TreeView;
                        if (TreeViewItemAssistant.Contains(dragItem, tree.ItemsSource as ObservableCollection<AsmTreeViewModel>))
                        {
                            // The node under the pointer is selected as a visual marker and
                            // because Drop moves an item only onto a selected target.
                            // CheckDropAllowsNode then refuses the dragged node itself and any
                            // child node.
                            AsmTreeViewModel destination = TreeViewItemAssistant.GetTreeViewItemFromPoint(this.RegedMapTree, e.GetPosition(this.RegedMapTree));
                            if (destination != null)
                            {
                                destination.IsSelected = true;
                                if (CheckDropAllowsNode(destination, dragItem))
                                {
                                    effects = e.AllowedEffects;
                                }
                            }
                            else
                            {
                                // Over empty space the selection is cleared and the move is
                                // allowed. Drop's empty-area branch requires that nothing is
                                // selected and then appends the item at the end.
                                var selectedNode = TreeViewItemAssistant.GetSelectedItem(tree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                                if (selectedNode != null)
                                {
                                    selectedNode.IsSelected = false;
                                }
                                effects = e.AllowedEffects;
                            }
                        }
                    }
                    // The tree scrolls according to the pointer position on every pass over any
                    // AsmTreeViewModel drag, accepted or not, so nodes outside the visible area
                    // can be reached.
                    TreeViewItemAssistant.SetScrollOffset(e.GetPosition(this.RegedMapTree), this.RegedMapTree);
                }
            }
            // Handled is set so the TreeView's own drag handling does not replace the effect
            // chosen here.
            e.Effects = effects;
            e.Handled = true;
        }
        /// <summary>
        /// 登録済みマップツリードロップイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void RegedMapTreeItem_Drop(object sender, DragEventArgs e)
        {
            AsmTreeViewModel dragItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;
            if (dragItem != null)
            {
                AsmTreeViewModel target = TreeViewItemAssistant.GetTreeViewItemFromPoint(this.RegedMapTree, e.GetPosition(this.RegedMapTree));
                if (target != null)
                {
                    // The item moves only when the target is a selected root and the dragged item
                    // is a root. It is removed first and then inserted after the target's new
                    // index. Example: [A,B,C], dropping A on C gives [B,C] then insert at 2, so
                    // [B,C,A]; dropping C on A gives [A,B] then insert at 1, so [A,C,B].
                    if (target.IsSelected && target.Parent == null && dragItem.Parent == null)
                    {
                        var model = this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                        if (model != null)
                        {
                            model.Remove(dragItem);
                        }
                        // In this branch target.Parent is always null, so parent becomes null and
                        // children is the root collection of the tree.
                        var parent = (target.Parent != null) ? target : null;
                        var children = (target.Parent != null) ? target.Parent.Items : this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                        dragItem.Parent = parent;
                        dragItem.FontSize = target.FontSize;
                        dragItem.FontWeight = target.FontWeight;
                        children.Insert(children.IndexOf(target) + 1, dragItem);
                        dragItem.IsSelected = true;
                    }
                }
                else
                {
                    var tree = sender as TreeView;
                    // Dropped on empty space: this applies only when the hover handler has cleared
                    // the selection. The item is removed and inserted at the current item count,
                    // which after the removal is the end of the list.
                    if (tree != null && TreeViewItemAssistant.GetSelectedItem(tree.ItemsSource as ObservableCollection<AsmTreeViewModel>) == null && dragItem.Parent == null)
                    {
                        var model = this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                        if (model != null)
                        {
                            model.Remove(dragItem);
                        }
                        dragItem.Parent = null;
                        (this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Insert(this.RegedMapTree.Items.Count, dragItem);
                        dragItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// 登録済みマップツリードラッグフィードバック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTree_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// 登録済みマップツリー選択項目変更
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void RegedMapTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            // The reload is skipped during a reorder drag and while a new map is being edited, so
            // hover selections and the placeholder do not overwrite the form.
            if (_isSelectedChangedUpdateImageFlg)
            {
                if (_newItemEditFlg) return;
                // MapName_TextChanged is detached while the form is filled, so loading a stored
                // name does not change the Set button. It is attached again at the end of the
                // method on both branches.
                this.MapName.TextChanged -= MapName_TextChanged;
                this.MapCanvas.Children.Clear();
                MapPlacementList.Items.Clear();
                AsmTreeViewModel selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                if (selectedItem != null)
                {
                    // Zoom returns to 100% with scroll bars disabled for each newly selected map.
                    // A selected child node loads its root map.
                    MapScale.ScaleX = 1;
                    MapScale.ScaleY = 1;
                    MapScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    MapScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                    this.MapSettingArea.IsEnabled = true;
                    this.PreviewArea.IsEnabled = true;
                    this.DeviceTreeArea.IsEnabled = true;
                    // Delete and Set are enabled only for a logged-on user whose AdminFlag is not
                    // 0; UpdateButtonCheck queries the database on each call.
                    this.btnDelMap.IsEnabled = this.UpdateButtonCheck();
                    if(_newItemEditFlg)
                    {
                        this.btnDelMap.IsEnabled = false;
                    }
                    this.RegistCountArea.Visibility = Visibility.Visible;

                    this.MapName.Text = map.Title;
                    this.MapDetail.Text = map.TitleDetail;
                    this.PreviewImage.Source = null;
                    this.SetButton.IsEnabled = this.UpdateButtonCheck();
                    this.CancelButton.IsEnabled = true;
                    // A MapID of -1 marks a map not yet saved, which has no stored image to load.
                    if (map.MapID != -1)
                    {
                        this.SetMapImage(map.MapID);
                    }
                    else
                    {
                        this.MapImage.Source = null;
                    }
                    foreach (var element in map.MapCameraData)
                    {
                        bool IsOriginalIcon = false;
                        // A fresh icon is built for each stored camera. When the database holds a
                        // custom icon for this arrangement, the direction stays at Down and the
                        // custom image is copied back into the model as PNG bytes, so saving again
                        // keeps it.
                        var iconBtn = GetMapCameraIcon(map.MapID, element.CameraArrangeSeq, element.CameraId, element.CameraName, map.EquipmentID, map.MapCameraScale, out IsOriginalIcon);
                        if (!IsOriginalIcon)
                        {
                            switch ((IconDerection)element.CameraIcon)
                            {
                                case IconDerection.ICON_CAMERA_UP:
                                    iconBtn.UpIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_DOWN:
                                    iconBtn.DownIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_LEFT:
                                    iconBtn.LeftIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_RIGHT:
                                    iconBtn.RightIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_UPPER_LEFT:
                                    iconBtn.Up_LeftIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_UPPER_RIGHT:
                                    iconBtn.Up_RightIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_LOWER_LEFT:
                                    iconBtn.Down_LeftIcon.IsChecked = true;
                                    break;
                                case IconDerection.ICON_CAMERA_LOWER_RIGHT:
                                    iconBtn.Down_RightIcon.IsChecked = true;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            element.IconImage = ImageAssistant.ConvertBitmapImageToBytes(iconBtn.Icon, ImageAssistant.ConvertImageFormat.PNG);
                            iconBtn.DownIcon.IsChecked = true;
                        }
                        // The stored element replaces the model that GetMapCameraIcon placed in
                        // Tag. From here on, moving, rotating or deleting this icon edits
                        // map.MapCameraData itself.
                        iconBtn.Tag = element;
                        // Stored positions use a 0 to 10000 scale of the canvas size. Example:
                        // YPosition 2500 on a canvas 540 high gives top = round(2500 × 540 /
                        // 10000) = 135, the point where the icon centre belongs.
                        int top = (int)Math.Round(element.YPosition * MapCanvas.Height / 10000d);
                        int left = (int)Math.Round(element.XPosition * MapCanvas.Width / 10000d);
                        Canvas.SetTop(iconBtn, top);
                        Canvas.SetLeft(iconBtn, left);
                        // The icon is added fully transparent because its ActualWidth and
                        // ActualHeight are still 0. The queued call at Input priority runs after
                        // layout, shifts the icon by half its size so its centre sits on the
                        // stored point, and applies the name and border settings.
                        iconBtn.Opacity = 0;
                        MapCanvas.Children.Add(iconBtn);
                        //レイアウト確定後にアイコン中心へ位置調整
                        this.Dispatcher.BeginInvoke(new Action(() => 
                        {
                            top = (int)(top - iconBtn.ActualHeight / 2);
                            left = (int)(left - iconBtn.ActualWidth / 2);
                            Canvas.SetTop(iconBtn, top);
                            Canvas.SetLeft(iconBtn, left);
                            iconBtn.AjustTextPosition(MapCanvas.ActualWidth, MapCanvas.ActualHeight, top, left);
                            if (RegistryAssistant.Instance.MapCamNameFlag)
                            {
                                iconBtn.TextVisibility = Visibility.Visible;
                            }
                            else
                            {
                                iconBtn.TextVisibility = Visibility.Collapsed;
                            }
                            if (RegistryAssistant.Instance.CameraBorder)
                            {
                                iconBtn.SetBorder();
                            }
                        }), DispatcherPriority.Input);
                        // The placement list entry shares the icon's Tag object. DragLeave and
                        // DeleteIcon find the entry by comparing Tags by reference.
                        ListBoxItem camListItem = new ListBoxItem();
                        camListItem.Content = iconBtn.Text;
                        camListItem.Tag = iconBtn.Tag;
                        MapPlacementList.Items.Add(camListItem);
                    }
                    foreach (var element in map.MapIconData)
                    {
                        // Map-link icons always use scale 1.0. Unlike camera icons, they ignore
                        // the map's MapCameraScale, here and in IconSize_Checked.
                        var iconBtn = GetMapIcon(map.MapID, element.MapIconSeq, element.ParentMapName, map.EquipmentID, 1.0);
                        iconBtn.Tag = element;
                        int top = (int)Math.Round(element.MapYPosition * MapCanvas.Height / 10000d);
                        int left = (int)Math.Round(element.MapXPosition * MapCanvas.Width / 10000d);
                        Canvas.SetTop(iconBtn, top);
                        Canvas.SetLeft(iconBtn, left);
                        iconBtn.Opacity = 0;
                        MapCanvas.Children.Add(iconBtn);
                        
                        //レイアウト確定後にアイコン中心へ位置調整
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            top = (int)(top - iconBtn.ActualHeight / 2);
                            left = (int)(left - iconBtn.ActualWidth / 2);
                            Canvas.SetTop(iconBtn, top);
                            Canvas.SetLeft(iconBtn, left);
                            iconBtn.AjustTextPosition(MapCanvas.ActualWidth, MapCanvas.ActualHeight, top, left);
                            if (RegistryAssistant.Instance.MapCamNameFlag)
                            {
                                iconBtn.TextVisibility = Visibility.Visible;
                            }
                            else
                            {
                                iconBtn.TextVisibility = Visibility.Collapsed;
                            }
                        }), DispatcherPriority.Input);
                        ListBoxItem dummyCamListItem = new ListBoxItem();
                        dummyCamListItem.Content = iconBtn.Text;
                        dummyCamListItem.Tag = iconBtn.Tag;
                        MapPlacementList.Items.Add(dummyCamListItem);
                    }
                    this.EqRbtn.IsChecked = true;
                    this.CameraCountText.Text = map.MapCameraData.Count.ToString();
                    this.MapCountText.Text = map.MapIconData.Count.ToString();
                }
                else
                {
                    // With no selection, all editing areas are disabled and the image and name are
                    // cleared. The canvas and placement list were already emptied above.
                    this.MapSettingArea.IsEnabled = false;
                    this.MapImage.Source = null;
                    this.PreviewArea.IsEnabled = false;
                    this.DeviceTreeArea.IsEnabled = false;
                    this.btnDelMap.IsEnabled = false;
                    this.RegistCountArea.Visibility = Visibility.Hidden;
                    this.MapName.Text = string.Empty;
                }
                this.MapName.TextChanged += MapName_TextChanged;
            }
        }

        /// <summary>
        /// マップ追加ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting the flag first matters: selecting the new placeholder below raises
            // SelectedItemChanged, which returns at once because of it. That is why this method
            // fills the form itself.
            this._newItemEditFlg = true;
            this.RegedMapTree.IsEnabled = false;
            this.MapFilter.IsEnabled = false;
            this.MapFilter.Text = null;
            this.btnAddMap.IsEnabled = false;
            this.btnDelMap.IsEnabled = false;
            this.DeviceTreeArea.IsEnabled = true;

            this.MapSettingArea.IsEnabled = true;
            // The canvas stays disabled until MapImageButton_Click loads a background image, so no
            // icon can be placed on a map without an image.
            this.MapCanvas.IsEnabled = false;
            this.MapName.Text = DEFAULT_MAP_NAME;
            this.MapDetail.Text = "";
            this.MapName.Background = _baseBrush;
            this.MapDetail.Background = _baseBrush;
            this.MapImage.Source = null;
            this.MapCanvas.Children.Clear();
            this.MapPlacementList.Items.Clear();
            this.PreviewArea.IsEnabled = true;
            this.RegistCountArea.Visibility = Visibility.Visible;

            this.CancelButton.IsEnabled = true;
            this.SortBtn.IsEnabled = false;
            this.EqRbtn.IsChecked = true;

            // Placeholder with MapID -1, which SetButton_Click turns into AddMapSetting instead of
            // UpdateMapSetting, and RegistFlg 0, which makes MapName_TextChanged block saving
            // under the default name.
            AsmTreeViewModel item = new AsmTreeViewModel()
            {
                Icon = ResourceAssistant.GetMapIcon(),
                IconSelected = ResourceAssistant.GetMapSelectedIcon(),
                IconExpanded = ResourceAssistant.GetMapIcon(),
                IconSelectionExpanded = ResourceAssistant.GetMapSelectedIcon(),
                Title = DEFAULT_MAP_NAME,
                RegistFlg = 0,
                MapID = -1,
                MapCameraID = 0,
                MapCameraIconID = 0,
                EquipmentID = 0,
                CameraID = 0,
                Position = new Point(0, 0),
                FontSize = ResourceAssistant.GetMiddleFontSize(),
                FontWeight = FontWeights.Normal,
                MapIconData = new Collection<MapIconDataModel>(),
                MapCameraData = new Collection<MapMonitorInfoCameraModel>()
            };
            (this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Add(item);
            item.IsSelected = true;
            // Set starts disabled. It becomes enabled once the name is changed away from the
            // default, or when an icon is dropped on the canvas.
            this.SetButton.IsEnabled = false;
        }

        /// <summary>
        /// マップ削除ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private async void DelButton_Click(object sender, RoutedEventArgs e)
        {
            // The shared database semaphore keeps this delete from overlapping other settings
            // writes. The finally block releases it on every path, including the early return on
            // Cancel.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                AsmTreeViewModel selectedItem = GetSelectedMap();
                if (selectedItem != null && selectedItem.Parent == null)
                {
                    // An unsaved placeholder (MapID -1) adds nothing to the list. With an empty
                    // list there is no prompt and no database call, and the node is only removed
                    // from the tree.
                    if (selectedItem.MapID != -1)
                    {
                        _delMapList.Add(selectedItem.MapID);
                    }
                    if (this._delMapList.Count > 0)
                    {
                        System.Windows.MessageBoxResult selMessage = System.Windows.MessageBox.Show(
                            Properties.Resources.TAB_SET_0005_0003,
                            Properties.Resources.COMMON_0005,
                            MessageBoxButton.OKCancel,
                            MessageBoxImage.Question
                        );
                        // On Cancel only this ID is taken out of the pending list, and the tree is
                        // not rebuilt.
                        if (selMessage == MessageBoxResult.Cancel)
                        {
                            this._delMapList.Remove(selectedItem.MapID);
                            return;
                        }
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteMapSetting(this._delMapList);
                        this._delMapList.Clear();
                    }
                    (this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Remove(selectedItem);
                    // After the removal the remaining order is saved by title, observers are
                    // notified, and the unsynchronized flag is raised, before InitializeSetting
                    // rebuilds every tree.
                    this.SetMapOrder();
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Map);
                    MasterWindow._dbUnsyncFlg = true;
                    this.btnAddMap.IsEnabled = true;
                    if (this.RegedMapTree.Items.Count <= 0)
                    {
                        this.btnDelMap.IsEnabled = false;
                    }
                }
                // The form is rebuilt even when nothing was selected or the selection was not a
                // root.
                InitializeSetting();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 対象設備ツリーマウスマウスダウン
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void TargetDeviceItem_MouseDown(object sender, RoutedEventArgs e)
        {
            AsmTreeViewModel selectedItem = GetSelectedMap();
            AsmTreeViewModel item = sender as AsmTreeViewModel;
            // The sender is the tree node view model itself, not a control. Nothing happens until
            // a map is selected in the registered-map tree.
            if (selectedItem != null && item != null)
            {
                this.btnDelMap.IsEnabled = this.UpdateButtonCheck();
                if(this._newItemEditFlg)
                {
                    this.btnDelMap.IsEnabled = false;
                }

                // A CameraID of 0 marks a node that is not a camera, such as an equipment or
                // folder node. Clicking one only clears the preview.
                if (item.CameraID != 0)
                {
                    this.GetSnapShot(item.CameraID);
                    // The snapshot request runs asynchronously, while the icon drag starts at
                    // once. If the map already holds MAX_MAP_CAMERA cameras, an over-limit message
                    // is shown and no drag starts.
                    if (selectedItem.MapCameraData.Count < this.MAX_MAP_CAMERA)
                    {
                        var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                        bool IsOriginalIcon = false;
                        // The new icon gets -1 as its arrangement sequence. DragEnter adds it to
                        // the canvas and the map model when the pointer enters the canvas.
                        StartDrag(GetMapCameraIcon(map.MapID, -1, item.CameraID, item.Title, item.EquipmentID, map.MapCameraScale, out IsOriginalIcon));
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_REGIST_OVER,
                                                        Properties.SettingMessageResource.COM_MSG_CAPTION_REGIST_OVER,
                                                        System.Windows.MessageBoxButton.OK,
                                                        System.Windows.MessageBoxImage.Asterisk,
                                                        System.Windows.MessageBoxResult.OK,
                                                        System.Windows.MessageBoxOptions.None);
                    }
                }
                else
                {
                    this.PreviewImage.Source = null;
                }
            }
        }

        /// <summary>
        /// スナップショット取得
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        private async void GetSnapShot(int cameraID)
        {
            // The camera record is read on the UI thread. The equipment lookup and the snapshot
            // request run on a worker through Task.Run, and the result returns to the UI thread
            // through the Dispatcher.
            this.PreviewImage.Source = null;

            // 認証情報取得
            CameraModel camera = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraID, ref camera);

            //インターネット回線から取得したタイミングによって画像が切り替わるため非同期処理でスナップショット取得
            await Task.Run(()=>
            {
                EquipmentModel equipInfo = null;
                if (camera != null) ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref equipInfo);

                // スナップショット取得
                System.Drawing.Bitmap bmp = null;
                if(equipInfo != null && camera != null)
                {
                    bmp = ImageAssistant.GetSnapshot(equipInfo, camera);
                }
                // With no bitmap, because the camera or equipment record or the snapshot is
                // missing, the no-camera text is shown and the preview stays empty.
                if (bmp != null)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoCameraText.Visibility = Visibility.Collapsed;
                        try
                        {
                            // 画像がある時はプレビューに表示
                            this.PreviewImage.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
                        }
                        finally
                        {
                            // The GDI+ bitmap is disposed once it has been converted, even if the
                            // conversion throws.
                            if (bmp != null)
                            {
                                bmp.Dispose();
                                bmp = null;
                            }
                        }
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoCameraText.Visibility = Visibility.Visible;
                    }));
                }
            });
        }

        /// <summary>
        /// 対象マップツリーマウスマウスダウン
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void TargetMapItem_MouseDown(object sender, RoutedEventArgs e)
        {
            AsmTreeViewModel selectedItem = GetSelectedMap();
            if (selectedItem == null)
            {
                return;
            }
            AsmTreeViewModel item = sender as AsmTreeViewModel;
            if (item != null)
            {
                // Clicking any map node previews its image. Only a different map can be dragged in
                // as a link, so a map cannot link to itself, and the drag is refused once MAX_MAP
                // links exist.
                this.MapImageSet(item.MapID);
                if(selectedItem.MapID != item.MapID)
                {
                    if (selectedItem.MapIconData.Count < this.MAX_MAP)
                    {
                        var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                        this.StartDrag(GetMapIcon(map.MapID, item.MapID, item.Title, map.EquipmentID, 1.0));
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_REGIST_OVER,
                                                        Properties.SettingMessageResource.COM_MSG_CAPTION_REGIST_OVER,
                                                        System.Windows.MessageBoxButton.OK,
                                                        System.Windows.MessageBoxImage.Asterisk,
                                                        System.Windows.MessageBoxResult.OK,
                                                        System.Windows.MessageBoxOptions.None);
                    }
                }
            }
            else
            {
                this.PreviewImage.Source = null;
            }
        }

        /// <summary>
        /// 登録済みマップツリー並び替えボタンクリックイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void SortBtn_Click(object sender, RoutedEventArgs e)
        {
            // The selection is cleared first so the rebuilt collection does not start with a stale
            // selected item.
            AsmTreeViewModel selectedModel = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedModel != null)
            {
                selectedModel.IsSelected = false;
            }
            // Sort returns a new collection, so the tree is rebound instead of reordered in place.
            // Nothing is saved here; the new order is written by SetMapOrder when Set is pressed.
            this.RegedMapTree.ItemsSource = Sort(!_isOrderBy, this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            // After an ascending sort _isOrderBy becomes true and the button shows the descending
            // icon, which describes what the next click will do; a descending sort switches both
            // back.
            if (_isOrderBy)
            {
                _isOrderBy = false;
                this.SortBtn.Content = new MahApps.Metro.IconPacks.PackIconMaterial() { Kind = MahApps.Metro.IconPacks.PackIconMaterialKind.SortAscending };
                this.SortBtn.ToolTip = Properties.SettingResource.ASCENDING_ORDER_TOOLTIP;
            }
            else
            {
                _isOrderBy = true;
                this.SortBtn.Content = new MahApps.Metro.IconPacks.PackIconMaterial() { Kind = MahApps.Metro.IconPacks.PackIconMaterialKind.SortDescending };
                this.SortBtn.ToolTip = Properties.SettingResource.DESCENDING_ORDER_TOOLTIP;
            }
            this.CancelButton.IsEnabled = true;
            // Set is enabled for admins so the new order can be saved without editing a map;
            // SetButton_Click calls SetMapOrder even when no map is selected.
            this.SetButton.IsEnabled = this.UpdateButtonCheck();
        }

        /// <summary>
        /// アイコンマウスダウン
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement el = sender as UIElement;
            if (el != null)
            {
                // The press offset is kept and the mouse captured, so later moves report positions
                // relative to this icon even when the pointer leaves it.
                _dragOffset = e.GetPosition(el);
                el.CaptureMouse();
            }

            //マウスでアイコンを移動する場合
            IconButton iconBtn = sender as IconButton;
            if (iconBtn == null)
            {
                return;
            }

            //カメラ画像を更新
            MapMonitorInfoCameraModel camera = iconBtn.Tag as MapMonitorInfoCameraModel;
            MapIconDataModel icon = iconBtn.Tag as MapIconDataModel;
            // Clicking a placed camera previews a live snapshot and clicking a map link previews
            // that map's image. Camera or equipment IDs of 0 and a link target of -1 are skipped.
            if (camera != null && camera.CameraId != 0 && camera.EquipmentId != 0)
            {
                CameraImageSet(camera.CameraId);
            }
            //マップ画像を更新
            if (icon != null && icon.MapIconSeq != -1)
            {
                MapImageSet(icon.MapIconSeq);
            }
            // Move and up handlers are attached for this press only. Clear_IconBtnEvent removes
            // them after a drag starts, on button release, or once a move finds the button no
            // longer pressed.
            iconBtn.PreviewMouseMove += new MouseEventHandler(IconBtn_PreviewMouseMove);
            iconBtn.PreviewMouseUp += new MouseButtonEventHandler(IconBtn_PreviewMouseUp);
        }

        /// <summary>
        /// アイコンマウスムーブ
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            UIElement el = sender as UIElement;
            IconButton iconBtn = sender as IconButton;
            if (el == null || iconBtn == null)
            {
                return;
            }

            // A move without the left button means the release was missed, so the capture and
            // handlers are cleared instead of starting a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                Clear_IconBtnEvent(el, iconBtn);
                return;
            }
            Point pos = e.GetPosition(el);
            // Example: pressed at (10,10), now at (13,10), so x = 3 > 2 and the drag starts;
            // (12,11) gives 2 and 1, so the icon stays put.
            int x = System.Math.Abs((int)(_dragOffset.X - pos.X));
            int y = System.Math.Abs((int)(_dragOffset.Y - pos.Y));
            if (x > START_DRAG_POS || y > START_DRAG_POS)
            {
                // StartDrag blocks until the drop, so the cleanup that follows runs after the icon
                // has been dropped or the drag cancelled.
                this.StartDrag(iconBtn);
                Clear_IconBtnEvent(el, iconBtn);
            }
        }

        /// <summary>
        /// アイコンマウスアップ
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_PreviewMouseUp(object sender, MouseEventArgs e)
        {
            UIElement el = sender as UIElement;
            IconButton iconBtn = sender as IconButton;
            Clear_IconBtnEvent(el, iconBtn);
        }

        /// <summary>
        /// アイコンMouseイベントクリア
        /// </summary>
        /// <param name="el">ソースUIElement</param>
        /// <param name="iconBtn">ソースIconButton</param>
        private void Clear_IconBtnEvent(UIElement el, IconButton iconBtn)
        {
            // Hit testing is turned back on because StartDrag turned it off; otherwise the icon
            // could not be clicked again.
            el.ReleaseMouseCapture();
            iconBtn.IsHitTestVisible = true;
            iconBtn.PreviewMouseMove -= IconBtn_PreviewMouseMove;
            iconBtn.PreviewMouseUp -= IconBtn_PreviewMouseUp;
        }

        /// <summary>
        /// キャンバスドラックイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapCanvas_DragEnter(object sender, DragEventArgs e)
        {
            // Only IconButton drags affect the canvas. The icon is placed under the pointer
            // through DragOver before it is added, so it never appears at a default position.
            IconButton iconButton = e.Data.GetData(typeof(IconButton)) as IconButton;
            if (iconButton != null)
            {
                this.MapCanvas_DragOver(sender, e);
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // An icon without a visual parent is new, coming from a target tree or moved back
                // in after DragLeave removed it. Only then is it added to the canvas, to the map's
                // camera or link collection, and to the placement list, and the counts are
                // refreshed.
                if (iconButton.Parent == null && selectedItem != null)
                {
                    this.MapCanvas.Children.Add(iconButton);
                    var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                    if (iconButton.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                    {
                        MapMonitorInfoCameraModel cameraInfo = iconButton.Tag as MapMonitorInfoCameraModel;
                        map.MapCameraData.Add(cameraInfo);
                    }
                    else if (iconButton.Tag.GetType() == typeof(MapIconDataModel))
                    {
                        MapIconDataModel iconInfo = iconButton.Tag as MapIconDataModel;
                        map.MapIconData.Add(iconInfo);
                    }
                    this.CameraCountText.Text = map.MapCameraData.Count.ToString();
                    this.MapCountText.Text = map.MapIconData.Count.ToString();
                    ListBoxItem camListItem = new ListBoxItem();
                    camListItem.Content = iconButton.Text;
                    camListItem.Tag = iconButton.Tag;
                    MapPlacementList.Items.Add(camListItem);
                }
            }
        }

        /// <summary>
        /// キャンバスドラックオーバーイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void MapCanvas_DragOver(object sender, DragEventArgs e)
        {
            IconButton iconButton = e.Data.GetData(typeof(IconButton)) as IconButton;
            if (iconButton != null)
            {
                // The icon is centred on the pointer on every pass, so it follows the cursor
                // during the drag.
                Point cursorPos = e.GetPosition(MapCanvas);
                double tPos = cursorPos.Y - iconButton.ActualHeight / 2;
                double lPos = cursorPos.X - iconButton.ActualWidth / 2;
                Canvas.SetTop(iconButton, tPos);
                Canvas.SetLeft(iconButton, lPos);

                int percentTop;
                int percentLeft;

                //アイコンの中心位置の座標計算
                this.MeasurePercentageCordinate(out percentTop, out percentLeft, cursorPos.Y, cursorPos.X, MapCanvas.Width, MapCanvas.Height);
                if (iconButton.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camera = iconButton.Tag as MapMonitorInfoCameraModel;
                    camera.XPosition = percentTop;
                    camera.YPosition = percentLeft;
                }
                else if (iconButton.Tag.GetType() == typeof(MapIconDataModel))
                {
                    MapIconDataModel icon = iconButton.Tag as MapIconDataModel;
                    icon.MapXPosition = percentTop;
                    icon.MapYPosition = percentLeft;
                }

                //アイコンテキストの表示開始位置調整
                iconButton.AjustTextPosition(MapCanvas.ActualWidth, MapCanvas.ActualHeight, tPos, lPos);
                if (RegistryAssistant.Instance.CameraBorder)
                {
                    iconButton.SetBorder();
                }

                // Refusing all other data lets only icon drags show a move cursor over the map.
                e.Effects = e.AllowedEffects;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// キャンバスドラックリーブイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void MapCanvas_DragLeave(object sender, DragEventArgs e)
        {
            IconButton iconButton = e.Data.GetData(typeof(IconButton)) as IconButton;
            if (iconButton != null)
            {
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // Dragging a placed icon out of the canvas removes it from the canvas, the map
                // model and the placement list, so leaving the map area deletes the icon; entering
                // again re-adds it through DragEnter.
                if (iconButton.Parent != null && selectedItem != null)
                {
                    this.MapCanvas.Children.Remove(iconButton);
                    var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                    if (iconButton.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                    {
                        MapMonitorInfoCameraModel cameraInfo = iconButton.Tag as MapMonitorInfoCameraModel;
                        map.MapCameraData.Remove(cameraInfo);
                    }
                    else if (iconButton.Tag.GetType() == typeof(MapIconDataModel))
                    {
                        MapIconDataModel iconInfo = iconButton.Tag as MapIconDataModel;
                        map.MapIconData.Remove(iconInfo);
                    }
                    this.CameraCountText.Text = map.MapCameraData.Count.ToString();
                    this.MapCountText.Text = map.MapIconData.Count.ToString();

                    // The list entry is found by reference equality of Tag, which the entry shares
                    // with the icon.
                    ListBoxItem targetListItem = null;
                    foreach (ListBoxItem item in MapPlacementList.Items)
                    {
                        if(item.Tag == iconButton.Tag)
                        {
                            targetListItem = item;
                            break;
                        }
                    }
                    MapPlacementList.Items.Remove(targetListItem);

                }
            }
        }

        /// <summary>
        /// キャンバスドロップイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapCanvas_Drop(object sender, DragEventArgs e)
        {
            IconButton iconButton = e.Data.GetData(typeof(IconButton)) as IconButton;
            if (iconButton != null)
            {
                Point pos = e.GetPosition(MapCanvas);
                // Hit testing is turned back on and the name label follows the registry setting,
                // since the label is collapsed while the icon is created and dragged.
                iconButton.IsHitTestVisible = true;

                if (RegistryAssistant.Instance.MapCamNameFlag)
                {
                    iconButton.TextVisibility = Visibility.Visible;
                }
                else
                {
                    iconButton.TextVisibility = Visibility.Collapsed;
                }
                // Position and stored coordinates already come from the last DragOver. The
                // adjustment changes them only when the icon would cross a canvas edge.
                AdjustDrawIconPosition(MapCanvas, iconButton, pos);
                iconButton.AjustTextPosition(MapCanvas.ActualWidth, MapCanvas.ActualHeight, pos.Y, pos.X);

                // Placing an icon counts as an edit, so Set becomes enabled for admins.
                this.SetButton.IsEnabled = this.UpdateButtonCheck();
            }
        }
        
        /// <summary>
        /// 描画位置調整
        /// </summary>
        /// <param name="canvas">MapCanvas</param>
        /// <param name="iconButton">IconButton</param>
        /// <param name="position">ドロップ位置</param>
        private void AdjustDrawIconPosition(Canvas canvas , IconButton iconButton, Point position)
        {
            // l and t are the drop point minus the part of the icon beyond the IconSize square.
            // Any overrun on an axis sets a new edge position 3 pixels inside the canvas, and only
            // the coordinate of that axis is measured again and written back.
            double x = iconButton.IconSize;
            double w = iconButton.ActualWidth - x;
            double h = iconButton.ActualHeight - x;
            double l = position.X - w;
            double t = position.Y - h;
            double difference = 3;
            double horizon = 0;
            double vertical = 0;
            bool isAdjustX = false;
            bool isAdjustY = false;
            if (l < 0)
            {
                horizon = (0 - w + difference);
                isAdjustX = true;
            }
            else if (l + x > canvas.ActualWidth)
            {
                horizon = (canvas.ActualWidth - iconButton.ActualWidth + w - difference);
                isAdjustX = true;
            }
            if (t < 0)
            {
                vertical = 0 - h + difference;
                isAdjustY = true;
            }
            else if (t + x > canvas.ActualHeight)
            {
                vertical = canvas.ActualHeight - iconButton.ActualHeight + h - difference;
                isAdjustY = true;
            }
            if (isAdjustX)
            {
                Canvas.SetLeft(iconButton, horizon);
                int percentTop;
                int percentLeft;
                // Only the x output is used here, so the value given as the top argument has no
                // effect on the stored XPosition.
                this.MeasurePercentageCordinate(out percentTop, out percentLeft, vertical, horizon + iconButton.ActualWidth / 2, canvas.Width, canvas.Height);
                if (iconButton.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    (iconButton.Tag as MapMonitorInfoCameraModel).XPosition = percentTop;
                }
                else if (iconButton.Tag.GetType() == typeof(MapIconDataModel))
                {
                    (iconButton.Tag as MapIconDataModel).MapXPosition = percentTop;
                }
            }
            if (isAdjustY)
            {
                Canvas.SetTop(iconButton, vertical);
                int percentTop;
                int percentLeft;
                // Only the y output is used here; horizon may still be 0 when only the vertical
                // edge was crossed.
                this.MeasurePercentageCordinate(out percentTop, out percentLeft, vertical + iconButton.ActualHeight / 2, horizon, canvas.Width, canvas.Height);
                if (iconButton.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    (iconButton.Tag as MapMonitorInfoCameraModel).YPosition = percentLeft;
                }
                else if (iconButton.Tag.GetType() == typeof(MapIconDataModel))
                {
                    (iconButton.Tag as MapIconDataModel).MapYPosition = percentLeft;
                }
            }
          
        }

        /// <summary>
        /// マップ名称テキスト変更
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedItem != null)
            {
                // For a map that is not registered, RegistFlg 0, keeping the default name blocks
                // Set. Any other name, or any registered map, enables Set for admins.
                if (selectedItem.RegistFlg == 0)
                {
                    if (this.MapName.Text == DEFAULT_MAP_NAME)
                    {
                        this.SetButton.IsEnabled = false;
                    }
                    else
                    {
                        this.SetButton.IsEnabled = this.UpdateButtonCheck();
                    }

                }
                else
                {
                    this.SetButton.IsEnabled = this.UpdateButtonCheck();
                }
            }
        }

        /// <summary>
        /// マップ設定マップイメージボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapImageButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens without a selected map in the registered tree.
            if (TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>) == null)
            {
                return;
            }
            else
            {
                //ファイル選択ブラウザを起動
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.FileName = "";   //選択されているファイル名
                ofd.InitialDirectory = RegistryAssistant.Instance.SetData.MapOpenDialogDirectory; //前回選択したディレクトリ
                ofd.Filter = Properties.SettingMessageResource.MAP_SETTING_0003;
                try
                {
                    if (ofd.ShowDialog() == true)
                    {
                        // The file is loaded straight from its path. The following checks only
                        // decide whether it is accepted.
                        BitmapImage bmp = new BitmapImage(new Uri(ofd.FileName, UriKind.RelativeOrAbsolute));

                        //アップロードを許可するファイルのフォーマットを確認
                        try
                        {
                            var fileInfo = new FileInfo(ofd.FileName);
                            var extension = fileInfo.Extension;
                            byte[] imageByte = null;
                            // Only the extensions .PNG, .BMP and .JPG are accepted, compared
                            // without regard to case; any other extension, .JPEG included, leaves
                            // imageByte null and shows the read error.
                            if (extension.ToUpper() == ".PNG")
                            {
                                imageByte = ImageAssistant.ConvertBitmapImageToBytes(bmp, ImageAssistant.ConvertImageFormat.PNG);
                            }
                            if (extension.ToUpper() == ".BMP")
                            {
                                imageByte = ImageAssistant.ConvertBitmapImageToBytes(bmp, ImageAssistant.ConvertImageFormat.BMP);
                            }
                            if (extension.ToUpper() == ".JPG")
                            {
                                imageByte = ImageAssistant.ConvertBitmapImageToBytes(bmp, ImageAssistant.ConvertImageFormat.JPG);
                            }
                            if (imageByte == null)
                            {
                                System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NOT_READ, Properties.SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                                                System.Windows.MessageBoxButton.OK,
                                                                System.Windows.MessageBoxImage.Exclamation,
                                                                System.Windows.MessageBoxResult.OK,
                                                                System.Windows.MessageBoxOptions.None);
                                return;
                            }
                            else
                            {
                                // The encoded bytes are decoded once more with OnLoad caching, so
                                // an image that cannot be read back ends in the catch and the same
                                // error message.
                                using (MemoryStream stream = new MemoryStream(imageByte))
                                {
                                    BitmapImage bmpImage = new BitmapImage();
                                    bmpImage.BeginInit();
                                    bmpImage.StreamSource = stream;
                                    bmpImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bmpImage.EndInit();
                                    bmpImage.Freeze();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NOT_READ,
                                                            Properties.SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                                            System.Windows.MessageBoxButton.OK,
                                                            System.Windows.MessageBoxImage.Exclamation,
                                                            System.Windows.MessageBoxResult.OK,
                                                            System.Windows.MessageBoxOptions.None);
                            return;
                        }

                        // Once accepted, the image replaces the map background, the canvas becomes
                        // usable for an added map, and the canvas is resized to the image's aspect
                        // ratio.
                        this.MapImage.Source = bmp;
                        this.MapCanvas.IsEnabled = true;
                        this.SetMapCanvasSize(bmp.Width, bmp.Height);
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NOT_READ,
                                                    Properties.SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                                    System.Windows.MessageBoxButton.OK,
                                                    System.Windows.MessageBoxImage.Exclamation,
                                                    System.Windows.MessageBoxResult.OK,
                                                    System.Windows.MessageBoxOptions.None);
                }

                //ファイル選択ブラウザで選択したディレクトリを記憶
                if (ofd.FileName.Length > 0 && ofd.FileName.Length < 260)
                {
                    // The folder is remembered for the next dialog when a path was chosen and is
                    // shorter than 260 characters. Returns inside the try skip this, so a
                    // cancelled dialog or a rejected file leaves the stored folder unchanged.
                    RegistryAssistant.Instance.SetData.MapOpenDialogDirectory = Path.GetDirectoryName(ofd.FileName);
                }
            }
        }

        /// <summary>
        /// Upを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_Up(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                // Each of the eight direction handlers works the same way: on a camera icon it
                // stores the direction code in the model, so it is saved, and turns the icon to
                // the matching angle. Map-link icons ignore these commands.
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_UP;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// UpRightを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_UpRight(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_UPPER_RIGHT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }
        /// <summary>
        /// Rightを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_Right(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_RIGHT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// DownRightを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_DownRight(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_LOWER_RIGHT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// Downを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_Down(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_DOWN;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// DownLeftを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_DownLeft(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_LOWER_LEFT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// Leftを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_Left(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_LEFT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// UpLeftを選択
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_UpLeft(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                {
                    MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
                    camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_UPPER_LEFT;
                    iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
                }
            }
        }

        /// <summary>
        /// アイコン取込マップイメージボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_ImportIcon(object sender, RoutedEventArgs e)
        {
            // カメラごとのアイコンを選択した時のみ実行可能
            IconButton iconBtn = sender as IconButton;
            if (iconBtn == null)
            {
                return;
            }
            // Custom images apply only to camera icons.
            if (iconBtn.Tag.GetType() != typeof(MapMonitorInfoCameraModel))
            {
                return;
            }

             // ファイル選択ブラウザを起動
             OpenFileDialog ofd = new OpenFileDialog();
            ofd.FileName = "";   // 選択されているファイル名
            ofd.InitialDirectory = RegistryAssistant.Instance.SetData.MapIconOpenDialogDirectory; // 前回選択したディレクトリ
            ofd.Filter = Properties.SettingMessageResource.MAP_SETTING_0002;

            MapMonitorInfoCameraModel camPos = iconBtn.Tag as MapMonitorInfoCameraModel;
            try
            {
                if (ofd.ShowDialog() == true)
                {
                    // ファイル選択ブラウザで選択したディレクトリを記憶
                    if (ofd.FileName.Length > 3 && ofd.FileName.Length < 260)
                    {
                        // The folder is kept only for paths longer than 3 and shorter than 260
                        // characters.
                        RegistryAssistant.Instance.SetData.MapIconOpenDialogDirectory = Path.GetDirectoryName(ofd.FileName);
                    }
                    var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                    // The image is used only for an icon placed on the canvas while a map is
                    // selected.
                    if (iconBtn.Parent != null && selectedItem != null)
                    {
                        BitmapImage icon = new BitmapImage(new Uri(ofd.FileName, UriKind.RelativeOrAbsolute));
                        // An image is refused only when both sides are under 16 pixels or both are
                        // over 128 pixels. A 10×200 image passes this check.
                        if ((icon.PixelHeight < 16 && icon.PixelWidth < 16) ||
                            (128 < icon.PixelHeight && 128 < icon.PixelWidth))
                        {
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NOT_READ,
                                Properties.SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Exclamation,
                            System.Windows.MessageBoxResult.OK,
                            System.Windows.MessageBoxOptions.None);
                            return;
                        }
                        // The icon shows the custom image and the model keeps it as PNG bytes,
                        // which SetButton_Click saves because the icon now reports IsOriginal.
                        iconBtn.SetIcon(icon, true);
                        camPos.IconImage = ImageAssistant.ConvertBitmapImageToBytes(icon, ImageAssistant.ConvertImageFormat.PNG);
                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                    return;
                }
            }
            catch (OutOfMemoryException)
            {
            }
            // After an import, direction change is disabled and the direction reset to Down, the
            // same state GetMapCameraIcon gives icons that already have a custom image.
            iconBtn.IconChange.IsEnabled = false;
            camPos.CameraIcon = (int)IconDerection.ICON_CAMERA_DOWN;
            iconBtn.IconAngle = IconButton.GetAngle((IconDerection)camPos.CameraIcon);
        }
        /// <summary>
        /// アイコン削除マップイメージボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconBtn_DeleteIcon(object sender, RoutedEventArgs e)
        {
            IconButton iconBtn = sender as IconButton;
            if (iconBtn != null)
            {
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // Deleting from the icon's own command removes it from the canvas, from the map's
                // camera or link collection and from the placement list, and refreshes the counts,
                // the same as dragging it off the canvas.
                if (iconBtn.Parent != null && selectedItem != null)
                {
                    this.MapCanvas.Children.Remove(iconBtn);
                    var map = selectedItem.Parent == null ? selectedItem : selectedItem.Parent;
                    if (iconBtn.Tag.GetType() == typeof(MapMonitorInfoCameraModel))
                    {
                        MapMonitorInfoCameraModel cameraInfo = iconBtn.Tag as MapMonitorInfoCameraModel;
                        map.MapCameraData.Remove(cameraInfo);
                    }
                    else if (iconBtn.Tag.GetType() == typeof(MapIconDataModel))
                    {
                        MapIconDataModel iconInfo = iconBtn.Tag as MapIconDataModel;
                        map.MapIconData.Remove(iconInfo);
                    }
                    this.CameraCountText.Text = map.MapCameraData.Count.ToString();
                    this.MapCountText.Text = map.MapIconData.Count.ToString();

                    ListBoxItem targetListItem = null;
                    foreach (ListBoxItem item in MapPlacementList.Items)
                    {
                        if (item.Tag == iconBtn.Tag)
                        {
                            targetListItem = item;
                            break;
                        }
                    }
                    MapPlacementList.Items.Remove(targetListItem);
                }
            }
        }

        /// <summary>
        /// コンテキストオープンイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {

            AsmTreeViewModel selectedItem = GetSelectedMap();
            if (selectedItem != null)
            {
                this.IconSize100.IsChecked = false;
                this.IconSize090.IsChecked = false;
                this.IconSize080.IsChecked = false;
                this.IconSize070.IsChecked = false;
                this.IconSize060.IsChecked = false;
                this.IconSize050.IsChecked = false;
                this.IconSize045.IsChecked = false;
                this.IconSize040.IsChecked = false;
                this.IconSize035.IsChecked = false;
                this.IconSize030.IsChecked = false;
                this.IconSize025.IsChecked = false;
                // The scale is matched by exact double equality with the values IconSize_Checked
                // writes. Any other stored scale checks 100% in the menu without changing the
                // map's scale.
                if (selectedItem.MapCameraScale == 0.25)
				{
					this.IconSize025.IsChecked = true;
                }
                else if (selectedItem.MapCameraScale == 0.3)
				{
					this.IconSize030.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.35)
				{
					this.IconSize035.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.4)
				{
					this.IconSize040.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.45)
				{
					this.IconSize045.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.5)
				{
					this.IconSize050.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.6)
				{
					this.IconSize060.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.7)
				{
					this.IconSize070.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.8)
				{
					this.IconSize080.IsChecked = true;
				}
                else if (selectedItem.MapCameraScale == 0.9)
				{
					this.IconSize090.IsChecked = true;
				}
				else
				{
					this.IconSize100.IsChecked = true;
				}
                // The map size handlers are detached while the radio states are synced, so that
                // showing the current zoom does not run MapSize_Checked and scroll the view.
                this.MapSize300.Checked -= this.MapSize_Checked;
                this.MapSize200.Checked -= this.MapSize_Checked;
                this.MapSize100.Checked -= this.MapSize_Checked;
                this.MapSize300.IsChecked = false;
                this.MapSize200.IsChecked = false;
                this.MapSize100.IsChecked = false;
                if (MapScale.ScaleX == 3d)
				{
					this.MapSize300.IsChecked = true;
                }
                else if (MapScale.ScaleX == 2d)
				{
					this.MapSize200.IsChecked = true;
				}
				else
				{
					this.MapSize100.IsChecked = true;
				}
                this.MapSize300.Checked += this.MapSize_Checked;
                this.MapSize200.Checked += this.MapSize_Checked;
                this.MapSize100.Checked += this.MapSize_Checked;
            }
        }

        /// <summary>
        /// アイコンサイズ変更チェックイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void IconSize_Checked(object sender, RoutedEventArgs e)
        {
            AsmTreeViewModel selectedItem = GetSelectedMap();
            if (selectedItem != null)
            {
                // The chosen scale is stored on the selected root map and saved with it as
                // CameraScale.
                if (sender == this.IconSize100)
                {
                    selectedItem.MapCameraScale = 1.0;
                }
                else if (sender == this.IconSize090)
                {
                    selectedItem.MapCameraScale = 0.9;
                }
                else if (sender == this.IconSize080)
                {
                    selectedItem.MapCameraScale = 0.8;
                }
                else if (sender == this.IconSize070)
                {
                    selectedItem.MapCameraScale = 0.7;
                }
                else if (sender == this.IconSize060)
                {
                    selectedItem.MapCameraScale = 0.6;
                }
                else if (sender == this.IconSize050)
                {
                    selectedItem.MapCameraScale = 0.5;
                }
                else if (sender == this.IconSize045)
                {
                    selectedItem.MapCameraScale = 0.45;
                }
                else if (sender == this.IconSize040)
                {
                    selectedItem.MapCameraScale = 0.4;
                }
                else if (sender == this.IconSize035)
                {
                    selectedItem.MapCameraScale = 0.35;
                }
                else if (sender == this.IconSize030)
                {
                    selectedItem.MapCameraScale = 0.3;
                }
                else if (sender == this.IconSize025)
                {
                    selectedItem.MapCameraScale = 0.25;
                }
                // Only camera icons are rescaled. Map-link icons, whose Tag is MapIconDataModel,
                // keep their size.
                foreach (var item in MapCanvas.Children)
                {
                    var iconBtn = item as IconButton;
                    if (iconBtn != null && iconBtn.Tag is  MapIconDataModel)
                    {
                        // マップアイコンは変更なし
                        continue;
                    }
                    if (iconBtn != null)
                    {
                        iconBtn.IconScale = selectedItem.MapCameraScale;
                    }
                }
            }
        }

        /// <summary>
        /// マップサイズ変更チェックイベント
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapSize_Checked(object sender, RoutedEventArgs e)
        {
            AsmTreeViewModel selectedItem = GetSelectedMap();

            double xValue = 0;
            double yValue = 0;
            // The centre of the visible area is converted to unscaled map coordinates. When the
            // content is smaller than the viewport, the content centre is used instead.
            if (this.MapScrollViewer.ViewportWidth < this.MapScrollViewer.ExtentWidth)
            {
                xValue = (this.MapScrollViewer.HorizontalOffset + this.MapScrollViewer.ViewportWidth / 2) / MapScale.ScaleX;
            }
            else
            {
                xValue = (this.MapScrollViewer.HorizontalOffset + this.MapScrollViewer.ExtentWidth / 2) / MapScale.ScaleX;
            }
            if (this.MapScrollViewer.ViewportHeight < this.MapScrollViewer.ExtentHeight)
            {
                yValue = (this.MapScrollViewer.VerticalOffset + this.MapScrollViewer.ViewportHeight / 2) / MapScale.ScaleY;
            }
            else
            {
                yValue = (this.MapScrollViewer.VerticalOffset + this.MapScrollViewer.ExtentHeight / 2) / MapScale.ScaleY;
            }
            // Nothing changes without a selected map; the centre computed above is then unused.
            if (selectedItem != null)
            {
                if (sender == this.MapSize300)
                {
                    MapScale.ScaleX = 3d;
                    MapScale.ScaleY = 3d;
                    this.MapScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.MapScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                    // The same map point is centred again at the new scale. Example: offset 0,
                    // viewport 400, extent 960, scale 1 gives xValue 200; at 300% the target
                    // offset is 600 - 200 = 400.
                    double tmpOffsetX = xValue * MapScale.ScaleX;
                    double tmpOffsetY = yValue * MapScale.ScaleY;
                    double NewoffsetX = tmpOffsetX - this.MapScrollViewer.ViewportWidth / 2;
                    double NewoffsetY = tmpOffsetY - this.MapScrollViewer.ViewportHeight / 2;
                    // Scrolling is queued at Loaded priority so it runs after layout has applied
                    // the new scale and the extent covers the target offset.
                    this.MapScrollViewer.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.MapScrollViewer.ScrollToHorizontalOffset(NewoffsetX);
                        this.MapScrollViewer.ScrollToVerticalOffset(NewoffsetY);
                    }), DispatcherPriority.Loaded);
                }
                else if (sender == this.MapSize200)
                {
                    MapScale.ScaleX = 2d;
                    MapScale.ScaleY = 2d;
                    this.MapScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.MapScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                    double tmpOffsetX = xValue * MapScale.ScaleX;
                    double tmpOffsetY = yValue * MapScale.ScaleY;
                    double NewoffsetX = tmpOffsetX - this.MapScrollViewer.ViewportWidth / 2;
                    double NewoffsetY = tmpOffsetY - this.MapScrollViewer.ViewportHeight / 2;
                    this.MapScrollViewer.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.MapScrollViewer.ScrollToHorizontalOffset(NewoffsetX);
                        this.MapScrollViewer.ScrollToVerticalOffset(NewoffsetY);
                    }), DispatcherPriority.Loaded);
                }
                else if (sender == this.MapSize100)
                {
                    // At 100% the map fits the view, so scroll bars are disabled and no offset is
                    // kept.
                    MapScale.ScaleX = 1d;
                    MapScale.ScaleY = 1d;
                    this.MapScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    this.MapScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                }
            }
        }
        #region マップスクロール

        /// <summary>
        /// マップをスクロールする
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Panning stores the start point and the current offsets, then captures the mouse so
            // moves and release still arrive when the pointer leaves the grid.
            this._startPos = e.GetPosition(this.MapScrollViewer);
            this._horizonOffset = this.MapScrollViewer.HorizontalOffset;
            this._verticalOffset = this.MapScrollViewer.VerticalOffset;
            (sender as UIElement).MouseMove += MapGrid_MouseMove;
            (sender as UIElement).MouseLeftButtonUp += MapGrid_MouseLeftButtonUp;
            (sender as UIElement).CaptureMouse();
        }

        /// <summary>
        /// マップ移動時処理
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapGrid_MouseMove(object sender, MouseEventArgs e)
        {
            Point endPos = e.GetPosition(this.MapScrollViewer);
            // The view moves against the pointer. Example: starting at offset 100 and dragging 30
            // pixels right gives 100 - 30 = 70, so the map follows the hand.
            MapScrollViewer.ScrollToHorizontalOffset(this._horizonOffset - (endPos - this._startPos).X);
            MapScrollViewer.ScrollToVerticalOffset(this._verticalOffset - (endPos - this._startPos).Y);
        }

        /// <summary>
        /// 左クリック離した時にドラッグを終了する
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as UIElement).MouseMove -= MapGrid_MouseMove;
            (sender as UIElement).MouseLeftButtonUp -= MapGrid_MouseLeftButtonUp;
            (sender as UIElement).ReleaseMouseCapture();
        }
        #endregion



        /// <summary>
        /// 配置状態リストをクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void MapPlacementList_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // e.Source is the clicked list item only when the click lands on an item. Its Tag is
            // the same model object the canvas icon holds, so the preview matches what clicking
            // the icon shows.
            ListBoxItem selectedListItem = e.Source as ListBoxItem;
            if (selectedListItem == null)
            {
                return;
            }

            //カメラ画像を更新
            MapMonitorInfoCameraModel camera = selectedListItem.Tag as MapMonitorInfoCameraModel;
            //マップ画像を更新
            MapIconDataModel icon = selectedListItem.Tag as MapIconDataModel;
            if (camera != null && camera.CameraId != 0 && camera.EquipmentId != 0)
            {
                CameraImageSet(camera.CameraId);
            }
            if (icon != null && icon.MapIconSeq != -1)
            {
                MapImageSet(icon.MapIconSeq);
            }
        }

        /// <summary>
        /// マップ設定ボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private async void SetButton_Click(object sender, RoutedEventArgs e)
        {
            // The database semaphore covers every validation and write. The finally block releases
            // it on each early return as well.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                AsmTreeViewModel selectedModel = GetSelectedMap();
                if (selectedModel != null)
                {
                    // Checks run in this order: name and detail format, a background image, then
                    // name uniqueness among the other root maps. The first failure shows its
                    // message and nothing is saved.
                    if (!this.CheckCameraGroupInfo())
                    {
                        System.Windows.MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001,
                                            "",
                                            System.Windows.MessageBoxButton.OK,
                                            System.Windows.MessageBoxImage.Exclamation,
                                            System.Windows.MessageBoxResult.OK,
                                            System.Windows.MessageBoxOptions.None);
                        return;
                    }
                    if (this.MapImage.Source == null)
                    {
                        System.Windows.MessageBox.Show(Properties.SettingMessageResource.MAP_SETTING_0001,
                                                        "",
                                                        System.Windows.MessageBoxButton.OK,
                                                        System.Windows.MessageBoxImage.Exclamation,
                                                        System.Windows.MessageBoxResult.OK,
                                                        System.Windows.MessageBoxOptions.None);
                        return;
                    }

                    if ((GetMapNameList(this.RegedMapTree.ItemsSource as IEnumerable<AsmTreeViewModel>, selectedModel)) > 0)
                    {
                        this.MapName.Background = _redBrush;
                        System.Windows.MessageBox.Show(Properties.Resources.TAB_SET_0005_0001,
                                                        "",
                                                        System.Windows.MessageBoxButton.OK,
                                                        System.Windows.MessageBoxImage.Exclamation,
                                                        System.Windows.MessageBoxResult.OK,
                                                        System.Windows.MessageBoxOptions.None);
                        return;
                    }
                    else
                    {
                        if (this.MapName.Background.Equals(this._redBrush))
                        {
                            this.MapName.Background = _baseBrush;
                        }
                    }
                    //DBの登録用のリストを取得
                    var map = selectedModel.Parent == null ? selectedModel : selectedModel.Parent;
                    // The form text is written into the tree model before the save, so the model
                    // and the database agree on the name.
                    map.Title = this.MapName.Text;
                    map.TitleDetail = this.MapDetail.Text;

                    AsmTreeViewModel selectModel = GetSelectedMap();
                    // The background is always sent as JPG bytes, whatever format was loaded. A
                    // failed conversion also ends new-map editing.
                    byte[] imageByte = ImageAssistant.ConvertBitmapImageToBytes((BitmapImage)this.MapImage.Source, ImageAssistant.ConvertImageFormat.JPG);
                    if (imageByte == null)
                    {
                        System.Windows.MessageBox.Show(Properties.SettingMessageResource.MAP_SETTING_0004,
                                                        Properties.SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR,
                                                        System.Windows.MessageBoxButton.OK,
                                                        System.Windows.MessageBoxImage.Exclamation,
                                                        System.Windows.MessageBoxResult.OK,
                                                        System.Windows.MessageBoxOptions.None);
                        this._newItemEditFlg = false;
                        return;
                    }
                    // MapSeq -1 comes from an unsaved placeholder and selects AddMapSetting below.
                    // Any other ID is updated through UpdateMapSetting as a one-item list.
                    MapSettingModel mapSettingInfo = new MapSettingModel()
                    {
                        MapSeq = selectModel.MapID,
                        MapName = selectModel.Title,
                        MapImage = imageByte,
                        MapDetail = selectModel.TitleDetail,
                        CameraScale = selectModel.MapCameraScale,
                        MapOrder = selectModel.MapOrder
                    };

                    foreach (MapMonitorInfoCameraModel camera in selectModel.MapCameraData)
                    {
                        bool isOriginal = false;
                        // The canvas icon whose Tag is this camera model supplies IsOriginal. The
                        // custom image bytes are sent only for icons that show a custom image, and
                        // null otherwise.
                        foreach (IconButton item in MapCanvas.Children)
                        {
                            if (camera == item.Tag)
                            {
                                isOriginal = item.IsOriginal;
                            }
                        }
                        
                        // Coordinates are sent on the same 0 to 10000 scale used to place icons
                        // when a map loads.
                        CameraSettingInfoModel cameraSettingInfo = new CameraSettingInfoModel()
                        {
                            CameraArrangeSeq = camera.CameraArrangeSeq,
                            OriginCameraId = camera.CameraId,
                            CameraXCoordinates = camera.XPosition,
                            CameraYCoordinates = camera.YPosition,
                            CameraIconStatus = camera.CameraIcon,
                            CameraIconFilePath = "",
                            CameraIconImage = isOriginal ? camera.IconImage : null
                        };
                        mapSettingInfo.CameraSettingInfoCollection.Add(cameraSettingInfo);
                    }
                    foreach (MapIconDataModel icon in selectModel.MapIconData)
                    {
                        MapSettingInfoModel iconInfo = new MapSettingInfoModel()
                        {
                            OriginMapSeq = icon.MapIconSeq,
                            MapXCoordinates = icon.MapXPosition,
                            MapYCoordinates = icon.MapYPosition,
                            MapIconStatus = icon.MapIcon,
                        };
                        mapSettingInfo.MapSettingInfoCollection.Add(iconInfo);
                    }

                    // 新規マップは追加、既存マップは更新
                    if (mapSettingInfo.MapSeq == -1)
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.AddMapSetting(mapSettingInfo);
                    }
                    else
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.UpdateMapSetting(new List<MapSettingModel>() { mapSettingInfo });
                    }
                }
                // The order of the tree is saved even when no map was selected, which is how a
                // Sort result gets stored. InitializeSetting then rebuilds all trees from the
                // stored data.
                this.SetMapOrder();
                this._newItemEditFlg = false;
                this.InitializeSetting();
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Map);
                MasterWindow._dbUnsyncFlg = true;
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// マップキャンセルボタンクリック
        /// </summary>
        /// <param name="sender">ソース</param>
        /// <param name="e">イベント</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The editing flag is cleared before the rebuild so the new tree's selection events
            // are not suppressed. The rebuild replaces the tree items, so unsaved edits and a new
            // placeholder are gone.
            this._newItemEditFlg = false;
            this.InitializeSetting();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void InitializeSetting()
        {
            this.RegedMapTree.IsEnabled = true;
            // The tree is unbound before the form is reset and bound again at the end to a newly
            // built map collection, so no item from before the reset stays in it.
            this.RegedMapTree.ItemsSource = null;
            this.MapFilter.IsEnabled = true;
            this.MapFilter.Text = null;
            this.btnDelMap.IsEnabled = false;
            this.DeviceTreeArea.IsEnabled = false;
            this.EqRbtn.IsChecked = false;
            this.FolderRbtn.IsChecked = false;
            this.MapRbtn.IsChecked = false;
            this.TargetEqTree.ItemsSource = null;
            this.TargetFolderTree.ItemsSource = null;
            this.TargetMapTree.ItemsSource = null;
            this.MapSettingArea.IsEnabled = false;
            this.MapName.Text = null;
            this.MapDetail.Text = null;
            this.MapImage.Source = null;
            this.MapName.Background = _baseBrush;
            this.MapDetail.Background = _baseBrush;
            this.MapCanvas.Children.Clear();
            this.MapPlacementList.Items.Clear();
            this.SetButton.IsEnabled = false;
            this.CancelButton.IsEnabled = false;
            this.PreviewArea.IsEnabled = false;
            this.PreviewImage.Source = null;
            this.RegistCountArea.Visibility = Visibility.Hidden;
            this.RegedMapTree.ItemsSource = TreeViewItemAssistant.GetMapTreeViewItems(ResourceAssistant.GetMiddleFontSize(), null, null, true, false);
            // Add stays disabled once the number of maps reaches MAX_MAP_LIST.
            if (this.RegedMapTree.Items.Count >= this.MAX_MAP_LIST)
            {
                this.btnAddMap.IsEnabled = false;
            }
            else
            {
                this.btnAddMap.IsEnabled = true;
            }
            // Camera, recorder and dummy equipment appear in both device trees, one built with
            // false and one with true as the second argument. Clicking a node in either calls
            // TargetDeviceItem_MouseDown.
            List<DBEquipmentType> targetType = new List<DBEquipmentType> { DBEquipmentType.EquipCamera, DBEquipmentType.EquipRecorder, DBEquipmentType.EquipDummy };
            this.TargetEqTree.ItemsSource = TreeViewItemAssistant.GetDeviceTreeViewItems(targetType, false, ResourceAssistant.GetSmallFontSize(), this.TargetDeviceItem_MouseDown, null, null, null, true);
            this.TargetFolderTree.ItemsSource = TreeViewItemAssistant.GetDeviceTreeViewItems(targetType, true, ResourceAssistant.GetSmallFontSize(), this.TargetDeviceItem_MouseDown, null, null, null, true);
            this.TargetMapTree.ItemsSource = TreeViewItemAssistant.GetMapTreeViewItems(ResourceAssistant.GetSmallFontSize(), this.TargetMapItem_MouseDown, null, false, false);
            this.MapCanvas.IsEnabled = true;
            this.SortBtn.IsEnabled = true;
            this.SortBtn.Content = new MahApps.Metro.IconPacks.PackIconMaterial() { Kind = MahApps.Metro.IconPacks.PackIconMaterialKind.SortAscending };
            this.SortBtn.ToolTip = Properties.SettingResource.ASCENDING_ORDER_TOOLTIP;
            _isOrderBy = false;
            // The tooltip constants are multiplied by 1000 because ToolTipService takes
            // milliseconds.
            ToolTipService.SetInitialShowDelay(this.SortBtn, ConstantManager.Instance.GetAsInt("SystemTooltipInitialShowDelay") * 1000);
            ToolTipService.SetShowDuration(this.SortBtn, ConstantManager.Instance.GetAsInt("SystemTooltipShowDuration") * 1000);
            // The reload flag is turned back on here as well, in case a drag ended without doing
            // so.
            _isSelectedChangedUpdateImageFlg = true;
        }
        /// <summary>
        /// 設定内容の更新チェック
        /// </summary>
        private bool UpdateButtonCheck()
        {
            UserDataModel userInfo = null;
            // Admin rights are looked up again on every call, using the logged-on user's sequence
            // number. The result is true only when AdminFlag is not 0.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);

            if (userInfo.AdminFlag == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// カメラアイコンの画像取得
        /// </summary>
        /// <param name="mapCameraID">カメラアイコンのシーケンスID</param>
        /// <param name="pantiltType">パンチルトタイプ</param>
        /// <param name="state">アイコン状態</param>
        /// <param name="isOriginal">オリジナルかどうか</param>
        /// <returns>カメラアイコンの画像</returns>
        private BitmapImage GetMapCameraImage(int mapCameraID, int pantiltType, int state, out bool isOriginal)
        {
            BitmapImage image = null;
            byte[] bt = null;
            isOriginal = false;
            // A custom icon stored for this camera arrangement is preferred and sets isOriginal.
            // Otherwise the default icon file for the pan-tilt type and state is loaded, and a
            // failure there is logged and returns null.
            if (mapCameraID != (int)EvenType.NEW_REGIST && ASDBRemoteObjectManager.Instance.ASDB.GetIconImage(mapCameraID, out bt) == (int)ASDBErrCode.NO_ERR)
            {
                image = ImageAssistant.ConvertBytesToBitmapImage(bt);
                isOriginal = true;
            }
            else
            {
                try
                {
                    image = new BitmapImage(new Uri(ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(pantiltType, state)));
                }
                catch (Exception ex)
                {
                    APLog.PrintEx(ASMConst.APLOG_LAYER_ID_ASM300_USERINTERFACELAYER, APLog.LogLevel.Error, "Error:" + ex);
                }
            }


            return image;
        }

        /// <summary>
        /// マップカメラアイコンボタン取得
        /// </summary>
        /// <param name="mapID">マップID</param>
        /// <param name="mapCamIDint">カメラアイコンのシーケンスID</param>
        /// <param name="cameraID">カメラID</param>
        /// <param name="cameraName">カメラ名</param>
        /// <param name="equipmentId">接続先装置に払い出されているシーケンスID</param>
        /// <param name="scale">倍率</param>
        /// <param name="IsOriginalIcon">オリジナルアイコンか</param>
        /// <returns>マップカメラボタン</returns>
        private IconButton GetMapCameraIcon(int mapID, int mapCamIDint, int cameraID, string cameraName, int equipmentId, double scale ,out bool IsOriginalIcon)
        {
            IconDerection iconDerection;
            // GetIcon picks the default direction from the camera's pan-tilt type. The new Tag
            // model records it, and the matching direction radio item is checked; icons with a
            // custom image always show Down.
            var iconButton = GetIcon(mapID, mapCamIDint, cameraID, cameraName, equipmentId, scale, out iconDerection, out IsOriginalIcon);
            iconButton.Tag = new MapMonitorInfoCameraModel()
            {
                CameraId = cameraID,
                CameraName = cameraName,
                CameraIcon = (int)iconDerection,
                EquipmentId = equipmentId
            };
            if (IsOriginalIcon)
            {
                iconButton.DownIcon.IsChecked = true;
            }
            else
            {
                switch (iconDerection)
                {
                    case IconDerection.ICON_CAMERA_UP:
                        iconButton.UpIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_DOWN:
                        iconButton.DownIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_LEFT:
                        iconButton.LeftIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_RIGHT:
                        iconButton.RightIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_UPPER_LEFT:
                        iconButton.Up_LeftIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_UPPER_RIGHT:
                        iconButton.Up_RightIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_LOWER_LEFT:
                        iconButton.Down_LeftIcon.IsChecked = true;
                        break;
                    case IconDerection.ICON_CAMERA_LOWER_RIGHT:
                        iconButton.Down_RightIcon.IsChecked = true;
                        break;
                    default:
                        break;
                }
            }
            return iconButton;
        }
        /// <summary>
        /// マップアイコンボタン取得
        /// </summary>
        /// <param name="mapID">マップID</param>
        /// <param name="originalMapID">配置先のマップID</param>
        /// <param name="mapName">マップ名</param>
        /// <param name="equipmentId">接続先装置に払い出されているシーケンスID</param>
        /// <param name="scale">倍率</param>
        /// <returns>マップアイコンボタン</returns>
        private IconButton GetMapIcon(int mapID,int originalMapID, string mapName, int equipmentId, double scale)
        {
            IconDerection iconDerection;
            bool isOriginal = false;
            // A map link has no camera, so -1 is passed as the camera ID; GetIcon then uses the
            // fixed map icon and angle 0.
            var iconButton = GetIcon(mapID, -1, -1, mapName, equipmentId, scale, out iconDerection, out isOriginal);
            iconButton.Tag = new MapIconDataModel()
            {
                MapIconSeq = originalMapID,
                ParentMapName = mapName
            };
            return iconButton;
        }

        /// <summary>
        /// マップアイコンボタン取得
        /// </summary>
        /// <param name="mapID">マップID</param>
        /// <param name="mapCamID">登録しているマップカメラ区別番号</param>
        /// <param name="cameraID">カメラID</param>
        /// <param name="cameraName">カメラ名</param>
        /// <param name="equipmentId">接続先装置に払い出されているシーケンスID</param>
        /// <param name="scale">倍率</param>
        /// <param name="derection">向き</param>
        /// <param name="IsOriginalIcon">オリジナルアイコン</param>
        /// <param name="angle">角度</param>
        /// <returns>アイコンボタン</returns>
        private IconButton GetIcon(int mapID, int mapCamID, int cameraID, string cameraName, int equipmentId, double scale, out IconDerection derection, out bool IsOriginalIcon, int angle = -1)
        {
            // The direction defaults to Down. It changes only when angle is -1 and the camera's
            // pan-tilt type maps to another direction.
            derection = IconDerection.ICON_CAMERA_DOWN;
            BitmapImage icon = null;
            BitmapImage redIcon = null;
            BitmapImage orangeIcon = null;
            IsOriginalIcon = false;
            bool isDummyOriginalIcon = false;
            if (cameraID != -1)
            {
                int pantiltType = 0;
                CameraModel cameraInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraID, ref cameraInfo);
                if (cameraInfo != null)
                {
                    pantiltType = cameraInfo.PanTiltType;
                    // The normal image decides IsOriginalIcon. The alarm and error images are
                    // loaded for the same camera, and their flags are discarded.
                    icon = GetMapCameraImage(mapCamID, pantiltType, (int)CameraIconState.NORMAL, out IsOriginalIcon);
                    redIcon = GetMapCameraImage(mapCamID, pantiltType, (int)CameraIconState.ALMOST_FULL, out isDummyOriginalIcon);
                    orangeIcon = GetMapCameraImage(mapCamID, pantiltType, (int)CameraIconState.ERROR, out isDummyOriginalIcon);
                    // Types in the first group face down at 0 degrees, the second group left at 90
                    // degrees, and type 12 up at 180 degrees. Any other pan-tilt type throws an
                    // exception.
                    if (angle == -1)
                    {
                        switch (pantiltType)
                        {
                            case 0:
                            case 1:
                            case 6:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 13:
                            case 17:
                            case 18:
                            case 20:
                            case 24:
                            case 30:
                            case 31:
                            case 32:
                            case 200:
                            case 201:
                                angle = 0;
                                derection = IconDerection.ICON_CAMERA_DOWN;
                                break;

                            case 2:
                            case 4:
                            case 5:
                            case 19:
                            case 25:
                                angle = 90;
                                derection = IconDerection.ICON_CAMERA_LEFT;
                                break;
                            case 12:
                                angle = 180;
                                derection = IconDerection.ICON_CAMERA_UP;
                                break;
                            default:
                                throw new Exception("パンチルト向きエラー");
                        }
                    }
                }
            }
            else
            {
                // Map-link icons always use the fixed map icon image and angle 0.
                angle = 0;
                icon = new BitmapImage(new Uri(ConstantManager.Instance.GetFileNameOfMapIconOnMap(), UriKind.RelativeOrAbsolute));
            }

            IconButton iconBtn = new IconButton()
            {
                MapID = mapID,
                CameraID = cameraID,
                AlarmIcon = redIcon,
                ErrorIcon = orangeIcon,
                IconAngle = angle,
                CameraName = cameraName,
                EquipmentId = equipmentId,
                IconScale = scale
            };
            // With a custom image the direction commands are disabled, because the image is shown
            // as supplied.
            iconBtn.SetIcon(icon, IsOriginalIcon);
            iconBtn.ChangeContextMenu(false);
            if (IsOriginalIcon)
            {
                iconBtn.IconChange.IsEnabled = false;
            }
            // Every icon gets the press handler that starts moving it and the context commands for
            // direction, custom image and delete. The name label stays collapsed until the icon is
            // placed.
            iconBtn.PreviewMouseLeftButtonDown += IconBtn_PreviewMouseLeftButtonDown;
            iconBtn.Up += IconBtn_Up;
            iconBtn.UpRight += IconBtn_UpRight;
            iconBtn.Right += IconBtn_Right;
            iconBtn.DownRight += IconBtn_DownRight;
            iconBtn.Down += IconBtn_Down;
            iconBtn.DownLeft += IconBtn_DownLeft;
            iconBtn.Left += IconBtn_Left;
            iconBtn.UpLeft += IconBtn_UpLeft;
            iconBtn.ImportIcon += IconBtn_ImportIcon;
            iconBtn.DeleteIcon += IconBtn_DeleteIcon;
            iconBtn.Text = cameraName;
            iconBtn.TextVisibility = Visibility.Collapsed;
            return iconBtn;
        }
        /// <summary>
        /// マップ設定画像セット
        /// </summary>
        /// <param name="mapID">マップIDn</param>
        private void SetMapImage(int mapID)
        {
            byte[] bt = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetMapImage(mapID, out bt);
            // An empty image from the database shows a load error and leaves the background empty,
            // so the canvas size is not recalculated.
            if (bt.Length != 0)
            {
                BitmapImage bmp = ImageAssistant.ConvertBytesToBitmapImage(bt);
                this.MapImage.Source = bmp;
                if (bmp != null)
                {
                    this.SetMapCanvasSize(bmp.Width, bmp.Height);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(Properties.SettingMessageResource.MAP_SETTING_0005,
                                                Properties.SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                                System.Windows.MessageBoxButton.OK,
                                                System.Windows.MessageBoxImage.Exclamation,
                                                System.Windows.MessageBoxResult.OK,
                                                System.Windows.MessageBoxOptions.None);
                this.MapImage.Source = null;
            }
        }
        /// <summary>
        /// マップキャンバスのサイズセット
        /// </summary>
        /// <param name="bmpWidth">マップの幅</param>
        /// <param name="bmpHeight">マップの高さ</param>
        private void SetMapCanvasSize(double bmpWidth, double bmpHeight)
        {
            int multiplier = 10000;
            // Each cost is the image area's minimum size divided by the image size, rounded to 4
            // decimals. The smaller cost marks the axis that limits the fit.
            double widthCost = Math.Round((MapImageArea.MinWidth * multiplier) / bmpWidth) / multiplier;
            double heightCost = Math.Round((MapImageArea.MinHeight * multiplier) / bmpHeight) / multiplier;

            // Example with MinWidth 480 and MinHeight 360 and an image of 1920×1080: widthCost
            // 0.25 is below heightCost 0.3333, maxWindowCost is 960 / 480 = 2, so the canvas
            // becomes 960 wide and 1080 × 0.25 × 2 = 540 high.
            if (widthCost < heightCost)
            {
                double maxWindowCost = Math.Round((960d * multiplier) / MapImageArea.MinWidth) / multiplier;
                this.MapCanvas.Width = MapImageArea.MinWidth * maxWindowCost;
                this.MapCanvas.Height = ((bmpHeight * widthCost) * maxWindowCost);
            }
            else
            {
                // For images that are relatively taller, the height is fitted to 720 and the width
                // follows the aspect ratio.
                double maxWindowCost = Math.Round((720d * multiplier) / MapImageArea.MinHeight) / multiplier;
                this.MapCanvas.Width = ((bmpWidth * heightCost) * maxWindowCost);
                this.MapCanvas.Height = MapImageArea.MinHeight * maxWindowCost;
            }
        }

        /// <summary>
        /// マップドラッグ&ドロップ移動
        /// </summary>
        /// <param name="iconBtn">アイコンボタン</param>
        private void StartDrag(IconButton iconBtn)
        {
            // The icon stops taking hit tests during the drag so the canvas under the pointer gets
            // the drag events; DragOver keeps the icon centred under the cursor. DoDragDrop blocks
            // until the drop or cancel.
            iconBtn.IsHitTestVisible = false;
            DragDrop.DoDragDrop(this, iconBtn, DragDropEffects.Move);
        }

        /// <summary>
        /// マップ上の座標（％）を求める
        /// </summary>
        /// <param name="x">横座標</param>
        /// <param name="y">縦座標</param>
        /// <param name="iconTop">アイコン上端</param>
        /// <param name="iconLeft">アイコン左端</param>
        /// <param name="canvasWidth">幅</param>
        /// <param name="canvasHeight">高さ</param>
        private void MeasurePercentageCordinate(out int x, out int y, double iconTop, double iconLeft, double canvasWidth, double canvasHeight)
        {
            // The point is scaled to millionths of the canvas size and then divided down to the 0
            // to 10000 scale. Example: 480 on a width of 960 gives 500000, 500000 / 100 = 5000,
            // and the remainder 0 adds 1, giving 5001.
            x = (int)Math.Round((iconLeft * 1000000 / canvasWidth));
            y = (int)Math.Round((iconTop * 1000000 / canvasHeight));
            int xSpareDigit = x % 100;
            int ySpareDigit = y % 100;
            x = x / 100;
            y = y / 100;
            // The remainder of a non-negative value is never below 0, so 1 is added for every
            // non-negative coordinate; only negative points with a nonzero remainder skip it.
            if (xSpareDigit >= 0)
            {
                x = x + 1;
            }
            if (ySpareDigit >= 0)
            {
                y = y + 1;
            }
        }

        /// <summary>
        /// 入力情報チェック
        /// </summary>
        /// <returns>チェック結果</returns>
        private bool CheckCameraGroupInfo()
        {
            bool result = true;
            // The map name must pass CheckStringName with a length of 1 to 16. A failing field
            // turns red, and a field that passes loses a red background left from an earlier
            // check.
            CheckStringName checkCgName = new CheckStringName(this.MapName.Text, 1, 16);
            if (!checkCgName.CheckInputData())
            {
                result = false;
                this.MapName.Background = _redBrush;
            }
            else
            {
                if (this.MapName.Background.Equals(this._redBrush))
                {
                    this.MapName.Background = _baseBrush;
                }
            }
            // The detail is optional: empty text always passes, and non-empty text must pass
            // CheckStringName with a length of 1 to 64.
            if (string.IsNullOrEmpty(this.MapDetail.Text))
            {
                if (this.MapDetail.Background.Equals(this._redBrush))
                {
                    this.MapDetail.Background = _baseBrush;
                }
            }
            else
            {
                CheckStringName checkCgNameDetail = new CheckStringName(this.MapDetail.Text, 1, 64);
                if (!checkCgNameDetail.CheckInputData())
                {
                    result = false;
                    this.MapDetail.Background = _redBrush;
                }
                else
                {
                    if (this.MapDetail.Background.Equals(this._redBrush))
                    {
                        this.MapDetail.Background = _baseBrush;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 同名マップ数取得
        /// </summary>
        /// <param name="items">マップ名リスト</param>
        /// <param name="selectedNode">選択ノード</param>
        /// <returns>同名マップ数</returns>
        private int GetMapNameList(IEnumerable<AsmTreeViewModel> items ,AsmTreeViewModel selectedNode)
        {
            var nameList = 0;
            // Only the root items of the given collection are compared, and the map being saved is
            // skipped by reference. A result above 0 means the typed name is already used by
            // another map.
            foreach (var item in items)
            {
                if(selectedNode != item)
                {
                    if ((item.Title) == this.MapName.Text)
                    {
                        nameList++;
                    }
                }
            }
            return nameList;
        }
        /// <summary>
        /// カメラ画像セット
        /// </summary>
        /// <param name="camID">カメラID</param>
        private async void CameraImageSet(int camID)
        {
            this.PreviewImage.Source = null;

            // All database lookups and the snapshot request run on a worker thread. Only the
            // preview update and the no-camera text are sent back to the UI thread.
            await Task.Run(()=>
            {
                // 認証情報取得
                CameraModel cameraData = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camID, ref cameraData);

                // 装置情報取得
                EquipmentModel equipInfo = null;
                if (cameraData != null) ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(cameraData.EquipmentId, ref equipInfo);

                // スナップショット取得
                System.Drawing.Bitmap bmp = null;
                if(equipInfo != null && cameraData != null)
                {
                    bmp = ImageAssistant.GetSnapshot(equipInfo, cameraData);
                }
                if (bmp != null)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoCameraText.Visibility = System.Windows.Visibility.Collapsed;
                        try
                        {
                            // 画像がある時はプレビューに表示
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
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoCameraText.Visibility = Visibility.Visible;
                    }));
                }
            });
        }

        /// <summary>
        /// マップ画像セット
        /// </summary>
        /// <param name="mapID">マップID</param>
        private void MapImageSet(int mapID)
        {
            byte[] bt = null;
            // Shows the map's stored image in the preview only, without changing the background
            // being edited.
            ASDBRemoteObjectManager.Instance.ASDB.GetMapImage(mapID, out bt);
            BitmapImage bmp = ImageAssistant.ConvertBytesToBitmapImage(bt);
            this.PreviewImage.Source = bmp;
        }

        /// <summary>
        /// 選択されたマップを取得
        /// </summary>
        /// <returns>選択されたマップ</returns>
        private AsmTreeViewModel GetSelectedMap()
        {
            AsmTreeViewModel selectedNode = null;
            // Returns the root map even when a child node is selected, and null when nothing is
            // selected.
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (selectedItem != null)
            {
                if(selectedItem.Parent == null)
                {
                    selectedNode = selectedItem;
                }
                else
                {
                    selectedNode = selectedItem.Parent;
                }
            }
            return selectedNode;
        }

        /// <summary>
        /// ドロップ可能なノードかどうか
        /// </summary>
        /// <param name="destination">ドロップ地点</param>
        /// <param name="droppedItem">ドロップされたアイテム</param>
        /// <returns>true:ドロップ可 false:ドロップ不可</returns>
        private bool CheckDropAllowsNode(AsmTreeViewModel destination, AsmTreeViewModel droppedItem)
        {
            // 渡し元ノードかどうか確認
            if (destination != null)
            {
                // Dropping a node on itself or on a child node is refused; a null destination,
                // meaning empty space, is allowed.
                if (destination == droppedItem)
                {
                    return false;
                }
                else
                {
                    // 並び替え先が大項目かどうか
                    if (destination.Parent != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 並び替え
        /// </summary>
        /// <param name="orderBy">昇降順フラグ</param>
        /// <param name="collection">並び替え対象コレクション</param>
        /// <returns>並び替え後コレクション</returns>
        private ObservableCollection<AsmTreeViewModel> Sort(bool orderBy, ObservableCollection<AsmTreeViewModel> collection)
        {
            ObservableCollection<AsmTreeViewModel> sortedList = new ObservableCollection<AsmTreeViewModel>();
            // The sort compares Title strings with the default comparer of OrderBy. Items with the
            // same title keep their earlier relative order.
            foreach (AsmTreeViewModel entry in orderBy ? collection.OrderBy(x => x.Title) : collection.OrderByDescending(x => x.Title))
            {
                sortedList.Add(entry);
            }
            return sortedList;
        }

        /// <summary>
        /// 並び順設定
        /// </summary>
        private void SetMapOrder()
        {
            // A new collection built the same way as the registered tree supplies each map's ID
            // and stored order, which are compared with the position of each item in the current
            // tree.
            ObservableCollection<AsmTreeViewModel> orgItems = TreeViewItemAssistant.GetMapTreeViewItems(ResourceAssistant.GetMiddleFontSize(), null, null, true, false);
            ObservableCollection<AsmTreeViewModel> newItems = this.RegedMapTree.ItemsSource as ObservableCollection<AsmTreeViewModel>;
            List<MapSettingModel> replaceItems = new List<MapSettingModel>();
            foreach (AsmTreeViewModel newItem in newItems)
            {
                foreach (AsmTreeViewModel orgItem in orgItems)
                {
                    // Items are matched by title, and only the first match is used; GetMapNameList
                    // keeps titles unique when saving. An item whose title has no match is left
                    // out of the update.
                    if (newItem.Title == orgItem.Title)
                    {
                        MapSettingModel replaceItem = new MapSettingModel()
                        {
                            MapSeq = orgItem.MapID,
                            MapOrder = newItems.IndexOf(newItem)
                        };
                        // Maps already at their position are skipped, so only changed orders are
                        // sent. Example: after swapping the first two of three maps, only those
                        // two are updated.
                        if (orgItem.MapOrder == replaceItem.MapOrder)
                        {
                            break;
                        }
                        replaceItems.Add(replaceItem);
                        break;
                    }
                }
            }
            // The order update is sent only when at least one map has moved.
            if (replaceItems.Count > 0)
            {
                ASDBRemoteObjectManager.Instance.ASDB.UpdateMapOrder(replaceItems);
            }
        }
        #endregion
    }
}
