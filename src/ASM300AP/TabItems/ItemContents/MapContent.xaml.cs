using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Content of the map tab: the registered maps and, for the selected map, its image with the camera icons placed on it.
    /// </summary>
    public partial class MapContent : UserControl
    {
        /// <summary>
        /// Positions of the icons are kept in ten-thousandths of the map size.
        /// </summary>
        public const double POSITION_SCALE = 10000d;

        /// <summary>
        /// A camera icon on the map was clicked.
        /// </summary>
        /// <param name="equipmentID">Equipment of the camera.</param>
        /// <param name="cameraID">The camera.</param>
        public delegate void MapCameraMouseUpEvent(int equipmentID, int cameraID);

        /// <summary>
        /// Why a camera icon is reset.
        /// </summary>
        public enum CamreIconResetType
        {
            /// <summary>The error mark is cleared.</summary>
            ErrorReset,
            /// <summary>The alarm mark is cleared.</summary>
            AlarmReset,
        }

        /// <summary>
        /// Holds only the icons of the map now shown, keyed by camera id. ShowMap empties and
        /// refills it on every map change.
        /// </summary>
        private readonly Dictionary<int, Button> _cameraIcons = new Dictionary<int, Button>();
        /// <summary>
        /// Outlives map changes, so a camera's error mark comes back when its icon is built again
        /// (see ShowMap). Entries are added for cameras whose icon is not on screen.
        /// </summary>
        private readonly HashSet<int> _errorCameras = new HashSet<int>();
        private readonly List<Button> _mapLinks = new List<Button>();
        private AsmTreeViewModel _shownMap;

        /// <summary>
        /// Creates the content and reads the maps.
        /// </summary>
        public MapContent()
        {
            InitializeComponent();
            IsMapShown = true;
            SetMapTree();
        }

        /// <summary>
        /// True while a map tab is open.
        /// </summary>
        public static bool IsMapShown { get; private set; }

        /// <summary>
        /// The main window.
        /// </summary>
        public MasterWindow Master { get; set; }

        /// <summary>
        /// A camera icon was clicked.
        /// </summary>
        public event MapCameraMouseUpEvent MapCameraMouseDown;

        /// <summary>
        /// An AUX output of a camera was operated from its icon.
        /// </summary>
        public event MasterWindow.MainApEquipmentAuxEventHandler CameraIconOperateAux;

        /// <summary>
        /// The error mark of a camera icon was reset by the user.
        /// </summary>
        public event MasterWindow.MainApEquipmentIconResetEventHandler CameraIconReset;

        /// <summary>
        /// Shows or clears the error mark of a camera's icon.
        /// </summary>
        public void SetErrAlarm(int cameraId, bool isError)
        {
            // The state is recorded even when the camera has no icon on the shown map. HashSet Add
            // and Remove make repeated calls harmless.
            if (isError)
            {
                _errorCameras.Add(cameraId);
            }
            else
            {
                _errorCameras.Remove(cameraId);
            }
            Button icon;
            if (_cameraIcons.TryGetValue(cameraId, out icon))
            {
                SetIconError(icon, isError);
            }
        }

        /// <summary>
        /// Shows or clears the error mark of the icons of all cameras of a piece of equipment.
        /// </summary>
        public void SetErrAlarmAll(int equipmentId, bool isError)
        {
            // Walks every map in the tree, not only the shown one. A camera placed on several maps
            // is visited once per map, which the idempotent SetErrAlarm tolerates.
            foreach (MapMonitorInfoCameraModel camera in GetMapCameras())
            {
                if (camera.EquipmentId == equipmentId)
                {
                    SetErrAlarm(camera.CameraId, isError);
                }
            }
        }

        /// <summary>
        /// Clears the mark of a camera's icon and of its tree item.
        /// </summary>
        public void ResetCameraIcon(int cameraId, CamreIconResetType type)
        {
            // Clears the map icon first, then every tree item of that camera at any depth.
            SetErrAlarm(cameraId, false);
            ResetTreeItem(MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId);
        }

        /// <summary>The tab started being dragged.</summary>
        public void ItemTabDragStarted(bool isSelected)
        {
        }

        /// <summary>The tab was dropped.</summary>
        public void ItemTabDragCompleted(bool isSelected)
        {
        }

        /// <summary>The window of the tab moved.</summary>
        public void ItemParentMoving()
        {
        }

        /// <summary>The window of the tab changed size: the icons are placed again.</summary>
        public void ItemParentSizing()
        {
            // Rebuilds the whole map, including a new read of its image from ASDB, so every icon
            // is placed again against the current canvas size.
            ShowMap(_shownMap);
        }

        /// <summary>The window of the tab changed scale.</summary>
        public void ItemParentScaling(double scale)
        {
            ShowMap(_shownMap);
        }

        /// <summary>The window of the tab is closing.</summary>
        public void ItemParentClosing()
        {
            // IsMapShown is static and shared by all instances, so closing any map tab sets it
            // false.
            IsMapShown = false;
        }

        /// <summary>
        /// The tab is closing.
        /// </summary>
        /// <param name="bMessageCheck">True when the user is to be asked (nothing to ask here).</param>
        /// <returns>True: the tab may close.</returns>
        public bool ItemTabClosing(bool bMessageCheck)
        {
            IsMapShown = false;
            return true;
        }

        /// <summary>
        /// Settings changed: the maps are read again when maps, devices or users changed.
        /// </summary>
        public void ItemSettingsChanged(SettingsType type)
        {
            if (type == SettingsType.Map || type == SettingsType.Device || type == SettingsType.User)
            {
                // The id is taken before SetMapTree replaces the tree items, because the old item
                // cannot be found in the new tree. -1 means no map was shown, and FindMap then
                // returns null.
                int mapId = _shownMap != null ? _shownMap.MapID : -1;
                SetMapTree();
                AsmTreeViewModel map = FindMap(MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, mapId);
                // When the map no longer exists, map is null and ShowMap clears the image and
                // icons.
                ShowMap(map);
            }
        }

        /// <summary>
        /// The tab was selected or unselected.
        /// </summary>
        public void ItemTabSelectedChange(object sender, RoutedEventArgs e)
        {
            // Fires only on selection and only while nothing is shown, so a map the user chose is
            // kept.
            if (e.RoutedEvent == System.Windows.Controls.Primitives.Selector.SelectedEvent && _shownMap == null)
            {
                var maps = MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>;
                if (maps != null)
                {
                    // Shows the first top-level map only; the break stops after it.
                    foreach (AsmTreeViewModel map in maps)
                    {
                        ShowMap(map);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Position of an icon on a canvas, from its position in ten-thousandths.
        /// </summary>
        /// <param name="x">Horizontal position in ten-thousandths.</param>
        /// <param name="y">Vertical position in ten-thousandths.</param>
        /// <param name="width">Canvas width.</param>
        /// <param name="height">Canvas height.</param>
        /// <returns>Left and top of the icon.</returns>
        public static Point GetIconPosition(int x, int y, double width, double height)
        {
            // x and y run from 0 to POSITION_SCALE. For example, x=5000 and y=2500 on an 800x600
            // canvas give (400, 150). Math.Round rounds halves to even by default.
            return new Point(Math.Round(x * width / POSITION_SCALE), Math.Round(y * height / POSITION_SCALE));
        }

        private void SetMapTree()
        {
            MapTreeView.ItemsSource = TreeViewItemAssistant.GetMapTreeViewItems(ResourceAssistant.GetMiddleFontSize(), MapItem_MouseDown, null, false, false);
        }

        private void MapItem_MouseDown(object sender, RoutedEventArgs e)
        {
            var item = sender as AsmTreeViewModel;
            if (item != null)
            {
                ShowMap(item);
            }
        }

        private void ShowMap(AsmTreeViewModel map)
        {
            // Old icons and links are taken off the canvas before the lists are cleared, otherwise
            // they would stay drawn with no reference left.
            foreach (Button icon in _cameraIcons.Values)
            {
                MapCanvas.Children.Remove(icon);
            }
            _cameraIcons.Clear();
            foreach (Button link in _mapLinks)
            {
                MapCanvas.Children.Remove(link);
            }
            _mapLinks.Clear();
            _shownMap = map;
            if (map == null)
            {
                MapImage.Source = null;
                return;
            }

            byte[] bytes = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetMapImage(map.MapID, out bytes);
            // A missing or empty image leaves the map blank but still places the icons.
            if (bytes != null && bytes.Length != 0)
            {
                BitmapImage bmp = ImageAssistant.ConvertBytesToBitmapImage(bytes);
                MapImage.Source = bmp;
                // The canvas takes the pixel size of the image before any icon is placed, because
                // PlaceIcon reads MapCanvas.Width and Height. When no bitmap results, the canvas
                // keeps its previous size.
                if (bmp != null)
                {
                    MapCanvas.Width = bmp.Width;
                    MapCanvas.Height = bmp.Height;
                }
            }
            else
            {
                MapImage.Source = null;
            }

            foreach (MapMonitorInfoCameraModel camera in map.MapCameraData)
            {
                Button icon = CreateCameraIcon(camera, map.MapCameraScale);
                PlaceIcon(icon, camera.XPosition, camera.YPosition);
                _cameraIcons[camera.CameraId] = icon;
                // Restores the error mark remembered in _errorCameras for this camera.
                SetIconError(icon, _errorCameras.Contains(camera.CameraId));
            }
            // the links to other maps placed on this map: a click opens the linked map
            foreach (MapIconDataModel link in map.MapIconData)
            {
                var button = new Button { Tag = link.MapIconSeq, ToolTip = link.ParentMapName, Padding = new Thickness(1) };
                button.Content = new Image { Source = new BitmapImage(new Uri(ConstantManager.Instance.GetFileNameOfMapIconOnMap())), Stretch = Stretch.None };
                button.Click += MapLink_Click;
                PlaceIcon(button, link.MapXPosition, link.MapYPosition);
                _mapLinks.Add(button);
            }
            APLog.Print("MapContent", APLog.LogLevel.Debug, "ShowMap() map=" + map.MapID + " cameras=" + _cameraIcons.Count);
        }

        private void PlaceIcon(Button icon, int x, int y)
        {
            // The icon is first put at the stored point itself, since its size is not yet known.
            Point position = GetIconPosition(x, y, MapCanvas.Width, MapCanvas.Height);
            Canvas.SetLeft(icon, position.X);
            Canvas.SetTop(icon, position.Y);
            MapCanvas.Children.Add(icon);
            // the stored point is the centre of the icon: shift it once the icon is laid out
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                // ActualWidth and ActualHeight stay 0 until layout has run. Loaded priority runs
                // this after layout, when they hold the real size.
                Canvas.SetLeft(icon, position.X - icon.ActualWidth / 2);
                Canvas.SetTop(icon, position.Y - icon.ActualHeight / 2);
            }));
        }

        private void MapLink_Click(object sender, RoutedEventArgs e)
        {
            // The Tag set in ShowMap is a boxed int. It is looked up with FindMap, which returns
            // null when nothing matches, and ShowMap then shows an empty map.
            ShowMap(FindMap(MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, (int)((Button)sender).Tag));
        }

        private Button CreateCameraIcon(MapMonitorInfoCameraModel camera, double scale)
        {
            // The Tag holds the camera model, which CameraIcon_Click reads back. The border keeps
            // a fixed thickness of 2 so that SetIconError changes only its colour and the icon
            // never changes size.
            var icon = new Button { Tag = camera, ToolTip = camera.CameraName, Padding = new Thickness(1), BorderThickness = new Thickness(2) };
            if (camera.IconImage != null && camera.IconImage.Length != 0)
            {
                BitmapImage image = ImageAssistant.ConvertBytesToBitmapImage(camera.IconImage);
                if (image != null)
                {
                    // An icon with its own image gets no int Tag on its Image, so an error shows
                    // only as the red border.
                    icon.Content = new Image { Source = image, Width = image.Width * scale, Height = image.Height * scale };
                }
            }
            else
            {
                // no image of its own: the state icon of its kind (fixed or pan-tilt), as the map settings page draws it
                CameraModel cameraInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camera.CameraId, ref cameraInfo);
                // Falls back to type 0 when the camera info cannot be read.
                int pantiltType = cameraInfo != null ? cameraInfo.PanTiltType : 0;
                BitmapImage image = StateIcon(pantiltType, CameraIconState.NORMAL);
                // The int Tag marks a state icon. SetIconError uses it to swap between the NORMAL
                // and ERROR images of the same kind.
                icon.Content = new Image { Source = image, Width = image.Width * scale, Height = image.Height * scale, Tag = pantiltType };
            }
            icon.Click += CameraIcon_Click;

            var menu = new ContextMenu();
            // Each handler captures this camera's model, so the menu always acts on the camera it
            // was built for.
            menu.Items.Add(CreateMenuItem(Properties.MainAPResource.MAP_CONTENT_AUX_ON, (s, e) => RaiseAux(camera, true)));
            menu.Items.Add(CreateMenuItem(Properties.MainAPResource.MAP_CONTENT_AUX_OFF, (s, e) => RaiseAux(camera, false)));
            menu.Items.Add(CreateMenuItem(Properties.MainAPResource.MAP_CONTENT_ICON_RESET, (s, e) =>
            {
                ResetCameraIcon(camera.CameraId, CamreIconResetType.ErrorReset);
                CameraIconReset?.Invoke(camera.CameraId);
            }));
            icon.ContextMenu = menu;
            return icon;
        }

        private static MenuItem CreateMenuItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            return item;
        }

        private void CameraIcon_Click(object sender, RoutedEventArgs e)
        {
            var camera = ((Button)sender).Tag as MapMonitorInfoCameraModel;
            if (camera != null)
            {
                MapCameraMouseDown?.Invoke(camera.EquipmentId, camera.CameraId);
            }
        }

        private void RaiseAux(MapMonitorInfoCameraModel camera, bool on)
        {
            CameraModel cameraInfo = null;
            EquipmentModel equipmentInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camera.CameraId, ref cameraInfo);
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref equipmentInfo);
            // Both lookups must succeed, or no AUX event is raised.
            if (cameraInfo == null || equipmentInfo == null)
            {
                return;
            }
            // the AUX terminal is the camera's terminal (channel) on its equipment; the operation type: true on/off, false external output
            var args = new MasterWindow.MainApEquipmentAuxEventArgs(cameraInfo.CameraName, cameraInfo.CameraId, cameraInfo.ChannelId,
                equipmentInfo.EquipmentName, equipmentInfo.EquipmentId, equipmentInfo.EquipmentType, cameraInfo.ChannelId, on);
            CameraIconOperateAux?.Invoke(this, args);
        }

        private static void SetIconError(Button icon, bool isError)
        {
            icon.BorderBrush = isError ? Brushes.Red : Brushes.Transparent;
            var image = icon.Content as Image;
            // Only state icons carry an int Tag. Icons with an image of their own keep their
            // picture.
            if (image != null && image.Tag is int)
            {
                image.Source = StateIcon((int)image.Tag, isError ? CameraIconState.ERROR : CameraIconState.NORMAL);
            }
        }

        private static BitmapImage StateIcon(int pantiltType, CameraIconState state)
        {
            return new BitmapImage(new Uri(ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(pantiltType, (int)state)));
        }

        private IEnumerable<MapMonitorInfoCameraModel> GetMapCameras()
        {
            var cameras = new List<MapMonitorInfoCameraModel>();
            AddMapCameras(MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameras);
            return cameras;
        }

        private static void AddMapCameras(IEnumerable<AsmTreeViewModel> items, List<MapMonitorInfoCameraModel> cameras)
        {
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if (item.MapCameraData != null)
                {
                    // Recurses into child items, so the cameras of every map in the tree are
                    // gathered.
                    cameras.AddRange((IEnumerable<MapMonitorInfoCameraModel>)item.MapCameraData);
                }
                AddMapCameras(item.Items, cameras);
            }
        }

        private static void ResetTreeItem(IEnumerable<AsmTreeViewModel> items, int cameraId)
        {
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if (item.CameraID == cameraId)
                {
                    item.IsError = false;
                }
                ResetTreeItem(item.Items, cameraId);
            }
        }

        private static AsmTreeViewModel FindMap(IEnumerable<AsmTreeViewModel> items, int mapId)
        {
            // A negative id never matches, so the search is skipped.
            if (items == null || mapId < 0)
            {
                return null;
            }
            // The search is depth-first and returns the first item whose MapID matches.
            foreach (AsmTreeViewModel item in items)
            {
                if (item.MapID == mapId)
                {
                    return item;
                }
                AsmTreeViewModel found = FindMap(item.Items, mapId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
