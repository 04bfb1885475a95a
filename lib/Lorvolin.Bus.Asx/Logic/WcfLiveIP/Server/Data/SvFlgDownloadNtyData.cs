using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Movie export flag notification.
    /// </summary>
    [DataContract]
    public class SvFlgDownloadNtyData
    {
        /// <summary>Export in progress.</summary>
        [DataMember]
        public int flgDlForm;

        /// <summary>Control panel state.</summary>
        [DataMember]
        public int CtlPnlChk;
    }
}
