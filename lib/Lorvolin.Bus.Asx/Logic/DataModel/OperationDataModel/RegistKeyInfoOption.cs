using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A registered licence key of an option.</summary>
    [Serializable]
    public class RegistKeyInfoOption
    {
        /// <summary>The registration key.</summary>
        public string RegistKey { get; set; } = string.Empty;

        /// <summary>Registration number.</summary>
        public string RegistrationNo { get; set; } = string.Empty;

        /// <summary>Product number.</summary>
        public string ProductNo { get; set; } = string.Empty;

        /// <summary>Key category (retail, demo...).</summary>
        public int Category { get; set; }

        /// <summary>When the key was registered.</summary>
        public DateTime RegistrationDate { get; set; }

        /// <summary>Whether the key is registered (0) or released.</summary>
        public int RegistrationExistence { get; set; }

        /// <summary>Option function of the key.</summary>
        public int Function { get; set; }
    }
}
