using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>A network microphone read from a device.</summary>
    [Serializable]
    public class NetworkMicInfoItem
    {
        /// <summary>Camera the microphone is linked to.</summary>
        public int CameraId { get; set; }

        /// <summary>Whether audio and video timing are corrected.</summary>
        public bool AvTiming { get; set; }
    }
}
