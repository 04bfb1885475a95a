using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Alarm frame display notification for one area.
    /// </summary>
    [DataContract]
    public class SvAlarmFrameNtyData
    {
        /// <summary>Area the frame is drawn around.</summary>
        [DataMember]
        public int area;

        /// <summary>Screen layout (area mode).</summary>
        [DataMember]
        public int mode;

        /// <summary>Frame colour.</summary>
        [DataMember]
        public int color;

        /// <summary>Frame effect (steady or blinking).</summary>
        [DataMember]
        public int effect;
    }
}
