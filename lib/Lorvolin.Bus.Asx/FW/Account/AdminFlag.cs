namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// UserDataModel.AdminFlag: whether the user is an administrator (may change the settings).
    /// </summary>
    public enum AdminFlag
    {
        /// <summary>Not an administrator.</summary>
        OFF = 0,

        /// <summary>Administrator.</summary>
        ON = 1,
    }
}
