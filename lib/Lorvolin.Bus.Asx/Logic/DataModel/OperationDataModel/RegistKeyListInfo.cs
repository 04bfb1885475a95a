using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One line of the registered licence key list as shown.</summary>
    [Serializable]
    public class RegistKeyListInfo
    {
        /// <summary>The registration key.</summary>
        public string RegistKey { get; set; } = string.Empty;

        /// <summary>Product as shown.</summary>
        public string ProductNo { get; set; } = string.Empty;

        /// <summary>Category as shown.</summary>
        public string Category { get; set; } = string.Empty;

        /// <summary>When the key was registered.</summary>
        public DateTime RegistrationDate { get; set; }

        /// <summary>Whether the key is registered (0) or released.</summary>
        public int RegistrationExistence { get; set; }

        /// <summary>State as shown.</summary>
        public string State { get; set; } = string.Empty;
    }
}
