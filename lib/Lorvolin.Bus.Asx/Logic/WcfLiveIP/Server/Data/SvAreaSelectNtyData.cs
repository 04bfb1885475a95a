using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Area selection notification.
    /// </summary>
    [DataContract]
    public class SvAreaSelectNtyData
    {
        /// <summary>Index of the live-monitor process that owns the area.</summary>
        [DataMember]
        public int procIdx;

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
