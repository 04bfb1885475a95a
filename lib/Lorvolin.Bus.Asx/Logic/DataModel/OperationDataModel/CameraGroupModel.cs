using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A camera group: its name, layout and the cameras shown in it.</summary>
    [Serializable]
    public class CameraGroupModel
    {
        /// <summary>Group sequence number given by the database.</summary>
        public int GroupSeq { get; set; }

        /// <summary>Group name.</summary>
        public string GroupName { get; set; } = string.Empty;

        /// <summary>Layout of the group (number of screens).</summary>
        public int ScreenCount { get; set; }

        /// <summary>The cameras of the group by screen area.</summary>
        public Collection<CameraGroupDataModel> CameraGroupData { get; set; } = new Collection<CameraGroupDataModel>();
    }
}
