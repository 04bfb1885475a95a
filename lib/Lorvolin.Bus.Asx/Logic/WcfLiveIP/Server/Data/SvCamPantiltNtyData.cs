using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera pan and tilt notification.
    /// </summary>
    [DataContract]
    public class SvCamPantiltNtyData
    {
        /// <summary>
        /// Pan and tilt operation.
        /// </summary>
        public enum PantiltPantiltType
        {
            MOVE,
            STOP
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Horizontal position.</summary>
        [DataMember]
        public int X;

        /// <summary>Vertical position.</summary>
        [DataMember]
        public int Y;
    }
}
