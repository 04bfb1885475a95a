using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Answer to SvJudgeImaegReq.
    /// </summary>
    [DataContract]
    public class SvJudgeImaegReqDataRes
    {
        /// <summary>Whether the request was handled.</summary>
        [DataMember]
        public bool result;

        /// <summary>Whether the area shows a camera image.</summary>
        [DataMember]
        public bool judgeImage;

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;
    }
}
