using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera privacy mode notification.
    /// </summary>
    [DataContract]
    public class SvCamPrivacyModeNtyData
    {
        /// <summary>
        /// Privacy mode operation.
        /// </summary>
        public enum PrivacyModeType
        {
            ON,
            OFF
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
