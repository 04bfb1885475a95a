using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Alarm automatic return notification: the monitor state and layout to return to.
    /// </summary>
    [DataContract]
    public class SvAlarmAutoRetNtyData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Monitor state to return to.</summary>
        [DataMember]
        public int monitaStateType;
    }
}
