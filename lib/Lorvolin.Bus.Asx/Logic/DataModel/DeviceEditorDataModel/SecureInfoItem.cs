using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>How a piece of equipment secures its communication.</summary>
    [Serializable]
    public class SecureInfoItem
    {
        /// <summary>Whether secure communication is on.</summary>
        public bool SecureEnable { get; set; }

        /// <summary>Certificate in use.</summary>
        public string CertificateName { get; set; } = string.Empty;
    }
}
