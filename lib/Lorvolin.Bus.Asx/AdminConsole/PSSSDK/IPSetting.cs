using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// Gives devices found by the detection their network settings (see <see cref="DetectionMessage"/>).
    /// </summary>
    public class IPSetting
    {
        /// <summary>How long a device is given to answer, in milliseconds.</summary>
        public const int ANSWER_TIMEOUT = 5000;

        /// <summary>Result code of a device that gave no answer.</summary>
        public const int RESULT_NO_ANSWER = -1;

        /// <summary>Creates the setting, sent where the device detection sends its search.</summary>
        public IPSetting()
        {
            this.Destination = EquipmentDetection.Instance.Destination;
        }

        /// <summary>Where the settings are sent.</summary>
        public IPEndPoint Destination { get; set; }

        /// <summary>Sends the devices their settings (IPAddress, SubnetMask, Gateway) and reports on a worker thread.</summary>
        /// <returns>Success when the settings are being sent; Unknown when there is nothing to send or it could not be sent.</returns>
        public ErrorCode SetupIPAddress(DeviceData[] devices, IPAddressSetupProgressChangedEventHandler progressChanged,
            IPAddressSetupCompletedEventHandler completed)
        {
            if (devices == null || devices.Length == 0 || devices.Any(d => d.MACAddress == null || d.IPAddress == null))
            {
                return ErrorCode.Unknown;
            }
            UdpClient client;
            try
            {
                client = DetectionMessage.Open();
            }
            catch (SocketException ex)
            {
                APLog.Print("IPSetting", APLog.LogLevel.ERROR, "SetupIPAddress() " + ex.Message);
                return ErrorCode.Unknown;
            }

            var thread = new Thread(() =>
            {
                using (client)
                {
                    for (int i = 0; i < devices.Length; i++)
                    {
                        this.Setup(client, devices[i]);
                        progressChanged?.Invoke(this, new IPAddressSetupProgressChangedEventArgs((i + 1) * 100 / devices.Length));
                    }
                }
                completed?.Invoke(this, new IPAddressSetupCompletedEventArgs(devices));
            }) { IsBackground = true, Name = "IPSetting" };
            thread.Start();
            return ErrorCode.Success;
        }

        /// <summary>Sends one device its settings and waits for its answer.</summary>
        private void Setup(UdpClient client, DeviceData device)
        {
            string mac = string.Join("-", device.MACAddress.GetAddressBytes().Select(b => b.ToString("X2")));
            try
            {
                DetectionMessage.Send(client, this.Destination, string.Format(
                    "CMD=SETIP\r\nMAC={0}\r\nIP={1}\r\nMASK={2}\r\nGW={3}\r\n", mac, device.IPAddress, device.SubnetMask, device.Gateway));
            }
            catch (SocketException ex)
            {
                APLog.Print("IPSetting", APLog.LogLevel.ERROR, "Setup() " + ex.Message);
                device.Result = RESULT_NO_ANSWER;
                device.IPAddressChangeStatus = IPAddressChangeStatus.ChangeFailed;
                return;
            }

            DateTime deadline = DateTime.UtcNow.AddMilliseconds(ANSWER_TIMEOUT);
            while (true)
            {
                CgiAnswer answer = DetectionMessage.Receive(client, deadline);
                if (answer == null)
                {
                    device.Result = RESULT_NO_ANSWER;
                    device.IPAddressChangeStatus = IPAddressChangeStatus.ChangeFailed;
                    return;
                }
                if (answer.GetString("CMD") == "SETIP_ANSWER" && string.Equals(answer.GetString("MAC"), mac, StringComparison.OrdinalIgnoreCase))
                {
                    device.Result = answer.GetInt("RESULT", RESULT_NO_ANSWER);
                    device.IPAddressChangeStatus = device.Result == 0 ? IPAddressChangeStatus.ChangeSuccess : IPAddressChangeStatus.ChangeFailed;
                    return;
                }
            }
        }
    }
}
