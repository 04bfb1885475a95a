using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera focus notification.
    /// </summary>
    [DataContract]
    public class SvCamFocusNtyData
    {
        /// <summary>
        /// Focus operation.
        /// </summary>
        public enum FocusType
        {
            NEAR,
            FAR,
            STOP,
            AUTO
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
