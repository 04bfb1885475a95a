namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// Whether a device found on the network has its administrator user registered.
    /// </summary>
    public enum UserAuthState
    {
        UnknownState = 0,
        NoUser = 1,
        RegistUser = 2,
        Unnecessary = 3,
    }
}
