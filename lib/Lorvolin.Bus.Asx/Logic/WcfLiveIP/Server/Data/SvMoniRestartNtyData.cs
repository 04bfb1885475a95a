using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Restart of the display of a camera.
    /// </summary>
    [DataContract]
    public class SvMoniRestartNtyData
    {
        /// <summary>
        /// Kind of restart.
        /// </summary>
        public enum RestartType
        {
            MultiNowStop,
            MultiRestart
        }

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int EquipmentId;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int CameraId;
    }
}
