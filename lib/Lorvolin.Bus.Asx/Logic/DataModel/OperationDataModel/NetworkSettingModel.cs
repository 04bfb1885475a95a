using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The network (proxy) settings of the system.</summary>
    [Serializable]
    public class NetworkSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>HTTP proxy address.</summary>
        public string HttpProxyAddress { get; set; } = string.Empty;

        /// <summary>HTTP proxy port.</summary>
        public int HttpProxyPortNo { get; set; }

        /// <summary>FTP proxy address.</summary>
        public string FtpProxyAddress { get; set; } = string.Empty;

        /// <summary>FTP proxy port.</summary>
        public int FtpProxyPortNo { get; set; }

        /// <summary>FTP mode (active or passive).</summary>
        public int FtpMode { get; set; }
    }
}
