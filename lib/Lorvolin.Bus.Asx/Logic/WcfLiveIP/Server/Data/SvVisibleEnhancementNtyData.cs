using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Visibility enhancement (camera title) setting.
    /// </summary>
    [DataContract]
    public class SvVisibleEnhancementNtyData
    {
        /// <summary>
        /// Kind of enhancement.
        /// </summary>
        public enum EnhancementType
        {
            CameraTitle
        }

        /// <summary>Whether the camera title is shown.</summary>
        [DataMember]
        public bool textDisp;

        /// <summary>Font size.</summary>
        [DataMember]
        public int fontSize;

        /// <summary>Position.</summary>
        [DataMember]
        public int pos;
    }
}
