namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>Handles the progress of the network setting of devices.</summary>
    public delegate void IPAddressSetupProgressChangedEventHandler(object sender, IPAddressSetupProgressChangedEventArgs e);
}
