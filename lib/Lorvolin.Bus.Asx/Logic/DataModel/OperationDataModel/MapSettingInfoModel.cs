using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A map icon of a map as the database keeps it.</summary>
    [Serializable]
    public class MapSettingInfoModel
    {
        /// <summary>Map the icon leads to.</summary>
        public int OriginMapSeq { get; set; }

        /// <summary>Icon kind.</summary>
        public int MapIconStatus { get; set; }

        /// <summary>Position from the top in percent.</summary>
        public int MapXCoordinates { get; set; }

        /// <summary>Position from the left in percent.</summary>
        public int MapYCoordinates { get; set; }
    }
}
