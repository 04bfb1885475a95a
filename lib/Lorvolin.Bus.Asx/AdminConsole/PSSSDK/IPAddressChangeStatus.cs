namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// Result of changing a device's network settings.
    /// </summary>
    public enum IPAddressChangeStatus
    {
        /// <summary>The device kept its settings.</summary>
        NonChangeSuccess = 0,
        ChangeSuccess = 1,
        ChangeFailed = 2,
    }
}
