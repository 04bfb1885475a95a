/*
 * Builds the WPF tree models of the program from the remote database and works on trees already
 * built. Each Get…TreeViewItems method asks ASDBRemoteObjectManager for one kind of record, treats
 * a null answer as an empty list, and turns every record into an AsmTreeViewModel carrying its
 * IDs, font size, the four icons from ResourceAssistant and the mouse handlers. The shared node
 * builders (Folder, GroupNode, EquipmentNode, CameraNode) keep nodes of one kind alike across
 * trees. The other methods take a finished tree: Flatten walks it depth first for selection and
 * membership, Filter hides nodes for a search, and the hit-test and scroll helpers work on the
 * live TreeView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Builds the program's trees (devices, camera groups, sequences, maps, alarm categories and areas) from the
    /// database, and finds, searches and scrolls their nodes.
    /// </summary>
    public static class TreeViewItemAssistant
    {
        /// <summary>Number of the alarm areas of a device.</summary>
        public const int AREA_COUNT = 16;

        /// <summary>The alarm categories an alarm linkage can start from, by number.</summary>
        private static readonly string[] CATEGORY_NAMES = { "Terminal alarm", "Motion detection", "Command alarm", "Network error", "System error" };

        /// <summary>
        /// The device tree: the equipments of the given types with their cameras. With hierarchy, the equipments
        /// stand in one folder per type. childList tells per type whether the cameras are shown (all are when
        /// it is null); catalogList keeps only the equipments of the given model per type.
        /// </summary>
        public static ObservableCollection<AsmTreeViewModel> GetDeviceTreeViewItems(
            List<DBEquipmentType> types, bool hierarchy, double fontSize, MouseButtonEventHandler mouseButtonDown, MouseButtonEventHandler mouseButtonUp,
            Dictionary<DBEquipmentType, bool> childList, Dictionary<DBEquipmentType, string> catalogList, bool isExpanded)
        {
            // The handlers are wrapped once here, and every folder, equipment and camera node of
            // this tree shares the same two wrappers.
            RoutedEventHandler mouseDown = Routed(mouseButtonDown);
            RoutedEventHandler mouseUp = Routed(mouseButtonUp);
            var items = new ObservableCollection<AsmTreeViewModel>();
            // Distinct keeps a type listed twice from getting two folders or its equipments twice;
            // a null list gives an empty tree.
            foreach (DBEquipmentType type in (types ?? new List<DBEquipmentType>()).Distinct())
            {
                ObservableCollection<AsmTreeViewModel> target = items;
                if (hierarchy)
                {
                    // The type folder is added before its equipments are read, so a type with no
                    // equipment still shows an empty folder.
                    var folder = Folder(TypeFolderName(type), fontSize, isExpanded, mouseDown, mouseUp);
                    items.Add(folder);
                    target = folder.Items;
                }
                foreach (EquipmentModel equipment in Equipments(type))
                {
                    string catalog;
                    // A non-empty catalog for the type keeps only equipments whose CatalogName or
                    // DispCatalogName equals it; a missing or empty entry keeps every equipment.
                    if (catalogList != null && catalogList.TryGetValue(type, out catalog) && !string.IsNullOrEmpty(catalog)
                        && catalog != equipment.CatalogName && catalog != equipment.DispCatalogName)
                    {
                        continue;
                    }
                    var node = EquipmentNode(equipment, fontSize, mouseDown, mouseUp, isExpanded);
                    bool showChildren;
                    // Cameras are shown unless childList holds false for this type; a null
                    // childList or a type missing from it shows them.
                    if (childList == null || !childList.TryGetValue(type, out showChildren) || showChildren)
                    {
                        // One database call per equipment reads its cameras.
                        foreach (CameraModel camera in Cameras(equipment.EquipmentId))
                        {
                            node.Items.Add(CameraNode(camera, equipment, fontSize, mouseDown, mouseUp));
                        }
                    }
                    target.Add(node);
                }
            }
            return items;
        }

        /// <summary>
        /// The camera group tree of the group settings: the folders of the stored group hierarchy (up to 10 levels)
        /// with the groups placed in them, in their stored order; groups placed in no folder follow at the top.
        /// maxFolderNameLength is the folder name length the caller allows; the stored names are shown whole.
        /// </summary>
        public static ObservableCollection<AsmTreeViewModel> GetGroupTreeViewItems(int maxFolderNameLength, double fontSize, RoutedEventHandler mouseDown, bool isExpanded = false)
        {
            Collection<CameraGroupModel> groups = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);
            List<HierarchySettingModel> folders = null;
            List<HierarchyGroupModel> placed = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupHierarchyInfo(ref folders, ref placed);
            // GroupSeq must be unique among the groups, since ToDictionary throws on a duplicate
            // key.
            Dictionary<int, CameraGroupModel> bySeq = (groups ?? new Collection<CameraGroupModel>()).ToDictionary(g => g.GroupSeq);
            // Hierarchy entries naming a group that no longer exists are dropped here, so the
            // groups[...] lookup in HierarchyNodes always finds its group.
            placed = (placed ?? new List<HierarchyGroupModel>()).Where(p => bySeq.ContainsKey(p.GroupID)).ToList();
            // Folder 0 is the top of the stored hierarchy; the whole folder tree is built
            // recursively from it.
            ObservableCollection<AsmTreeViewModel> items = HierarchyNodes(0, folders ?? new List<HierarchySettingModel>(), placed, bySeq, fontSize, mouseDown, isExpanded);
            // Only groups with no hierarchy entry at all are appended, after the ordered top-level
            // nodes; a group with an entry shows only where HierarchyNodes reaches its folder.
            foreach (CameraGroupModel group in bySeq.Values.Where(g => !placed.Any(p => p.GroupID == g.GroupSeq)))
            {
                items.Add(GroupNode(group, null, fontSize, mouseDown, isExpanded));
            }
            return items;
        }

        /// <summary>
        /// The camera groups of the database whose screens (a layout 201 has 2) fit the monitor (maxScreen, 0: any), each with
        /// its cameras, in one list.
        /// </summary>
        public static ObservableCollection<AsmTreeViewModel> GetGroupCameraTreeViewItems(int maxScreen, double fontSize, RoutedEventHandler mouseDown, bool isExpanded = false)
        {
            var items = new ObservableCollection<AsmTreeViewModel>();
            Collection<CameraGroupModel> groups = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);
            foreach (CameraGroupModel group in groups ?? new Collection<CameraGroupModel>())
            {
                // A maxScreen of 0 or less shows every group; otherwise groups needing more
                // screens than the monitor has are left out.
                if (maxScreen > 0 && TabItems.ItemContents.DisplayControl.GetScreenCount(group.ScreenCount) > maxScreen)
                {
                    continue;
                }
                var node = GroupNode(group, null, fontSize, mouseDown, isExpanded);
                // Entries with CameraId 0 are left out, so a group node lists only its filled
                // camera entries.
                foreach (CameraGroupDataModel entry in (group.CameraGroupData ?? new Collection<CameraGroupDataModel>()).Where(c => c.CameraId != 0))
                {
                    // Each camera node carries its group's GroupSeq and its area number, so a
                    // click on it tells which group and area it came from.
                    node.Items.Add(new AsmTreeViewModel
                    {
                        Title = entry.CameraName,
                        EquipmentID = entry.EquipmentId,
                        CameraID = entry.CameraId,
                        GroupID = group.GroupSeq,
                        AreaID = entry.AreaNo,
                        FontSize = fontSize,
                        Icon = ResourceAssistant.GetCameraIcon(entry.PanTiltType),
                        IconSelected = ResourceAssistant.GetCameraSelectedIcon(entry.PanTiltType),
                        IconExpanded = ResourceAssistant.GetCameraIcon(entry.PanTiltType),
                        IconSelectionExpanded = ResourceAssistant.GetCameraSelectedIcon(entry.PanTiltType),
                        MouseDownHandler = mouseDown,
                    });
                }
                items.Add(node);
            }
            return items;
        }

        /// <summary>The sequence tree: the sequences of the database.</summary>
        public static ObservableCollection<AsmTreeViewModel> GetSequenceTreeViewItems(double fontSize, RoutedEventHandler mouseDown)
        {
            var items = new ObservableCollection<AsmTreeViewModel>();
            Collection<SequenceListModel> sequences = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetSequenceList(ref sequences);
            foreach (SequenceListModel sequence in sequences ?? new Collection<SequenceListModel>())
            {
                // Sequences have no icon of their own and use the folder icons; ID and
                // SequenceInfo let the handlers find the sequence record again.
                items.Add(new AsmTreeViewModel
                {
                    ID = sequence.SequenceSeq,
                    Title = sequence.SequenceName,
                    SequenceInfo = sequence,
                    FontSize = fontSize,
                    Icon = ResourceAssistant.GetFolderIcon(FolderStatus.Close),
                    IconSelected = ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected),
                    IconExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenExpanded),
                    IconSelectionExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenSelectedExpanded),
                    MouseDownHandler = mouseDown,
                });
            }
            return items;
        }

        /// <summary>
        /// The map tree: the maps of the database in their order, with the cameras and map links placed on them.
        /// withCameras adds the cameras as child nodes; isExpanded opens the nodes.
        /// </summary>
        public static ObservableCollection<AsmTreeViewModel> GetMapTreeViewItems(double fontSize, RoutedEventHandler mouseDown, RoutedEventHandler mouseUp, bool withCameras, bool isExpanded)
        {
            var items = new ObservableCollection<AsmTreeViewModel>();
            Collection<MapSettingModel> maps = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetMapList(ref maps);
            maps = maps ?? new Collection<MapSettingModel>();
            // All cameras are read once into a lookup by ID instead of one call per placed camera.
            var cameras = AllCameras();
            // OrderBy is stable, so maps with the same MapOrder keep the order the database gave
            // them.
            foreach (MapSettingModel map in maps.OrderBy(m => m.MapOrder))
            {
                // MapCameraScale falls back to 1.0 when the stored scale is 0 or negative, so a
                // scale of 0 shows cameras at size 1.0.
                var node = new AsmTreeViewModel
                {
                    ID = map.MapSeq,
                    MapID = map.MapSeq,
                    MapOrder = map.MapOrder,
                    Title = map.MapName,
                    TitleDetail = map.MapDetail,
                    MapCameraScale = map.CameraScale > 0 ? map.CameraScale : 1.0,
                    RegistFlg = 1,
                    FontSize = fontSize,
                    IsExpanded = isExpanded,
                    Icon = ResourceAssistant.GetMapIcon(),
                    IconSelected = ResourceAssistant.GetMapSelectedIcon(),
                    IconExpanded = ResourceAssistant.GetMapIcon(),
                    IconSelectionExpanded = ResourceAssistant.GetMapSelectedIcon(),
                    MouseDownHandler = mouseDown,
                    MouseUpHandler = mouseUp,
                };
                foreach (CameraSettingInfoModel placed in map.CameraSettingInfoCollection ?? new Collection<CameraSettingInfoModel>())
                {
                    CameraModel camera;
                    // A placed camera whose ID is not in the lookup leaves camera null; its
                    // placement is still kept below with EquipmentId 0 and an empty name.
                    cameras.TryGetValue(placed.OriginCameraId, out camera);
                    var data = new MapMonitorInfoCameraModel
                    {
                        CameraArrangeSeq = placed.CameraArrangeSeq,
                        CameraId = placed.OriginCameraId,
                        EquipmentId = camera != null ? camera.EquipmentId : 0,
                        CameraName = camera != null ? camera.CameraName : string.Empty,
                        CameraIcon = placed.CameraIconStatus,
                        IconImage = placed.CameraIconImage,
                        XPosition = placed.CameraXCoordinates,
                        YPosition = placed.CameraYCoordinates,
                    };
                    node.MapCameraData.Add(data);
                    // Only cameras found in the lookup become child nodes; a missing camera is
                    // kept in MapCameraData but gets no node.
                    if (withCameras && camera != null)
                    {
                        // Passing no equipment makes CameraNode take the catalog name from the
                        // camera record itself.
                        var child = CameraNode(camera, null, fontSize, mouseDown, mouseUp);
                        child.MapID = map.MapSeq;
                        child.MapCameraID = placed.CameraArrangeSeq;
                        child.MapCameraIconID = placed.CameraIconStatus;
                        node.Items.Add(child);
                    }
                }
                foreach (MapSettingInfoModel link in map.MapSettingInfoCollection ?? new Collection<MapSettingInfoModel>())
                {
                    // A map link is resolved against the same list of maps by OriginMapSeq; a link
                    // to a map not in the list gets an empty ParentMapName.
                    MapSettingModel target = maps.FirstOrDefault(m => m.MapSeq == link.OriginMapSeq);
                    node.MapIconData.Add(new MapIconDataModel
                    {
                        MapIconSeq = link.OriginMapSeq,
                        ParentMapName = target != null ? target.MapName : string.Empty,
                        MapIcon = link.MapIconStatus,
                        MapXPosition = link.MapXCoordinates,
                        MapYPosition = link.MapYCoordinates,
                    });
                }
                items.Add(node);
            }
            return items;
        }

        /// <summary>The alarm categories an alarm linkage can start from.</summary>
        public static ObservableCollection<AsmTreeViewModel> GetCategoryTreeViewItem(double fontSize, MouseButtonEventHandler mouseDown)
        {
            var items = new ObservableCollection<AsmTreeViewModel>();
            // Category IDs are the array index plus one, so the first name gets ID 1 and the fifth
            // gets ID 5.
            for (int i = 0; i < CATEGORY_NAMES.Length; i++)
            {
                items.Add(new AsmTreeViewModel
                {
                    ID = i + 1,
                    CategoryID = i + 1,
                    Title = CATEGORY_NAMES[i],
                    FontSize = fontSize,
                    Icon = ResourceAssistant.GetFolderIcon(FolderStatus.Close),
                    IconSelected = ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected),
                    MouseDownHandler = Routed(mouseDown),
                });
            }
            return items;
        }

        /// <summary>The alarm areas (1 to AREA_COUNT) an alarm linkage can start from.</summary>
        public static ObservableCollection<AsmTreeViewModel> GetAreaTreeViewItem(double fontSize, MouseButtonEventHandler mouseDown)
        {
            var items = new ObservableCollection<AsmTreeViewModel>();
            // Areas are numbered from 1, so the nodes run from "Area 1" to "Area 16" with ID and
            // AreaID equal to the number.
            for (int area = 1; area <= AREA_COUNT; area++)
            {
                items.Add(new AsmTreeViewModel
                {
                    ID = area,
                    AreaID = area,
                    Title = "Area " + area,
                    FontSize = fontSize,
                    Icon = ResourceAssistant.GetFolderIcon(FolderStatus.Close),
                    IconSelected = ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected),
                    MouseDownHandler = Routed(mouseDown),
                });
            }
            return items;
        }

        /// <summary>
        /// A mouse button handler as the tree nodes keep their handlers (they are raised with the
        /// MouseButtonEventArgs of the tree item).
        /// </summary>
        private static RoutedEventHandler Routed(MouseButtonEventHandler handler)
        {
            // A null handler stays null, so a node built with it has no handler at all rather than
            // a wrapper around nothing.
            if (handler == null)
            {
                return null;
            }
            // The routed arguments are cast with as, so arguments that are not
            // MouseButtonEventArgs reach the handler as null.
            return (sender, e) => handler(sender, e as MouseButtonEventArgs);
        }

        /// <summary>The selected node of the tree (depth first), or null.</summary>
        public static AsmTreeViewModel GetSelectedItem(IEnumerable<AsmTreeViewModel> items)
        {
            // Nodes are visited parent before children, so when several are selected the first one
            // in that order is returned.
            return Flatten(items).FirstOrDefault(item => item.IsSelected);
        }

        /// <summary>Whether the node is in the tree, at any depth.</summary>
        public static bool Contains(AsmTreeViewModel node, IEnumerable<AsmTreeViewModel> items)
        {
            // Membership is by reference: an equal but different node object does not count.
            return node != null && Flatten(items).Any(item => ReferenceEquals(item, node));
        }

        /// <summary>
        /// Shows the nodes whose title contains the text, with the folders above them; every node when the
        /// text is empty.
        /// </summary>
        public static void SearchTreeViewModel(string text, IEnumerable<AsmTreeViewModel> items)
        {
            if (items == null)
            {
                return;
            }
            // The top-level list is copied first, so the loop does not run over the caller's
            // collection directly while Filter changes its nodes.
            foreach (AsmTreeViewModel item in items.ToList())
            {
                Filter(item, text ?? string.Empty);
            }
        }

        /// <summary>The node under the point of the tree, or null.</summary>
        public static AsmTreeViewModel GetTreeViewItemFromPoint(TreeView treeView, Point point)
        {
            // InputHitTest returns the innermost element under the point, often a text or border
            // inside the item template, so the loop climbs the visual parents to the first
            // TreeViewItem.
            var element = treeView.InputHitTest(point) as DependencyObject;
            while (element != null && !(element is TreeViewItem))
            {
                element = VisualTreeHelper.GetParent(element);
            }
            var treeViewItem = element as TreeViewItem;
            // A point over empty space or over a node not bound to an AsmTreeViewModel gives null.
            var model = treeViewItem?.DataContext as AsmTreeViewModel;
            if (model != null)
            {
                // The row of the node is its header; the item itself also spans its expanded children.
                var header = treeViewItem.Template?.FindName("PART_Header", treeViewItem) as FrameworkElement;
                // The header part comes from the item's template; when the template has no
                // PART_Header or it has no height yet, the whole item is measured instead.
                FrameworkElement row = header != null && header.ActualHeight > 0 ? header : treeViewItem;
                model.ItemSize = new Size(row.ActualWidth, row.ActualHeight);
                // The point is turned into the row's own coordinates and stored on the node with
                // the row size, so the caller can place the point within that row.
                model.MousePoint = treeView.TranslatePoint(point, row);
            }
            return model;
        }

        /// <summary>Title of a type's folder in a hierarchy tree.</summary>
        internal static string TypeFolderName(DBEquipmentType type)
        {
            switch (type)
            {
                case DBEquipmentType.Recorder:
                    return SettingResource.EQUIPMENT_DIV_RECORDER;
                case DBEquipmentType.Camera:
                    return SettingResource.EQUIPMENT_DIV_CAMERA;
                case DBEquipmentType.VideoEncoder:
                    return SettingResource.EQUIPMENT_DIV_ENCODER;
                default:
                    // Types with no resource text show their enum name as the folder title.
                    return type.ToString();
            }
        }

        /// <summary>Scrolls the tree while something is dragged near its top or bottom edge.</summary>
        public static void SetScrollOffset(Point point, TreeView treeView)
        {
            const double EDGE = 20;
            const double STEP = 10;
            // The scroll viewer is looked up on every call; a tree whose template has none is left
            // alone.
            ScrollViewer viewer = FindScrollViewer(treeView);
            if (viewer == null)
            {
                return;
            }
            // The point is taken in the tree's coordinates; with ActualHeight 300, a Y below 20
            // scrolls up by 10 and a Y above 280 scrolls down by 10, and anything between does
            // nothing.
            if (point.Y < EDGE)
            {
                viewer.ScrollToVerticalOffset(viewer.VerticalOffset - STEP);
            }
            else if (point.Y > treeView.ActualHeight - EDGE)
            {
                viewer.ScrollToVerticalOffset(viewer.VerticalOffset + STEP);
            }
        }

        /// <summary>
        /// Yields every node lazily, parent before children (pre-order), recursing into each node's
        /// Items; a null list yields nothing.
        /// </summary>
        internal static IEnumerable<AsmTreeViewModel> Flatten(IEnumerable<AsmTreeViewModel> items)
        {
            if (items == null)
            {
                yield break;
            }
            foreach (AsmTreeViewModel item in items)
            {
                yield return item;
                foreach (AsmTreeViewModel child in Flatten(item.Items))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Children are filtered before their parent is decided, so every descendant gets its
        /// Visibility set even when the parent itself matches.
        /// </summary>
        private static bool Filter(AsmTreeViewModel item, string text)
        {
            bool childShown = false;
            foreach (AsmTreeViewModel child in item.Items)
            {
                // Each child is always filtered; the result only records whether at least one of
                // them stays shown.
                childShown |= Filter(child, text);
            }
            // A node shows when the text is empty, its title contains the text ignoring case in
            // the current culture, or any child shows; searching "cam" shows a folder "Lobby" only
            // because its child "Cam 1" matches.
            bool shown = childShown || text.Length == 0
                || (item.Title ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            item.Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            // Folders are opened only for a real search with a shown descendant; clearing the text
            // shows everything again but leaves expanded folders open.
            if (childShown && text.Length > 0)
            {
                item.IsExpanded = true;
            }
            return shown;
        }

        /// <summary>
        /// Searches the visual tree depth first, the start element included, and returns the first
        /// ScrollViewer met; it finds nothing until the tree's template has been applied.
        /// </summary>
        private static ScrollViewer FindScrollViewer(DependencyObject node)
        {
            if (node is ScrollViewer viewer)
            {
                return viewer;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
            {
                ScrollViewer found = FindScrollViewer(VisualTreeHelper.GetChild(node, i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static Collection<EquipmentModel> Equipments(DBEquipmentType type)
        {
            Collection<EquipmentModel> list = null;
            // The equipment type's enum value is the type code the database call takes; a null
            // answer becomes an empty collection.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList((int)type, ref list);
            return list ?? new Collection<EquipmentModel>();
        }

        internal static Collection<CameraModel> Cameras(int equipmentId)
        {
            Collection<CameraModel> list = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(equipmentId, ref list);
            return list ?? new Collection<CameraModel>();
        }

        private static Dictionary<int, CameraModel> AllCameras()
        {
            Collection<CameraModel> list = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(ref list);
            // Grouping by CameraId keeps the first camera for each ID, so repeated IDs do not make
            // ToDictionary throw.
            return (list ?? new Collection<CameraModel>()).GroupBy(c => c.CameraId).ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>
        /// A folder node without IDs; the four folder icons let the tree show it closed, open and
        /// selected.
        /// </summary>
        private static AsmTreeViewModel Folder(string title, double fontSize, bool isExpanded, RoutedEventHandler mouseDown, RoutedEventHandler mouseUp)
        {
            return new AsmTreeViewModel
            {
                Title = title,
                FontSize = fontSize,
                IsExpanded = isExpanded,
                Icon = ResourceAssistant.GetFolderIcon(FolderStatus.Close),
                IconSelected = ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected),
                IconExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenExpanded),
                IconSelectionExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenSelectedExpanded),
                MouseDownHandler = mouseDown,
                MouseUpHandler = mouseUp,
            };
        }

        /// <summary>The folders and groups under the folder (0: the top), by their order.</summary>
        private static ObservableCollection<AsmTreeViewModel> HierarchyNodes(int parentId, List<HierarchySettingModel> folders, List<HierarchyGroupModel> placed,
            Dictionary<int, CameraGroupModel> groups, double fontSize, RoutedEventHandler mouseDown, bool isExpanded)
        {
            // Folders and groups are gathered with their ListOfOrder and sorted together, so a
            // group with order 1 comes before a folder with order 2 under the same parent.
            var nodes = new List<KeyValuePair<int, AsmTreeViewModel>>();
            foreach (HierarchySettingModel folder in folders.Where(f => f.ParentID == parentId))
            {
                // Hierarchy folders take no mouse-up handler, unlike the type folders of the
                // device tree.
                var node = Folder(folder.NodeName, fontSize, isExpanded, mouseDown, null);
                node.ID = folder.HierarchyID;
                node.TitleDetail = folder.NodeDetail;
                node.RegistFlg = 1;
                // Each folder's children are built by recursing with its HierarchyID as the new
                // parent.
                node.Items = HierarchyNodes(folder.HierarchyID, folders, placed, groups, fontSize, mouseDown, isExpanded);
                nodes.Add(new KeyValuePair<int, AsmTreeViewModel>(folder.ListOfOrder, node));
            }
            foreach (HierarchyGroupModel group in placed.Where(p => p.HierarchyID == parentId))
            {
                nodes.Add(new KeyValuePair<int, AsmTreeViewModel>(group.ListOfOrder, GroupNode(groups[group.GroupID], group.GroupDetail, fontSize, mouseDown, isExpanded)));
            }
            // OrderBy is stable, so on equal ListOfOrder the folders stay before the groups, each
            // in the order they were read.
            return new ObservableCollection<AsmTreeViewModel>(nodes.OrderBy(n => n.Key).Select(n => n.Value));
        }

        /// <summary>
        /// All four icons are the same group icon, so selecting or expanding a group does not
        /// change its picture; the icon grid depends only on ScreenCount.
        /// </summary>
        private static AsmTreeViewModel GroupNode(CameraGroupModel group, string detail, double fontSize, RoutedEventHandler mouseDown, bool isExpanded)
        {
            return new AsmTreeViewModel
            {
                ID = group.GroupSeq,
                GroupID = group.GroupSeq,
                Title = group.GroupName,
                TitleDetail = detail,
                GroupInfo = group,
                RegistFlg = 1,
                FontSize = fontSize,
                IsExpanded = isExpanded,
                Icon = ResourceAssistant.GetGroupIcon(group.ScreenCount),
                IconSelected = ResourceAssistant.GetGroupIcon(group.ScreenCount),
                IconExpanded = ResourceAssistant.GetGroupIcon(group.ScreenCount),
                IconSelectionExpanded = ResourceAssistant.GetGroupIcon(group.ScreenCount),
                MouseDownHandler = mouseDown,
            };
        }

        private static AsmTreeViewModel EquipmentNode(EquipmentModel equipment, double fontSize, RoutedEventHandler mouseDown, RoutedEventHandler mouseUp, bool isExpanded)
        {
            // The stored fail-over mode is cast straight to FailOverStatus, which picks the status
            // colour of the icon; equipments in the same status share one cached icon brush.
            var status = (FailOverStatus)equipment.FailoverMode;
            return new AsmTreeViewModel
            {
                ID = equipment.EquipmentId,
                EquipmentID = equipment.EquipmentId,
                Title = equipment.EquipmentName,
                CatalogName = equipment.CatalogName,
                FontSize = fontSize,
                IsExpanded = isExpanded,
                Icon = ResourceAssistant.GetEquipmentIcon(equipment.CatalogName, status, equipment.EquipmentId),
                IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipment.EquipmentId, status),
                IconExpanded = ResourceAssistant.GetEquipmentIcon(equipment.CatalogName, status, equipment.EquipmentId),
                IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipment.EquipmentId, status),
                MouseDownHandler = mouseDown,
                MouseUpHandler = mouseUp,
            };
        }

        /// <summary>
        /// With no equipment given, the catalog name comes from the camera record itself; the icon
        /// depends only on the camera's pan-tilt type.
        /// </summary>
        private static AsmTreeViewModel CameraNode(CameraModel camera, EquipmentModel equipment, double fontSize, RoutedEventHandler mouseDown, RoutedEventHandler mouseUp)
        {
            return new AsmTreeViewModel
            {
                ID = camera.CameraId,
                EquipmentID = camera.EquipmentId,
                CameraID = camera.CameraId,
                Title = camera.CameraName,
                CatalogName = equipment != null ? equipment.CatalogName : camera.CatalogName,
                FontSize = fontSize,
                Icon = ResourceAssistant.GetCameraIcon(camera.PanTiltType),
                IconSelected = ResourceAssistant.GetCameraSelectedIcon(camera.PanTiltType),
                IconExpanded = ResourceAssistant.GetCameraIcon(camera.PanTiltType),
                IconSelectionExpanded = ResourceAssistant.GetCameraSelectedIcon(camera.PanTiltType),
                MouseDownHandler = mouseDown,
                MouseUpHandler = mouseUp,
            };
        }
    }
}
