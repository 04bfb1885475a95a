using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Live display of an alarm.
    /// </summary>
    [DataContract]
    public class SvLiveAlarmExecNtyData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Area the alarm camera is shown in.</summary>
        [DataMember]
        public int dispScrNo;

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;

        /// <summary>Alarm message.</summary>
        [DataMember]
        public string message;
    }
}
