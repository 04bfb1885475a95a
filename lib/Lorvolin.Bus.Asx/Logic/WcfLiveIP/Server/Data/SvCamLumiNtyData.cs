using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera brightness notification.
    /// </summary>
    [DataContract]
    public class SvCamLumiNtyData
    {
        /// <summary>
        /// Brightness operation.
        /// </summary>
        public enum LumiType
        {
            UP,
            DOWN,
            RESET
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
