using System;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// The end of the network setting of devices; each device carries its result.
    /// </summary>
    public class IPAddressSetupCompletedEventArgs : EventArgs
    {
        /// <summary>Creates the event data.</summary>
        public IPAddressSetupCompletedEventArgs(DeviceData[] devices)
        {
            this.Devices = devices ?? new DeviceData[0];
        }

        /// <summary>The devices set.</summary>
        public DeviceData[] Devices { get; private set; }
    }
}
