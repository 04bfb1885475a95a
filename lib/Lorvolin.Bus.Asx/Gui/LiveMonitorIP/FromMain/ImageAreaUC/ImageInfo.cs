namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// The camera an area of the image area shows.
    /// </summary>
    public struct ImageInfo
    {
        /// <summary>Equipment identifier (0: none).</summary>
        public int equipmentID;

        /// <summary>Equipment name.</summary>
        public string equipmentName;

        /// <summary>Equipment type (DBEquipmentType).</summary>
        public int equipmentType;

        /// <summary>Camera identifier (0: none).</summary>
        public int cameraID;

        /// <summary>Camera channel.</summary>
        public int cameraCH;

        /// <summary>Camera name.</summary>
        public string cameraName;

        /// <summary>Image type ("NW").</summary>
        public string type;

        /// <summary>Icon type of the equipment.</summary>
        public string iconType;

        /// <summary>Image source of the camera.</summary>
        public int getTarget;

        /// <summary>Stream shown of a camera recording two at once (0: single, 1: double).</summary>
        public int streamType;

        /// <summary>Whether the image is live (false: playback).</summary>
        public bool isLive;

        /// <summary>What is shown with the image.</summary>
        public AdditionImageInfo additionImageInfo;
    }
}
