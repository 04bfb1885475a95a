using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Still picture notification.
    /// </summary>
    [DataContract]
    public class SvStillPictureNtyData
    {
        /// <summary>
        /// Still picture operation.
        /// </summary>
        public enum PicutureType
        {
            SAVE,
            PRINT
        }

        /// <summary>Save type.</summary>
        [DataMember]
        public int saveType;
    }
}
