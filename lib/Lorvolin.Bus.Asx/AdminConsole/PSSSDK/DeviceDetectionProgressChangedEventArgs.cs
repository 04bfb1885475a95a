using System.ComponentModel;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// How far the device detection has come (the share of its search time that has passed).
    /// </summary>
    public class DeviceDetectionProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>Creates the event data.</summary>
        public DeviceDetectionProgressChangedEventArgs(int progressPercentage)
            : base(progressPercentage, null)
        {
        }
    }
}
