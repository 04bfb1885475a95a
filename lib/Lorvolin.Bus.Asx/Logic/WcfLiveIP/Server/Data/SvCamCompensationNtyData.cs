using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera image compensation notification.
    /// </summary>
    [DataContract]
    public class SvCamCompensationNtyData
    {
        /// <summary>
        /// Kind of compensation.
        /// </summary>
        public enum CompensationType
        {
            ON,
            OFF
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Compensation value.</summary>
        [DataMember]
        public string compensationValue;
    }
}
