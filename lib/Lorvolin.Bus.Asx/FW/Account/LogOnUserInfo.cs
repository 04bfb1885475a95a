using System;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// The logged-on user as the database service describes it: account, rights and camera partition.
    /// </summary>
    [Serializable]
    public class LogOnUserInfo
    {
        public LogOnUserInfo()
        {
            UserId = string.Empty;
            Password = string.Empty;
            OperateLevelInfo = new OperateLevelInfo();
            CameraPartition = new CameraPartition();
        }

        /// <summary>Sequence number of the user (the key of the user table).</summary>
        public int UserSeq { get; set; }

        /// <summary>Log-on name.</summary>
        public string UserId { get; set; }

        /// <summary>Password, encrypted as the database stores it (DBCommon.TDesToString decrypts it).</summary>
        public string Password { get; set; }

        /// <summary>AsDbInterface.Enum.AdminFlagType: whether the user may change the settings.</summary>
        public int AdminFlag { get; set; }

        /// <summary>Operation level and granted function categories.</summary>
        public OperateLevelInfo OperateLevelInfo { get; set; }

        /// <summary>Equipments and cameras given to the user.</summary>
        public CameraPartition CameraPartition { get; set; }
    }
}
