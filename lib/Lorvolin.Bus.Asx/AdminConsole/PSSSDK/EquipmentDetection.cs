using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// Finds the devices on the network (see <see cref="DetectionMessage"/>): sends the search, gathers the answers
    /// for the search time, and reports progress and the devices found through <see cref="ChangeEvent"/> and
    /// <see cref="CompEvent"/>, raised on the thread that started the detection (the window's thread, through its
    /// synchronization context; on the worker thread when the starter has none).
    /// </summary>
    public class EquipmentDetection
    {
        /// <summary>Share of the search time between two progress reports, in percent.</summary>
        private const int PROGRESS_STEP = 10;

        private static readonly EquipmentDetection _instance = new EquipmentDetection();

        private readonly object _lock = new object();
        private bool _busy;

        private EquipmentDetection()
        {
            this.EasyIpSettingInfo = new EasyIpSettingInfo();
            this.Destination = DetectionMessage.DefaultDestination;
        }

        /// <summary>The one detection.</summary>
        public static EquipmentDetection Instance
        {
            get { return _instance; }
        }

        /// <summary>Receives the progress of the detection.</summary>
        public static DeviceDetectionProgressChangedEventHandler ChangeEvent { get; set; }

        /// <summary>Receives the end of the detection.</summary>
        public static DeviceDetectionCompletedEventHandler CompEvent { get; set; }

        /// <summary>Where the search is sent (the detection address and port of the settings).</summary>
        public IPEndPoint Destination { get; private set; }

        /// <summary>The network interface the devices are found through.</summary>
        public EasyIpSettingInfo EasyIpSettingInfo { get; private set; }

        /// <summary>Starts a detection; its events are raised through the caller's synchronization context.</summary>
        /// <param name="searchSeconds">How long answers are gathered.</param>
        /// <returns>Success when it started; Unknown when a detection is still running or the search could not be sent.</returns>
        public ErrorCode startDeviceDetection(int searchSeconds)
        {
            UdpClient client;
            SynchronizationContext context = SynchronizationContext.Current;
            lock (this._lock)
            {
                if (this._busy || searchSeconds <= 0)
                {
                    return ErrorCode.Unknown;
                }
                try
                {
                    client = DetectionMessage.Open();
                    DetectionMessage.Send(client, this.Destination, "CMD=SEARCH\r\n");
                }
                catch (Exception ex)
                {
                    APLog.Print("EquipmentDetection", APLog.LogLevel.ERROR, "startDeviceDetection() " + ex.Message);
                    return ErrorCode.Unknown;
                }
                this._busy = true;
            }

            var thread = new Thread(() => this.Gather(client, searchSeconds, context)) { IsBackground = true, Name = "EquipmentDetection" };
            thread.Start();
            return ErrorCode.Success;
        }

        /// <summary>The caller has taken the result; a new detection may start.</summary>
        public void DeviceDetectionCompleted()
        {
            lock (this._lock)
            {
                this._busy = false;
            }
        }

        /// <summary>Gathers the answers for the search time, then reports the devices found.</summary>
        private void Gather(UdpClient client, int searchSeconds, SynchronizationContext context)
        {
            var devices = new List<DeviceData>();
            var macs = new HashSet<string>();
            DateTime start = DateTime.UtcNow;
            DateTime end = start.AddSeconds(searchSeconds);
            int reported = 0;
            using (client)
            {
                while (DateTime.UtcNow < end)
                {
                    DateTime nextReport = start.AddMilliseconds(searchSeconds * 10.0 * (reported + PROGRESS_STEP));
                    var answer = DetectionMessage.Receive(client, nextReport < end ? nextReport : end);
                    if (answer != null)
                    {
                        DeviceData device = ReadAnswer(answer);
                        if (device != null && macs.Add(device.MACAddress.ToString()))
                        {
                            devices.Add(device);
                        }
                    }
                    int percent = (int)Math.Min(100, (DateTime.UtcNow - start).TotalMilliseconds * 100 / (searchSeconds * 1000.0));
                    if (percent >= reported + PROGRESS_STEP)
                    {
                        reported = percent - percent % PROGRESS_STEP;
                        int percentReported = reported;
                        Raise(context, () => ChangeEvent?.Invoke(this, new DeviceDetectionProgressChangedEventArgs(percentReported)));
                    }
                }
            }
            if (reported < 100)
            {
                Raise(context, () => ChangeEvent?.Invoke(this, new DeviceDetectionProgressChangedEventArgs(100)));
            }
            Raise(context, () => CompEvent?.Invoke(this, new DeviceDetectionCompletedEventArgs(devices.Count > 0 ? ErrorCode.Success : ErrorCode.Unknown, devices.ToArray())));
        }

        /// <summary>Runs an event on the starter's context, or here when it has none.</summary>
        private static void Raise(SynchronizationContext context, Action raise)
        {
            if (context == null)
            {
                raise();
            }
            else
            {
                context.Post(_ => raise(), null);
            }
        }

        /// <summary>Reads a device's answer; null when the datagram is no answer.</summary>
        private static DeviceData ReadAnswer(CgiAnswer answer)
        {
            IPAddress address;
            if (answer.GetString("CMD") != "ANSWER" || !IPAddress.TryParse(answer.GetString("IP"), out address))
            {
                return null;
            }
            PhysicalAddress mac;
            try
            {
                mac = PhysicalAddress.Parse(answer.GetString("MAC", string.Empty).Replace(":", "-").ToUpperInvariant());
            }
            catch (FormatException)
            {
                return null;
            }
            return new DeviceData
            {
                ModelName = answer.GetString("MODEL", string.Empty),
                MACAddress = mac,
                IPAddress = address,
                HTTPPort = answer.GetInt("HTTP_PORT", 80),
                CameraName = answer.GetString("NAME", string.Empty),
                UserAuthState = (UserAuthState)answer.GetInt("USER_STATE"),
            };
        }
    }
}
