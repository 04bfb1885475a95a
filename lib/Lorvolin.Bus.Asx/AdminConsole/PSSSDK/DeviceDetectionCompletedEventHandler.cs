namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>Handles the end of the device detection.</summary>
    public delegate void DeviceDetectionCompletedEventHandler(object sender, DeviceDetectionCompletedEventArgs e);
}
