using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Cropping area notification.
    /// </summary>
    [DataContract]
    public class SvCroppingNtyData
    {
        /// <summary>
        /// Kind of cropping area.
        /// </summary>
        public enum CroppingAreaType
        {
            None,
            ALL,
            ALL_TYPE,
            Cancel,
            GROUP,
            NoTransmission,
            SINGLE,
            RECT_DISPLAY
        }

        /// <summary>Cropping data (group or area number).</summary>
        [DataMember]
        public string msgdata;
    }
}
