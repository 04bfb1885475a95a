using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// The network interface of this PC through which devices are found and given their network settings.
    /// </summary>
    public class EasyIpSettingInfo
    {
        /// <summary>The interface: the loopback one for a loopback detection address, otherwise the first working interface with an IPv4 address.</summary>
        public NetworkInterface NetworkInterface
        {
            get
            {
                bool loopback = IPAddress.IsLoopback(EquipmentDetection.Instance.Destination.Address);
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                return interfaces.FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up
                        && (n.NetworkInterfaceType == NetworkInterfaceType.Loopback) == loopback
                        && n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
                    ?? interfaces.FirstOrDefault();
            }
        }
    }
}
