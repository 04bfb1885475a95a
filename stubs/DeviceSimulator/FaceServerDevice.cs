// Stand-in for a face-matching server (ASF900/ASF950): its server data (version, interface version,
// operation mode, particular-person list) and the cameras it matches, named by GUID, in its catalog.
// Cameras are added to it with GET /cgi-bin/set_matching_camera?ip=ADDRESS&port=PORT, or with the simulator's
// console line "face PORT ip=ADDRESS port=PORT".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace DeviceSimulator
{
    public class FaceServerDevice : HttpDevice
    {
        private readonly List<Tuple<string, int>> _cameras = new List<Tuple<string, int>>();

        public FaceServerDevice(string model, int port)
            : base("fmserver", model, port)
        {
            Auth = AuthMode.None;
            ServerVersion = "2.1.0";
            IfVersion = model.Contains("950") ? 500 : 400;
            OperationMode = 1;
            ParticularPerson = "Watch list";
        }

        public string ServerVersion { get; set; }
        public int IfVersion { get; set; }
        public int OperationMode { get; set; }
        public string ParticularPerson { get; set; }

        /// <summary>GUID the server gives a camera: its IPv4 address in the last four bytes.</summary>
        public static string CameraGuid(string address)
        {
            byte[] ip = IPAddress.Parse(address).GetAddressBytes();
            return "6f1c2a3b-0000-4000-8000-0000" + string.Concat(ip.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
        }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            yield return Pair("EQUIPMENT_TYPE", 4);
            yield return Pair("SERVER_VERSION", ServerVersion);
            yield return Pair("IF_VERSION", IfVersion);
            yield return Pair("ENCRYPTION_SUPPORT", IfVersion >= 500 ? 1 : 0);
            yield return Pair("OPERATION_MODE", OperationMode);
            yield return Pair("PARTICULAR_PERSON", ParticularPerson);
            yield return Pair("CHANNEL_ASSIGNMENT", _cameras.Count > 0 ? 1 : 0);
            yield return Pair("NODE_COUNT", _cameras.Count);
            yield return Pair("CAMERA_COUNT", _cameras.Count);
            for (int i = 0; i < _cameras.Count; i++)
            {
                string guid = CameraGuid(_cameras[i].Item1);
                yield return Pair("NODE" + (i + 1) + "_GUID", guid);
                yield return Pair("NODE" + (i + 1) + "_NAME", "Node " + (i + 1));
                yield return Pair("CAM" + (i + 1) + "_CH", i + 1);
                yield return Pair("CAM" + (i + 1) + "_IP", guid);
                yield return Pair("CAM" + (i + 1) + "_PORT", _cameras[i].Item2);
            }
        }

        protected override DeviceResponse HandleDevice(DeviceRequest request)
        {
            if (request.Path.ToLowerInvariant() != "/cgi-bin/set_matching_camera")
            {
                return null;
            }
            IPAddress address;
            int port;
            if (!IPAddress.TryParse(request.Query["ip"] ?? string.Empty, out address)
                || !int.TryParse(request.Query["port"] ?? "80", NumberStyles.None, CultureInfo.InvariantCulture, out port))
            {
                return DeviceResponse.Text("NG\r\n", 400);
            }
            _cameras.RemoveAll(c => c.Item1 == address.ToString());
            _cameras.Add(Tuple.Create(address.ToString(), port));
            return DeviceResponse.Text("OK\r\n");
        }
    }
}
