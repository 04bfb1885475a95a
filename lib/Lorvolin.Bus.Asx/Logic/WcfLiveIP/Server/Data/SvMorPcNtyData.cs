using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// PC MOR mode notification.
    /// </summary>
    [DataContract]
    public class SvMorPcNtyData
    {
        /// <summary>
        /// Kind of notification.
        /// </summary>
        public enum MorPcType
        {
            PC_MOR_SETTIMG
        }

        /// <summary>Whether the PC MOR mode is set.</summary>
        [DataMember]
        public bool pcMorFlag;
    }
}
