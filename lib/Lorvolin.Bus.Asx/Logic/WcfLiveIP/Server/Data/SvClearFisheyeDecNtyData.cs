using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Fisheye distortion correction mode notification.
    /// </summary>
    [DataContract]
    public class SvClearFisheyeDecNtyData
    {
        /// <summary>Correction mode (FishEyeReceiveModeType).</summary>
        [DataMember]
        public int decodeMode;
    }
}
