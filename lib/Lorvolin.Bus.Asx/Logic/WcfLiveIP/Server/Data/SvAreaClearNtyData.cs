using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Area clear notification.
    /// </summary>
    [DataContract]
    public class SvAreaClearNtyData
    {
        /// <summary>Area to clear.</summary>
        [DataMember]
        public int area;
    }
}
