using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Clear notification of an area showing a search result.
    /// </summary>
    [DataContract]
    public class SvAreaClearSearchNtyData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
