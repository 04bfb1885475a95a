using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>An icon leading to another map, placed on a map.</summary>
    [Serializable]
    public class MapIconDataModel
    {
        /// <summary>Map the icon leads to.</summary>
        public int MapIconSeq { get; set; }

        /// <summary>Name of that map.</summary>
        public string ParentMapName { get; set; } = string.Empty;

        /// <summary>Icon kind.</summary>
        public int MapIcon { get; set; }

        /// <summary>Position from the top in percent.</summary>
        public int MapXPosition { get; set; }

        /// <summary>Position from the left in percent.</summary>
        public int MapYPosition { get; set; }
    }
}
