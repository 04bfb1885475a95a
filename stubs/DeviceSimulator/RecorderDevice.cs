// Stand-in for a network recorder: its cameras in the catalog and their pictures (GET /cgi-bin/camera?ch=N, and of the recording
// at a time with &time=yyyyMMddHHmmss, UTC), the search of its recordings (GET /cgi-bin/search) and their download
// (GET /cgi-bin/download?file=...: a name as the search gives it, or without its address prefix as the program passes it on),
// its setting file (GET /cgi-bin/setup_download, POST /cgi-bin/setup_upload), named after its MAC address as the program
// names it, its HTTPS switch (GET /cgi-bin/set_https?file=..&forced_passive=0|1, kept as FORCED_PASSIVE in the file) and
// its restart on that file (GET /cgi-bin/restart?file=..&model=ID),
// and its events: a SCHEDULE event where each recorded segment starts, events from its inputs
// (GET /cgi-bin/event_input?kind=SITE&ch=1&text=..., VMD with area=1..4&level=1..10), searched with
// GET /cgi-bin/event_search and GET /cgi-bin/vmd_search.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DeviceSimulator
{
    public class RecorderDevice : HttpDevice
    {
        private string _setupFile;
        private readonly List<RecorderEvent> _events = new List<RecorderEvent>();

        public RecorderDevice(string model, int port, int channels)
            : base("recorder", model, port)
        {
            Channels = channels;
            Recording = new RecordingClock(() => Started, 10);
            // a new recorder records every day around the clock, its schedule 1 switched on; its HTTPS port is offered
            _setupFile = "MODEL=" + model + "\r\nCHANNELS=" + channels + "\r\nSCH_REC1=00:00-24:00\r\nSCH_PREREC=0\r\nSCH_EVTREC=30\r\n"
                + "SCH_RECONOFF=1\r\nSCH_DAYS=127\r\nHTTPS_PORT=443\r\n";
            if (port > 0)
            {
                // A recorder on a given port keeps its MAC address from one start to the next (the database seed names it).
                Mac = string.Format(CultureInfo.InvariantCulture, "00-80-45-00-{0:X2}-{1:X2}", (port >> 8) & 0xFF, port & 0xFF);
            }
        }

        /// <summary>Number of cameras connected.</summary>
        public int Channels { get; private set; }

        /// <summary>What the recorder has recorded.</summary>
        public RecordingClock Recording { get; private set; }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            yield return Pair("EQUIPMENT_TYPE", 0);
            yield return Pair("CAMERA_COUNT", Channels);
            for (int ch = 1; ch <= Channels; ch++)
            {
                yield return Pair("CAM" + ch + "_CH", ch);
                yield return Pair("CAM" + ch + "_TITLE", "Camera " + ch);
                yield return Pair("CAM" + ch + "_MODEL", "WV-S1131");
                yield return Pair("CAM" + ch + "_IP", "127.0.0." + (10 + ch));
                yield return Pair("CAM" + ch + "_PORT", 80);
            }
            // Terminal 1 records every camera.
            yield return Pair("TERMINAL1", Channels >= 64 ? -1L : (1L << Channels) - 1);
        }

        protected override DeviceResponse HandleDevice(DeviceRequest request)
        {
            switch (request.Path.ToLowerInvariant())
            {
                case "/cgi-bin/search":
                    return Search(request);
                case "/cgi-bin/download":
                    return Download(request.Query["file"]);
                case "/cgi-bin/camera":
                    int channel;
                    DateTime time;
                    if (!int.TryParse(request.Query["ch"] ?? "1", NumberStyles.None, CultureInfo.InvariantCulture, out channel) || channel < 1 || channel > Channels)
                    {
                        return DeviceResponse.Text("NG\r\n", 400);
                    }
                    if (request.Query["time"] == null)
                    {
                        return Snapshot.Take("Camera " + channel, channel);
                    }
                    if (!CameraDevice.TryTime(request.Query["time"], out time) || !Recording.Recorded(time, time.AddSeconds(1)))
                    {
                        return DeviceResponse.Text("Not Found\r\n", 404);
                    }
                    return Snapshot.Take("Camera " + channel, channel, time);
                case "/cgi-bin/event_input":
                    return EventInput(request);
                case "/cgi-bin/event_search":
                    return EventSearch(request);
                case "/cgi-bin/vmd_search":
                    return VmdSearch(request);
                case "/cgi-bin/setup_download":
                    return DeviceResponse.Text(_setupFile);
                case "/cgi-bin/setup_upload":
                    if (request.Method != "POST" || request.Body.Length == 0)
                    {
                        return DeviceResponse.Text("NG\r\n", 400);
                    }
                    _setupFile = request.BodyText;
                    return DeviceResponse.Text("OK\r\n");
                default:
                    return null;
            }
        }

        /// <summary>HTTPS switch and restart, on the recorder's own settings file only (other settings as every device).</summary>
        protected override bool Take(string cgi, NameValueCollection values)
        {
            bool ownFile = string.Equals(values["file"], Mac.Replace("-", string.Empty) + ".bin", StringComparison.OrdinalIgnoreCase);
            int model;
            switch (cgi)
            {
                case "set_https":
                    string forced = values["forced_passive"];
                    if (!ownFile || (forced != "0" && forced != "1"))
                    {
                        return false;
                    }
                    _setupFile = string.Join("\r\n", _setupFile.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                        .Where(line => !line.StartsWith("FORCED_PASSIVE=", StringComparison.Ordinal)).Concat(new[] { "FORCED_PASSIVE=" + forced })) + "\r\n";
                    return true;
                case "restart":
                    return ownFile && int.TryParse(values["model"], NumberStyles.None, CultureInfo.InvariantCulture, out model) && model > 0;
                default:
                    return base.Take(cgi, values);
            }
        }

        private DeviceResponse EventInput(DeviceRequest request)
        {
            int ch, area, level, stream;
            string kind = (request.Query["kind"] ?? string.Empty).ToUpperInvariant();
            if (kind.Length == 0 || !int.TryParse(request.Query["ch"], NumberStyles.None, CultureInfo.InvariantCulture, out ch) || ch < 1 || ch > Channels)
            {
                return DeviceResponse.Text("NG\r\n", 400);
            }
            int.TryParse(request.Query["area"] ?? "1", NumberStyles.None, CultureInfo.InvariantCulture, out area);
            int.TryParse(request.Query["level"] ?? "10", NumberStyles.None, CultureInfo.InvariantCulture, out level);
            int.TryParse(request.Query["stream"] ?? "1", NumberStyles.None, CultureInfo.InvariantCulture, out stream);
            _events.Add(new RecorderEvent(DateTime.UtcNow, ch, kind, request.Query["text"] ?? string.Empty, stream, area, level));
            return DeviceResponse.Text("OK\r\n");
        }

        /// <summary>Every event: the SCHEDULE starts of the recorded segments and the inputs.</summary>
        private IEnumerable<RecorderEvent> AllEvents(DateTime from, DateTime to)
        {
            var schedule = new List<RecorderEvent>();
            foreach (var segment in Recording.Segments(from, to).Where(s => s.Item1 >= from))
            {
                for (int ch = 1; ch <= Channels; ch++)
                {
                    schedule.Add(new RecorderEvent(segment.Item1, ch, "SCHEDULE", string.Empty, 1, 0, 0));
                }
            }
            return schedule.Concat(_events).Where(e => e.Time >= from && e.Time <= to).OrderBy(e => e.Time);
        }

        private DeviceResponse EventSearch(DeviceRequest request)
        {
            DateTime from, to;
            List<int> channels;
            if (!ReadPeriod(request, out from, out to) || !ReadChannels(request.Query["ch"], out channels))
            {
                return DeviceResponse.Text("NG\r\n", 400);
            }
            var kinds = (request.Query["kind"] ?? string.Empty).ToUpperInvariant().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string text = request.Query["text"] ?? string.Empty;
            return Events(AllEvents(from, to).Where(e => channels.Contains(e.Channel)
                && (kinds.Length == 0 || kinds.Contains(e.Kind))
                && (text.Length == 0 || e.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)));
        }

        private DeviceResponse VmdSearch(DeviceRequest request)
        {
            DateTime from, to;
            List<int> channels;
            int mask;
            int[] sensitivity = (request.Query["sens"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => { int n; return int.TryParse(v, NumberStyles.None, CultureInfo.InvariantCulture, out n) ? n : -1; }).ToArray();
            if (!ReadPeriod(request, out from, out to) || !ReadChannels(request.Query["ch"], out channels) || channels.Count != 1
                || sensitivity.Length != 4 || sensitivity.Any(n => n < 0 || n > 10)
                || !int.TryParse(request.Query["mask"] ?? "0", NumberStyles.None, CultureInfo.InvariantCulture, out mask))
            {
                return DeviceResponse.Text("NG\r\n", 400);
            }
            // A detection counts in an area switched on when its level reaches what the area's sensitivity asks;
            // detections within the mask interval after a counted one are left out.
            var found = new List<RecorderEvent>();
            foreach (RecorderEvent e in AllEvents(from, to).Where(e => e.Kind == "VMD" && e.Channel == channels[0]))
            {
                int area = e.Area >= 1 && e.Area <= 4 ? sensitivity[e.Area - 1] : 0;
                if (area > 0 && e.Level >= 11 - area && (found.Count == 0 || (e.Time - found[found.Count - 1].Time).TotalSeconds >= mask))
                {
                    found.Add(e);
                }
            }
            return Events(found);
        }

        private static DeviceResponse Events(IEnumerable<RecorderEvent> events)
        {
            var list = events.ToList();
            var values = new List<KeyValuePair<string, string>> { Pair("COUNT", list.Count) };
            for (int i = 0; i < list.Count; i++)
            {
                values.Add(Pair("TIME" + (i + 1), list[i].Time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                values.Add(Pair("CH" + (i + 1), list[i].Channel));
                values.Add(Pair("KIND" + (i + 1), list[i].Kind));
                values.Add(Pair("TEXT" + (i + 1), list[i].Text));
                values.Add(Pair("STREAM" + (i + 1), list[i].Stream));
            }
            return DeviceResponse.Values(values);
        }

        private static bool ReadPeriod(DeviceRequest request, out DateTime from, out DateTime to)
        {
            to = DateTime.MinValue;
            return CameraDevice.TryTime(request.Query["from"], out from) && CameraDevice.TryTime(request.Query["to"], out to) && from <= to;
        }

        private bool ReadChannels(string text, out List<int> channels)
        {
            channels = new List<int>();
            foreach (string part in (text ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int ch;
                if (!int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out ch) || ch < 1 || ch > Channels)
                {
                    return false;
                }
                channels.Add(ch);
            }
            return channels.Count > 0;
        }

        private DeviceResponse Search(DeviceRequest request)
        {
            DateTime from, to;
            List<int> channels;
            if (!ReadPeriod(request, out from, out to) || !ReadChannels(request.Query["ch"], out channels))
            {
                return DeviceResponse.Text("NG\r\n", 400);
            }
            string extension = (request.Query["ext"] ?? "n3r").ToLowerInvariant();
            var files = new List<string>();
            foreach (int ch in channels)
            {
                foreach (var segment in Recording.Segments(from, to))
                {
                    files.Add(FileName(ch, segment.Item1, segment.Item2, extension));
                }
            }
            var values = new List<KeyValuePair<string, string>> { Pair("COUNT", files.Count) };
            values.AddRange(files.Select((f, i) => Pair("FILE" + (i + 1), f)));
            return DeviceResponse.Values(values);
        }

        /// <summary>Name of a recording file: ADDRESS_CHnn_start_end.ext (the recorder's address, UTC times).</summary>
        private string FileName(int ch, DateTime start, DateTime end, string extension)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}_CH{1:00}_{2:yyyyMMddHHmmss}_{3:yyyyMMddHHmmss}.{4}",
                IpAddress, ch, start, end, extension);
        }

        private DeviceResponse Download(string file)
        {
            string[] parts = (file ?? string.Empty).Split('_');
            int ch;
            DateTime start, end;
            if (parts.Length < 3
                || !int.TryParse(parts[parts.Length - 3].Replace("CH", string.Empty), NumberStyles.None, CultureInfo.InvariantCulture, out ch)
                || ch < 1 || ch > Channels
                || !CameraDevice.TryTime(parts[parts.Length - 2], out start)
                || !CameraDevice.TryTime(parts[parts.Length - 1].Split('.')[0], out end)
                || !Recording.Recorded(start, end))
            {
                return DeviceResponse.Text("Not Found\r\n", 404);
            }
            // The recording: a header, then one block a second of recording.
            var data = new StringBuilder();
            data.AppendFormat(CultureInfo.InvariantCulture, "RECORDING model={0} ch={1} from={2:yyyyMMddHHmmss} to={3:yyyyMMddHHmmss}\n", Model, ch, start, end);
            int seconds = (int)(end - start).TotalSeconds;
            for (int s = 0; s < seconds; s++)
            {
                data.AppendFormat(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}\n", start.AddSeconds(s));
            }
            return new DeviceResponse { ContentType = "application/octet-stream", Body = Encoding.ASCII.GetBytes(data.ToString()) };
        }
    }
}
