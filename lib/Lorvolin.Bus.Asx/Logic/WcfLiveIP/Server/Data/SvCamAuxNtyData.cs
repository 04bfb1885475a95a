using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera AUX output notification.
    /// </summary>
    [DataContract]
    public class SvCamAuxNtyData
    {
        /// <summary>
        /// AUX operation.
        /// </summary>
        public enum AuxType
        {
            AUXON,
            AUXOFF,
            ExternalOut,
            Onoff
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>AUX terminal number.</summary>
        [DataMember]
        public int auxtId;
    }
}
