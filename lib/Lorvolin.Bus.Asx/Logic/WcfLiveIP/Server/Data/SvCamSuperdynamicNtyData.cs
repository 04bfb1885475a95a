using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera super-dynamic notification.
    /// </summary>
    [DataContract]
    public class SvCamSuperdynamicNtyData
    {
        /// <summary>
        /// Super-dynamic operation.
        /// </summary>
        public enum SuperdynamicType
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
