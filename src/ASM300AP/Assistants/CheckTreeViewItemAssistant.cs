/*
 * Builds check-box trees of devices, camera groups and maps, and filters them by title text. The
 * device tree is built straight from the equipment and camera lists of TreeViewItemAssistant. The
 * group and map trees are built by TreeViewItemAssistant as plain trees and then copied node by
 * node into CheckTreeViewModel nodes. Each builder sets the starting check states first. It then
 * hands checkChanged to every node through Connect as its last step, so no handler is attached
 * while the states are being set. Searching walks each tree depth-first and sets Visibility and
 * IsExpanded on the existing nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Builds the trees with check boxes (search and download targets, alarm sources) from the same data as
    /// the program's plain trees, and searches them.
    /// </summary>
    public static class CheckTreeViewItemAssistant
    {
        /// <summary>
        /// The devices of the given types with their cameras; checkedCameraIds (or isChecked for all) tells which
        /// cameras come checked. With hierarchy, the cameras (with their equipment's ID) stand in one folder per type.
        /// </summary>
        public static ObservableCollection<CheckTreeViewModel> GetDeviceTreeViewItems(List<DBEquipmentType> types, bool hierarchy, double fontSize,
            RoutedEventHandler checkChanged, List<int> checkedCameraIds, bool isChecked, bool isExpanded)
        {
            var items = new ObservableCollection<CheckTreeViewModel>();
            // Distinct keeps a repeated type from adding its folder and devices twice; a null list
            // gives an empty tree.
            foreach (DBEquipmentType type in (types ?? new List<DBEquipmentType>()).Distinct())
            {
                // target is where this type's content goes: the root list, or with hierarchy the
                // type's folder.
                ObservableCollection<CheckTreeViewModel> target = items;
                if (hierarchy)
                {
                    var folder = Node(TreeViewItemAssistant.TypeFolderName(type), fontSize, isExpanded, ResourceAssistant.GetFolderIcon(FolderStatus.Close), ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected));
                    items.Add(folder);
                    target = folder.Items;
                }
                foreach (EquipmentModel equipment in TreeViewItemAssistant.Equipments(type))
                {
                    // with hierarchy the cameras stand in the folder itself, else under their equipment
                    CheckTreeViewModel node = null;
                    // cameras starts as target, so with hierarchy the cameras go straight into the
                    // type folder and node stays null.
                    ObservableCollection<CheckTreeViewModel> cameras = target;
                    if (!hierarchy)
                    {
                        // The failover mode picks the equipment icon and its selected icon.
                        var status = (FailOverStatus)equipment.FailoverMode;
                        node = Node(equipment.EquipmentName, fontSize, isExpanded,
                            ResourceAssistant.GetEquipmentIcon(equipment.CatalogName, status, equipment.EquipmentId),
                            ResourceAssistant.GetEquipmentSelectedIcon(equipment.EquipmentId, status));
                        node.EquipmentID = equipment.EquipmentId;
                        cameras = node.Items;
                    }
                    foreach (CameraModel camera in TreeViewItemAssistant.Cameras(equipment.EquipmentId))
                    {
                        var child = Node(camera.CameraName, fontSize, false, ResourceAssistant.GetCameraIcon(camera.PanTiltType), ResourceAssistant.GetCameraSelectedIcon(camera.PanTiltType));
                        child.EquipmentID = camera.EquipmentId;
                        child.CameraID = camera.CameraId;
                        child.GUID = camera.GUID ?? string.Empty;
                        // isChecked checks every camera; otherwise only CameraId is matched, not
                        // EquipmentId, so an id of 5 in the list checks each camera numbered 5
                        // under any equipment.
                        child.IsChecked = isChecked || (checkedCameraIds != null && checkedCameraIds.Contains(camera.CameraId));
                        cameras.Add(child);
                    }
                    if (node != null)
                    {
                        // An equipment with no cameras comes unchecked, because All on an empty
                        // list would give true; with 3 cameras of which 2 are checked it also
                        // comes unchecked.
                        node.IsChecked = node.Items.Count > 0 && node.Items.All(c => c.IsChecked);
                        // The equipment node is added only after its cameras are filled in.
                        target.Add(node);
                    }
                }
            }
            Connect(items, checkChanged);
            return items;
        }

        /// <summary>The camera groups that fit the monitor (maxScreen, 0: any), each with its cameras.</summary>
        public static ObservableCollection<CheckTreeViewModel> GetGroupTreeViewItems(int maxScreen, double fontSize, RoutedEventHandler checkChanged,
            bool isExpanded, bool isChecked, List<int> checkedGroupIds)
        {
            var items = new ObservableCollection<CheckTreeViewModel>();
            // The plain tree gets no handler; the copies receive checkChanged through Connect
            // instead.
            foreach (AsmTreeViewModel group in TreeViewItemAssistant.GetGroupCameraTreeViewItems(maxScreen, fontSize, null, isExpanded))
            {
                var node = Copy(group, isExpanded);
                // Only the top-level group node takes a check state; its copied children keep the
                // default.
                node.IsChecked = isChecked || (checkedGroupIds != null && checkedGroupIds.Contains(group.GroupID));
                items.Add(node);
            }
            Connect(items, checkChanged);
            return items;
        }

        /// <summary>The maps, with the cameras placed on them when withCameras is set.</summary>
        public static ObservableCollection<CheckTreeViewModel> GetMapTreeViewItems(double fontSize, RoutedEventHandler checkChanged, bool isExpanded,
            List<int> checkedMapIds, bool withCameras, bool isChecked)
        {
            var items = new ObservableCollection<CheckTreeViewModel>();
            foreach (AsmTreeViewModel map in TreeViewItemAssistant.GetMapTreeViewItems(fontSize, null, null, withCameras, isExpanded))
            {
                var node = Copy(map, isExpanded);
                node.IsChecked = isChecked || (checkedMapIds != null && checkedMapIds.Contains(map.MapID));
                items.Add(node);
            }
            Connect(items, checkChanged);
            return items;
        }

        /// <summary>
        /// Shows the nodes whose title contains the text, with the nodes above them; every node when the text
        /// is empty.
        /// </summary>
        public static void SearchCheckTreeViewItem(string text, IEnumerable<CheckTreeViewModel> items)
        {
            if (items == null)
            {
                return;
            }
            // The nodes are walked from a snapshot of the sequence.
            foreach (CheckTreeViewModel item in items.ToList())
            {
                Filter(item, text ?? string.Empty);
            }
        }

        private static bool Filter(CheckTreeViewModel item, string text)
        {
            bool childShown = false;
            // Every child is filtered, even after one has matched, because |= does not
            // short-circuit; so each descendant gets its own visibility.
            foreach (CheckTreeViewModel child in item.Items)
            {
                childShown |= Filter(child, text);
            }
            // Matching ignores case using the current culture. A null title counts as empty, so it
            // is shown only when the text is empty or a child is shown.
            bool shown = childShown || text.Length == 0
                || (item.Title ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            item.Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            // Only nodes above a match are expanded while searching; an empty text makes nodes
            // visible again but does not collapse them.
            if (childShown && text.Length > 0)
            {
                item.IsExpanded = true;
            }
            return shown;
        }

        /// <summary>
        /// Recursively copies the title, font size, icons and equipment and camera IDs. Only the
        /// root takes isExpanded; copied children start collapsed.
        /// </summary>
        private static CheckTreeViewModel Copy(AsmTreeViewModel source, bool isExpanded)
        {
            var node = Node(source.Title, source.FontSize, isExpanded, source.Icon, source.IconSelected);
            node.EquipmentID = source.EquipmentID;
            node.CameraID = source.CameraID;
            foreach (AsmTreeViewModel child in source.Items)
            {
                node.Items.Add(Copy(child, false));
            }
            return node;
        }

        private static CheckTreeViewModel Node(string title, double fontSize, bool isExpanded, System.Windows.Media.Brush icon, System.Windows.Media.Brush selected)
        {
            // The expanded icons reuse the closed icon and the selected icon.
            return new CheckTreeViewModel
            {
                Title = title,
                FontSize = fontSize,
                IsExpanded = isExpanded,
                Icon = icon,
                IconSelected = selected,
                IconExpanded = icon,
                IconSelectionExpanded = selected,
            };
        }

        /// <summary>Hands the check changes of every node to the handler, once the tree is built.</summary>
        private static void Connect(IEnumerable<CheckTreeViewModel> items, RoutedEventHandler checkChanged)
        {
            foreach (CheckTreeViewModel item in items)
            {
                // Sets the handler on every node at every depth, including leaves.
                item.CheckChangedHandler = checkChanged;
                Connect(item.Items, checkChanged);
            }
        }
    }
}
