// Stand-in for the network detection answer of the devices: listens on the detection UDP port and answers
// the program's CMD=SEARCH with one CMD=ANSWER per device, and CMD=SETIP by giving the device of that MAC
// address its new network settings (answered CMD=SETIP_ANSWER, RESULT=0; RESULT=1 when an address is invalid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSimulator
{
    public class DetectionResponder : IDisposable
    {
        private readonly List<HttpDevice> _devices;
        private UdpClient _client;

        public DetectionResponder(IEnumerable<HttpDevice> devices, int port)
        {
            _devices = devices.ToList();
            Port = port;
        }

        public int Port { get; private set; }

        public void Start()
        {
            _client = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            Port = ((IPEndPoint)_client.Client.LocalEndPoint).Port;
            var client = _client;
            new Thread(() => Loop(client)) { IsBackground = true, Name = "detection" }.Start();
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        private void Loop(UdpClient client)
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] data;
                try
                {
                    data = client.Receive(ref from);
                }
                catch (Exception)
                {
                    return;
                }
                Dictionary<string, string> message = Read(Encoding.UTF8.GetString(data));
                string command;
                message.TryGetValue("CMD", out command);
                if (command == "SEARCH")
                {
                    foreach (HttpDevice device in _devices)
                    {
                        Send(client, from, "CMD=ANSWER\r\nMODEL=" + device.Model + "\r\nMAC=" + device.Mac + "\r\nIP=" + device.IpAddress
                            + "\r\nHTTP_PORT=" + device.Port + "\r\nNAME=" + device.Name + "\r\nUSER_STATE=" + (string.IsNullOrEmpty(device.User) ? 1 : 2) + "\r\n");
                    }
                }
                else if (command == "SETIP")
                {
                    string mac = message.ContainsKey("MAC") ? message["MAC"] : string.Empty;
                    HttpDevice device = _devices.FirstOrDefault(d => string.Equals(d.Mac.Replace("-", ""), mac.Replace("-", "").Replace(":", ""), StringComparison.OrdinalIgnoreCase));
                    if (device == null)
                    {
                        continue;
                    }
                    IPAddress ip, mask, gateway;
                    bool valid = IPAddress.TryParse(Get(message, "IP"), out ip) && IPAddress.TryParse(Get(message, "MASK"), out mask)
                        && IPAddress.TryParse(Get(message, "GW"), out gateway);
                    // Only the IP address is taken over; the mask and gateway are parsed just to
                    // choose RESULT and are then dropped, whereas a device given new network
                    // settings keeps all three.
                    if (valid)
                    {
                        device.IpAddress = ip;
                    }
                    Send(client, from, "CMD=SETIP_ANSWER\r\nMAC=" + device.Mac + "\r\nRESULT=" + (valid ? 0 : 1) + "\r\n");
                }
            }
        }

        private static string Get(Dictionary<string, string> message, string key)
        {
            string value;
            return message.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static Dictionary<string, string> Read(string text)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var reader = new StringReader(text))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            return values;
        }

        private static void Send(UdpClient client, IPEndPoint to, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            client.Send(data, data.Length, to);
        }
    }
}
