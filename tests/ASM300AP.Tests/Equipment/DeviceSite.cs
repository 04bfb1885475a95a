using System;
using System.Net;
using System.Net.Sockets;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// A site of device stand-ins on free loopback ports (a camera, a recorder recording since the site started,
    /// a face-matching server); the recorder and the camera registered with the program's EquipmentManager as the database would give them.
    /// </summary>
    public sealed class DeviceSite : IDisposable
    {
        /// <summary>
        /// Equipment ids the tests look up; 99 is used elsewhere as an id that was never loaded.
        /// </summary>
        public const int RecorderId = 1;
        public const int CameraId = 2;
        /// <summary>
        /// The CameraModel's own id, kept apart from the equipment id 2 it belongs to.
        /// </summary>
        private const int CameraCameraId = 21;

        public DeviceSite()
        {
            // The second argument 0 is passed to each device; the code reads the chosen port back
            // through Port.
            Camera = new CameraDevice("WV-S1131", 0);
            Recorder = new RecorderDevice("WJ-NX400", 0, 4);
            FaceServer = new FaceServerDevice("ASF950", 0);
            Camera.Start();
            Recorder.Start();
            FaceServer.Start();

            var recorder = new EquipmentModel
            {
                EquipmentId = RecorderId,
                EquipmentType = 0,
                CatalogName = Recorder.Model,
                IPAddress = "127.0.0.1",
                HttpPortNo = Recorder.Port,
                EquipmentLoginId = Recorder.User,
                EquipmentLoginPass = Recorder.Password,
                Authentication = HttpConnection.AuthenticationType.Digest,
                UseHttpFlag = true,
                TimeZone = 540,
                TimeZoneType = 1,
                SummerOnDateTime1 = new DateTime(2030, 3, 1),
                SummerOffDateTime1 = new DateTime(2030, 10, 1),
            };
            var camera = new EquipmentModel
            {
                EquipmentId = CameraId,
                EquipmentType = 1,
                CatalogName = Camera.Model,
                IPAddress = "127.0.0.1",
                HttpPortNo = Camera.Port,
            };
            // Keyed by 1, the same value as its ChannelId.
            camera.CameraList.Add(1, new CameraModel
            {
                CameraId = CameraCameraId,
                EquipmentId = CameraId,
                ChannelId = 1,
                CatalogName = Camera.Model,
                IPAddress = "127.0.0.1",
                HttpPortNo = Camera.Port,
                CameraLogId = Camera.User,
                CameraLogPass = Camera.Password,
                Authentication = HttpConnection.AuthenticationType.Digest,
            });
            // Registers both records with the singleton that every test in the collection reads,
            // which is why those tests run one after another.
            EquipmentManager.Instance.Load(new[] { recorder, camera });
        }

        public CameraDevice Camera { get; private set; }

        public RecorderDevice Recorder { get; private set; }

        public FaceServerDevice FaceServer { get; private set; }

        /// <summary>A connection to a stand-in as the setting windows build it.</summary>
        public static HttpConnection Connect(HttpDevice device, string password, HttpConnection.AuthenticationType authentication)
        {
            // The user comes from the device but the password from the caller, so a test can try a
            // wrong one; it is passed through SecureStringConverter.Encode.
            return new HttpConnection("127.0.0.1", device.Port, null, 0, false, device.User, SecureStringConverter.Encode(password), false, authentication);
        }

        /// <summary>A loopback port nothing listens on.</summary>
        public static int ClosedPort()
        {
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // port is handed back unused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Camera.Dispose();
            Recorder.Dispose();
            FaceServer.Dispose();
        }
    }
}
