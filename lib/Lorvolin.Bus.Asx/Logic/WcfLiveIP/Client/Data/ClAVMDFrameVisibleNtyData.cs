using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// AVMD frame display chosen in the live monitor.
    /// </summary>
    [DataContract]
    public class ClAVMDFrameVisibleNtyData
    {
        /// <summary>0: hidden, 1: frame, 2: frame 2.</summary>
        [DataMember]
        public int Param;
    }
}
