using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A folder of the group hierarchy.</summary>
    [Serializable]
    public class HierarchySettingModel
    {
        /// <summary>Folder ID.</summary>
        public int HierarchyID { get; set; }

        /// <summary>Parent folder ID (0 at the top).</summary>
        public int ParentID { get; set; }

        /// <summary>Folder name.</summary>
        public string NodeName { get; set; } = string.Empty;

        /// <summary>Folder description.</summary>
        public string NodeDetail { get; set; } = string.Empty;

        /// <summary>Order within the parent.</summary>
        public int ListOfOrder { get; set; }
    }
}
