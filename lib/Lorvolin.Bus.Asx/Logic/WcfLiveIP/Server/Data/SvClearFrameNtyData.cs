using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Clear frame notification (-1: hide).
    /// </summary>
    [DataContract]
    public class SvClearFrameNtyData
    {
        /// <summary>Screen layout (area mode).</summary>
        [DataMember]
        public int mode;

        /// <summary>Area.</summary>
        [DataMember]
        public int area;
    }
}
