using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The system-wide settings kept in the database.</summary>
    [Serializable]
    public class SystemSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>HTTP proxy address.</summary>
        public string HttpProxyAddress { get; set; } = string.Empty;

        /// <summary>HTTP proxy port.</summary>
        public int HttpProxyPortNo { get; set; }
    }
}
