using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// The datagrams of the device detection, exchanged over UDP with the devices: text of key=value lines.
    /// The program sends <c>CMD=SEARCH</c> to the detection address; each device answers <c>CMD=ANSWER</c> with
    /// MODEL, MAC, IP, HTTP_PORT, NAME and USER_STATE (a <see cref="UserAuthState"/> number). The program sends
    /// <c>CMD=SETIP</c> with MAC, IP, MASK and GW to the detection address; the device of that MAC answers
    /// <c>CMD=SETIP_ANSWER</c> with MAC and RESULT (0: set).
    /// The detection address and port are the settings DeviceDetectionAddress and DeviceDetectionPort.
    /// </summary>
    public static class DetectionMessage
    {
        /// <summary>Address the search goes to when no setting gives one (this PC; a real network takes its broadcast address).</summary>
        public const string DEFAULT_ADDRESS = "127.0.0.1";

        /// <summary>Port the devices listen on when no setting gives one.</summary>
        public const int DEFAULT_PORT = 10670;

        /// <summary>Where the search and the network settings are sent unless told otherwise: the settings' address and port.</summary>
        public static IPEndPoint DefaultDestination
        {
            get
            {
                ConstantManager settings = ConstantManager.Instance;
                string address = settings.CheckKey("DeviceDetectionAddress") ? settings.GetAsString("DeviceDetectionAddress") : DEFAULT_ADDRESS;
                int port = settings.CheckKey("DeviceDetectionPort") ? settings.GetAsInt("DeviceDetectionPort") : DEFAULT_PORT;
                return new IPEndPoint(IPAddress.Parse(address), port);
            }
        }

        /// <summary>A socket that may send to the detection address and reads answers.</summary>
        public static UdpClient Open()
        {
            var client = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            client.EnableBroadcast = true;
            return client;
        }

        /// <summary>Sends a datagram.</summary>
        public static void Send(UdpClient client, IPEndPoint destination, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            client.Send(data, data.Length, destination);
        }

        /// <summary>Waits for a datagram until a deadline.</summary>
        /// <returns>The datagram read, or null when the deadline passed.</returns>
        public static CgiAnswer Receive(UdpClient client, DateTime deadline)
        {
            int wait = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
            if (wait <= 0)
            {
                return null;
            }
            client.Client.ReceiveTimeout = wait;
            try
            {
                IPEndPoint from = null;
                byte[] data = client.Receive(ref from);
                return new CgiAnswer(Encoding.UTF8.GetString(data));
            }
            catch (SocketException)
            {
                return null;
            }
        }
    }
}
