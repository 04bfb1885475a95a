namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>Handles the end of the network setting of devices.</summary>
    public delegate void IPAddressSetupCompletedEventHandler(object sender, IPAddressSetupCompletedEventArgs e);
}
