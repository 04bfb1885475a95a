using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A map with its image and its icons.</summary>
    [Serializable]
    public class MapSettingModel
    {
        /// <summary>Map number (-1 for a new map).</summary>
        public int MapSeq { get; set; }

        /// <summary>Map name.</summary>
        public string MapName { get; set; } = string.Empty;

        /// <summary>Map description.</summary>
        public string MapDetail { get; set; } = string.Empty;

        /// <summary>Map image.</summary>
        public byte[] MapImage { get; set; }

        /// <summary>Order of the map.</summary>
        public int MapOrder { get; set; }

        /// <summary>Scale of the camera icons.</summary>
        public double CameraScale { get; set; }

        /// <summary>Cameras placed on the map.</summary>
        public Collection<CameraSettingInfoModel> CameraSettingInfoCollection { get; set; } = new Collection<CameraSettingInfoModel>();

        /// <summary>Map icons placed on the map.</summary>
        public Collection<MapSettingInfoModel> MapSettingInfoCollection { get; set; } = new Collection<MapSettingInfoModel>();
    }
}
