using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Image information of all areas.
    /// </summary>
    [DataContract]
    public class SvImageInfoNtyData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Areas.</summary>
        [DataMember]
        public List<ImageAreaInfoData> area;
    }
}
