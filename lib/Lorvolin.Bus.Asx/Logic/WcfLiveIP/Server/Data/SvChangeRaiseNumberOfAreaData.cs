using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Change of the number of areas of the focus layout.
    /// </summary>
    [DataContract]
    public class SvChangeRaiseNumberOfAreaData
    {
        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Who asked for the change.</summary>
        [DataMember]
        public ConstantManager.CallControls callControl;
    }
}
