// Stand-in for a network camera: its capability list (GET /cgi-bin/getinfo?FILE=capability and
// FILE=capability_version), its picture (GET /cgi-bin/camera), its settings (see HttpDevice) and the recordings of its SD memory card
// (GET /cgi-bin/sd_session, GET /cgi-bin/sd_filelist, and the recording of a start in the session: GET /cgi-bin/sd_download?uid=..&time=..).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DeviceSimulator
{
    public class CameraDevice : HttpDevice
    {
        private string _sessionUid;

        public CameraDevice(string model, int port)
            : base("camera", model, port)
        {
            CapabilityVersion = "1.10";
            Capability = new Dictionary<string, string>
            {
                { "TYPE", "Camera" },
                { "PAN_TILT_TYPE", "0" },
                { "COMPRESS_TYPES", "1,3,5" },
                { "DEFAULT_COMPRESS_TYPE", "3" },
                { "RESOLUTION_TYPES", "8,10,15,16" },
                { "DEFAULT_RESOLUTION_TYPE", "16" },
                { "FISHEYE", "0" },
                { "CROPPING", "0" },
                { "FOUR_STREAM", "0" },
                { "WIPER", "0" },
                { "MIKAMI", "0" },
                { "RS485", "0" },
                { "EVENT", "1" },
            };
            SdRecording = new RecordingClock(() => Started, 10);
        }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            return OwnCamera(1);
        }

        /// <summary>Version of the capability list.</summary>
        public string CapabilityVersion { get; set; }

        /// <summary>The camera model's functions.</summary>
        public Dictionary<string, string> Capability { get; private set; }

        /// <summary>What the SD memory card holds.</summary>
        public RecordingClock SdRecording { get; private set; }

        protected override DeviceResponse HandleDevice(DeviceRequest request)
        {
            string path = request.Path.ToLowerInvariant();
            if (path == "/cgi-bin/getinfo" && request.Query["FILE"] == "capability_version")
            {
                return DeviceResponse.Values(new[] { Pair("MODEL", Model), Pair("VERSION", CapabilityVersion) });
            }
            if (path == "/cgi-bin/getinfo" && request.Query["FILE"] == "capability")
            {
                return DeviceResponse.Values(Capability.ToList());
            }
            if (path == "/cgi-bin/camera")
            {
                return Snapshot.Take(Name, 1);
            }
            if (path == "/cgi-bin/sd_session")
            {
                if (_sessionUid == null)
                {
                    _sessionUid = Guid.NewGuid().ToString("N");
                }
                return DeviceResponse.Values(new[] { Pair("UID", _sessionUid) });
            }
            if (path == "/cgi-bin/sd_download")
            {
                DateTime start;
                Tuple<DateTime, DateTime> recording = TryTime(request.Query["time"], out start) && _sessionUid != null && request.Query["uid"] == _sessionUid
                    ? SdRecording.Segments(start, start.AddSeconds(1)).FirstOrDefault(r => r.Item1 == start) : null;
                if (recording == null)
                {
                    return DeviceResponse.Text("Not Found\r\n", 404);
                }
                string data = string.Format(CultureInfo.InvariantCulture, "RECORDING model={0} sd from={1:yyyyMMddHHmmss} to={2:yyyyMMddHHmmss}\n", Model, recording.Item1, recording.Item2);
                // The body is one ASCII line naming the model and the recording's span, sent as
                // video/mp4; it is not playable MP4 data, as a camera's recording is.
                return new DeviceResponse { ContentType = "video/mp4", Body = System.Text.Encoding.ASCII.GetBytes(data) };
            }
            if (path == "/cgi-bin/sd_filelist")
            {
                DateTime from, to;
                if (!TryTime(request.Query["from"], out from) || !TryTime(request.Query["to"], out to) || from > to)
                {
                    return DeviceResponse.Values(new[] { Pair("ERROR", 1), Pair("COUNT", 0) });
                }
                string stream = request.Query["stream"] == "2" ? "2" : "1";
                var values = new List<KeyValuePair<string, string>> { Pair("ERROR", 0) };
                var segments = SdRecording.Segments(from, to);
                values.Add(Pair("COUNT", segments.Count));
                for (int i = 0; i < segments.Count; i++)
                {
                    string start = segments[i].Item1.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    values.Add(Pair("FILE" + (i + 1), "S" + stream + "_" + start + ".mp4"));
                    values.Add(Pair("DIR" + (i + 1), "/sd/stream" + stream + "/" + start.Substring(0, 8)));
                    values.Add(Pair("TIME" + (i + 1), start));
                    values.Add(Pair("TYPE" + (i + 1), "MN/SC"));
                }
                return DeviceResponse.Values(values);
            }
            return null;
        }

        internal static bool TryTime(string text, out DateTime time)
        {
            return DateTime.TryParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out time);
        }
    }
}
