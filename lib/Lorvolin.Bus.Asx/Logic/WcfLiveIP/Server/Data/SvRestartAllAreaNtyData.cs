using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Restart of all areas.
    /// </summary>
    [DataContract]
    public class SvRestartAllAreaNtyData
    {
        /// <summary>Play state to restart in.</summary>
        [DataMember]
        public int val;
    }
}
