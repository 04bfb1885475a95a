using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Live start of a camera in an area.
    /// </summary>
    [DataContract]
    public class SvLiveStartNtyData
    {
        /// <summary>
        /// Kind of start.
        /// </summary>
        public enum LiveType
        {
            START,
            AreaChange,
            LiveCamera,
            PaneChange
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;

        /// <summary>Alarm message shown with the image.</summary>
        [DataMember]
        public string alarmMessage;
    }
}
