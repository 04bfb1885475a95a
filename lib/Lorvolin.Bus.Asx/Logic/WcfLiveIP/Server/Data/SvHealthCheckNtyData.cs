using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Equipment health check setting.
    /// </summary>
    [DataContract]
    public class SvHealthCheckNtyData
    {
        /// <summary>
        /// Health check setting.
        /// </summary>
        public enum HealthCheckSetType
        {
            START,
            STOP
        }

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;
    }
}
