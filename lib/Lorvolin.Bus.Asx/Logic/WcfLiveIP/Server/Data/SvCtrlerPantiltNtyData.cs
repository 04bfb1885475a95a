using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Pan and tilt from a controller.
    /// </summary>
    [DataContract]
    public class SvCtrlerPantiltNtyData
    {
        /// <summary>
        /// Start or end of the operation.
        /// </summary>
        public enum PantiltType
        {
            PAN_TILT_START,
            PAN_TILT_END
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Pan speed.</summary>
        [DataMember]
        public int pan;

        /// <summary>Tilt speed.</summary>
        [DataMember]
        public int tilt;

        /// <summary>Zoom speed.</summary>
        [DataMember]
        public int zoom;

        /// <summary>Direction.</summary>
        [DataMember]
        public string direct;
    }
}
