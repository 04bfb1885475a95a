using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>A concurrent-access licence (CAL) server setting.</summary>
    [Serializable]
    public class CalServerSettingModel
    {
        /// <summary>Server ID (0 for a new one).</summary>
        public int CalServerID { get; set; }

        /// <summary>Server name.</summary>
        public string CalServerName { get; set; } = string.Empty;

        /// <summary>Catalog name as shown.</summary>
        public string DispCatalogName { get; set; } = string.Empty;

        /// <summary>Firmware version.</summary>
        public string VersionNo { get; set; } = string.Empty;

        /// <summary>IP address.</summary>
        public string IpAddress { get; set; } = string.Empty;

        /// <summary>HTTP port.</summary>
        public int PortNo { get; set; }

        /// <summary>MAC address.</summary>
        public string MacAddress { get; set; } = string.Empty;

        /// <summary>Log-on user.</summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>Log-on password.</summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>Whether the proxy is used.</summary>
        public bool IsProxy { get; set; }
    }
}
