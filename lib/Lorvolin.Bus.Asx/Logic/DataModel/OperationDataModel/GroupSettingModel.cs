using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A camera group as the group setting screen saves it.</summary>
    [Serializable]
    public class GroupSettingModel
    {
        /// <summary>Group sequence number (0 for a new group).</summary>
        public int CameraGroupSeq { get; set; }

        /// <summary>Group name.</summary>
        public string GroupName { get; set; } = string.Empty;

        /// <summary>Group description.</summary>
        public string GroupDetail { get; set; } = string.Empty;

        /// <summary>Layout of the group.</summary>
        public int ScreenCount { get; set; }

        /// <summary>The cameras of the group.</summary>
        public Collection<GroupSettingInfoModel> SettingInfoCollection { get; set; } = new Collection<GroupSettingInfoModel>();
    }
}
