using System;

namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>A camera driven by an alarm linkage.</summary>
    [Serializable]
    public class LinkageCamData
    {
        /// <summary>Creates an empty entry.</summary>
        public LinkageCamData()
        {
        }

        /// <summary>Creates the entry of a camera.</summary>
        public LinkageCamData(int cameraId, string guid)
        {
            this.CameraID = cameraId;
            this.GUID = guid;
        }

        /// <summary>Camera ID.</summary>
        public int CameraID { get; set; }

        /// <summary>Unique ID of the camera.</summary>
        public string GUID { get; set; } = string.Empty;
    }
}
