using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The external connection (HTTP command interface) setting.</summary>
    [Serializable]
    public class ExternalConnInfoSettingModel
    {
        /// <summary>Whether external systems may connect (1) or not (0).</summary>
        public int ExternalConnectionFlg { get; set; }

        /// <summary>Port listened on.</summary>
        public int Port { get; set; }

        /// <summary>Whether HTTPS is used (1) or not (0).</summary>
        public int Ssl { get; set; }

        /// <summary>Whether the user is authenticated (1) or not (0).</summary>
        public int UserAuthenticationFlg { get; set; }

        /// <summary>Authentication method.</summary>
        public int Authentication { get; set; }

        /// <summary>User ID.</summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>Password.</summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>Whether an external system may close the program (1) or not (0).</summary>
        public int ClosePermissionFlg { get; set; }
    }
}
