using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// The cameras a search runs on; each camera once.
    /// </summary>
    [Serializable]
    public class SearchTargetEquipmentInfoCollection : Collection<SearchTargetEquipmentInfo>
    {
        /// <summary>
        /// Adds a camera unless it is there already.
        /// </summary>
        /// <returns>True when added.</returns>
        public bool AddTarget(SearchTargetEquipmentInfo target)
        {
            if (target == null || target.CameraId == 0 || this.Any(t => t.CameraId == target.CameraId))
            {
                return false;
            }
            Add(target);
            return true;
        }

        /// <summary>
        /// Recorders of the targets, each once, in the order they come.
        /// </summary>
        public IEnumerable<int> EquipmentIds
        {
            get { return this.Select(t => t.EquipmentId).Distinct(); }
        }

        /// <summary>
        /// The cameras checked in a tree (checking a folder, group or map checks every camera under it).
        /// </summary>
        /// <param name="items">The tree.</param>
        /// <param name="read">Reads a camera's recorder, names and channel (null: not a camera).</param>
        public static SearchTargetEquipmentInfoCollection FromTree(IEnumerable<CheckTreeViewModel> items, Func<int, SearchTargetEquipmentInfo> read)
        {
            var targets = new SearchTargetEquipmentInfoCollection();
            Collect(items, read, targets);
            return targets;
        }

        private static void Collect(IEnumerable<CheckTreeViewModel> items, Func<int, SearchTargetEquipmentInfo> read, SearchTargetEquipmentInfoCollection targets)
        {
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item.CameraID != 0 && item.IsChecked)
                {
                    targets.AddTarget(read(item.CameraID));
                }
                Collect(item.Items, read, targets);
            }
        }
    }
}
