using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera zoom notification.
    /// </summary>
    [DataContract]
    public class SvCamZoomNtyData
    {
        /// <summary>
        /// Zoom operation.
        /// </summary>
        public enum ZoomType
        {
            TELE,
            WIDE,
            STOP
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;
    }
}
