using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// SD recording control.
    /// </summary>
    [DataContract]
    public class SvSdRecordingCtlNtyData
    {
        /// <summary>
        /// SD recording operation.
        /// </summary>
        public enum SdRecordingType
        {
            START,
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
