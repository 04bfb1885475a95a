using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A group placed in a folder of the group hierarchy.</summary>
    [Serializable]
    public class HierarchyGroupModel
    {
        /// <summary>Folder holding the group.</summary>
        public int HierarchyID { get; set; }

        /// <summary>Group sequence number.</summary>
        public int GroupID { get; set; }

        /// <summary>Group name.</summary>
        public string GroupName { get; set; } = string.Empty;

        /// <summary>Group description.</summary>
        public string GroupDetail { get; set; } = string.Empty;

        /// <summary>Order within the folder.</summary>
        public int ListOfOrder { get; set; }
    }
}
