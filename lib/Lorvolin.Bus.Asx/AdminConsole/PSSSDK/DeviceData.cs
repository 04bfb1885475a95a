using System.Net;
using System.Net.NetworkInformation;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// A device found on the network by the device detection, and the network settings it is to be given.
    /// </summary>
    public class DeviceData
    {
        /// <summary>Model (catalog) name.</summary>
        public string ModelName { get; set; }

        /// <summary>MAC address.</summary>
        public PhysicalAddress MACAddress { get; set; }

        /// <summary>IP address (the one found, or the one to set).</summary>
        public IPAddress IPAddress { get; set; }

        /// <summary>Subnet mask to set.</summary>
        public IPAddress SubnetMask { get; set; }

        /// <summary>Default gateway to set.</summary>
        public IPAddress Gateway { get; set; }

        /// <summary>HTTP port.</summary>
        public int HTTPPort { get; set; }

        /// <summary>Camera title the device gives itself.</summary>
        public string CameraName { get; set; }

        /// <summary>Whether the device's administrator is registered.</summary>
        public UserAuthState UserAuthState { get; set; }

        /// <summary>Result code the device answered to the network setting (0: set).</summary>
        public int Result { get; set; }

        /// <summary>Result of the network setting.</summary>
        public IPAddressChangeStatus IPAddressChangeStatus { get; set; }
    }
}
