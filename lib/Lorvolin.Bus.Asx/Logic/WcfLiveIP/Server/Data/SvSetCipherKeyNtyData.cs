using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Decryption key of a camera.
    /// </summary>
    [DataContract]
    public class SvSetCipherKeyNtyData
    {
        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;

        /// <summary>Key.</summary>
        [DataMember]
        public string cipherKey;
    }
}
