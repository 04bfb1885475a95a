using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Notification asking whether the camera of an area is the one being controlled, answered through ClCamCtlJudgeImaegNty.
    /// </summary>
    [DataContract]
    public class SvCamCtlJudgeImaegNtyData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
