using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel
{
    /// <summary>The Active Directory connection settings.</summary>
    [Serializable]
    public class ADConnectModel
    {
        /// <summary>Whether users are checked against the directory.</summary>
        public bool ADConnectFlag { get; set; }

        /// <summary>Directory server.</summary>
        public string ServerAddress { get; set; } = string.Empty;

        /// <summary>LDAP port.</summary>
        public int PortNo { get; set; } = 389;

        /// <summary>Domain.</summary>
        public string DomainName { get; set; } = string.Empty;
    }
}
