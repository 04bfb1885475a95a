using System;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// The end of the device detection: Success with the devices found, or the reason none was.
    /// </summary>
    public class DeviceDetectionCompletedEventArgs : EventArgs
    {
        /// <summary>Creates the event data.</summary>
        public DeviceDetectionCompletedEventArgs(ErrorCode result, DeviceData[] devices)
        {
            this.Result = result;
            this.Devices = devices ?? new DeviceData[0];
        }

        /// <summary>Success when devices were found.</summary>
        public ErrorCode Result { get; private set; }

        /// <summary>The devices found.</summary>
        public DeviceData[] Devices { get; private set; }
    }
}
