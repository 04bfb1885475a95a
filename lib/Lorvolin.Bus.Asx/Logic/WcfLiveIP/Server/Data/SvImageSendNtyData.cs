using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Image sending notification.
    /// </summary>
    [DataContract]
    public class SvImageSendNtyData
    {
        /// <summary>
        /// Kind of sending.
        /// </summary>
        public enum SendType
        {
            MAIL,
            FTP
        }
    }
}
