namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>Handles the progress of the device detection.</summary>
    public delegate void DeviceDetectionProgressChangedEventHandler(object sender, DeviceDetectionProgressChangedEventArgs e);
}
