using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera wiper notification.
    /// </summary>
    [DataContract]
    public class SvWiperNtyData
    {
        /// <summary>
        /// Wiper operation.
        /// </summary>
        public enum Type
        {
            WiperON,
            WiperOFF
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Wiper type.</summary>
        [DataMember]
        public int wiperType;
    }
}
