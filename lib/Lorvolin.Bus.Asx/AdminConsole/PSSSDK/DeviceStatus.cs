namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// State of a device found on the network, after the program tried to reach it.
    /// </summary>
    public enum DeviceStatus
    {
        Connected = 0,
        /// <summary>The device refused the user name or password.</summary>
        UserAuthenticationDisconnected = 1,
        FtpDisconnected = 2,
        /// <summary>The device gave no answer.</summary>
        Timeout = 3,
        HttpModelError = 4,
        HttpSoftwareError = 5,
        HttpTypeError = 6,
        AsmConnectionError = 7,
    }
}
