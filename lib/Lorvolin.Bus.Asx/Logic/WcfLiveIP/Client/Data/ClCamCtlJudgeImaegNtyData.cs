using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Answer to SvCamCtlJudgeImaegNty.
    /// </summary>
    [DataContract]
    public class ClCamCtlJudgeImaegNtyData
    {
        /// <summary>
        /// What the answer is for.
        /// </summary>
        public enum MethodType
        {
            SAVE
        }

        /// <summary>Whether the area shows the camera image.</summary>
        [DataMember]
        public bool judgeImage;
    }
}
