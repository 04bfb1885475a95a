using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Fisheye camera control notification.
    /// </summary>
    [DataContract]
    public class SvFisheyeCtlNtyData
    {
        /// <summary>
        /// Control.
        /// </summary>
        public enum FisheyeCtlDataType
        {
            DrivingSpeedType,
            Power,
            Release,
            ReleaseUndefined,
            SpeedType
        }

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;
    }
}
