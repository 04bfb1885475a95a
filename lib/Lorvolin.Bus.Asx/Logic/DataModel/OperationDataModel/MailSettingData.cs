using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A mail destination.</summary>
    [Serializable]
    public class MailSettingData
    {
        /// <summary>Destination ID.</summary>
        public int MailID { get; set; }

        /// <summary>Name.</summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>Mail address.</summary>
        public string MailAddr { get; set; } = string.Empty;
    }
}
