// Stand-in for the devices of a site, in one process: starts the cameras, recorders, decoders, POS terminal
// servers and face-matching servers named on the command line, each on its loopback port, and the detection
// answer; then takes console lines to play the CU950 controller and the HTTP command peer, and to feed a
// recorder its input events and a face-matching server its cameras.
//
//   DeviceSimulator camera=8081 recorder=8082,channels=4 decoder=8083 pos=80,registers=2 fmserver=8085
//                   detection=10670 cu950=127.0.0.1:10700 command=127.0.0.1:8088
//
// Device options after the port: model=, user=, password=, auth=digest|basic|none, channels=, registers=.
// Console lines: "key FUNCTION NUMBER", "joy start|end PAN TILT ZOOM DIRECTION", "command NAME k=v ...",
// "event PORT kind=SITE ch=N [text=..]" (an input event of the recorder on PORT),
// "face PORT ip=ADDRESS [port=N]" (a camera of the face-matching server on PORT), "quit".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace DeviceSimulator
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var devices = new List<HttpDevice>();
            DetectionResponder detection = null;
            int detectionPort = -1;
            Cu950Panel panel = null;
            string panelEndpoint = null;
            CommandPeer peer = null;
            try
            {
                foreach (string arg in args)
                {
                    int eq = arg.IndexOf('=');
                    if (eq < 0)
                    {
                        return Usage();
                    }
                    string kind = arg.Substring(0, eq).ToLowerInvariant();
                    string[] parts = arg.Substring(eq + 1).Split(',');
                    Dictionary<string, string> options = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2))
                        .ToDictionary(p => p[0].ToLowerInvariant(), p => p.Length > 1 ? p[1] : string.Empty);
                    switch (kind)
                    {
                        case "cu950":
                            panelEndpoint = parts[0];
                            continue;
                        case "command":
                            peer = new CommandPeer(Host(parts[0]), Port(parts[0]));
                            continue;
                        case "detection":
                            detectionPort = int.Parse(parts[0], CultureInfo.InvariantCulture);
                            continue;
                    }
                    int port = int.Parse(parts[0], CultureInfo.InvariantCulture);
                    HttpDevice device = Create(kind, port, options);
                    if (device == null)
                    {
                        return Usage();
                    }
                    Configure(device, options);
                    devices.Add(device);
                }

                foreach (HttpDevice device in devices)
                {
                    device.Start();
                    Console.WriteLine("{0} {1} on 127.0.0.1:{2} (user {3}, {4}, MAC {5})", device.Kind, device.Model, device.Port, device.User, device.Auth, device.Mac);
                }
                if (detectionPort >= 0)
                {
                    detection = new DetectionResponder(devices, detectionPort);
                    detection.Start();
                    Console.WriteLine("detection on udp 127.0.0.1:{0}", detection.Port);
                }

                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0)
                    {
                        continue;
                    }
                    try
                    {
                        if ((words[0] == "key" || words[0] == "joy") && panel == null && panelEndpoint != null)
                        {
                            // The controller connects when it is first used (the program listens by then).
                            panel = new Cu950Panel(Host(panelEndpoint), Port(panelEndpoint));
                        }
                        if (words[0] == "key" && panel != null && words.Length == 3)
                        {
                            Console.WriteLine(panel.Key(words[1], int.Parse(words[2], CultureInfo.InvariantCulture)) ? "OK" : "NG");
                        }
                        else if (words[0] == "joy" && panel != null && words.Length == 6)
                        {
                            Console.WriteLine(panel.Joystick(words[1] == "start", int.Parse(words[2], CultureInfo.InvariantCulture),
                                int.Parse(words[3], CultureInfo.InvariantCulture), int.Parse(words[4], CultureInfo.InvariantCulture), words[5]) ? "OK" : "NG");
                        }
                        else if (words[0] == "command" && peer != null && words.Length >= 2)
                        {
                            Console.WriteLine(peer.Send(string.Join(" ", words.Skip(1))));
                        }
                        else if ((words[0] == "event" || words[0] == "face") && words.Length >= 3)
                        {
                            // the request of the recorder's input or of the face server's camera setting, taken by the device on the port
                            int port = int.Parse(words[1], CultureInfo.InvariantCulture);
                            HttpDevice device = devices.FirstOrDefault(d => d.Port == port && d.Kind == (words[0] == "event" ? "recorder" : "fmserver"));
                            var query = new NameValueCollection();
                            foreach (string[] pair in words.Skip(2).Select(w => w.Split(new[] { '=' }, 2)))
                            {
                                query[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
                            }
                            Console.WriteLine(device == null ? "?" : device.Handle(new DeviceRequest
                            {
                                Method = "GET",
                                Path = words[0] == "event" ? "/cgi-bin/event_input" : "/cgi-bin/set_matching_camera",
                                Query = query,
                                Body = new byte[0],
                            }).Status.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            Console.WriteLine("?");
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                return 0;
            }
            finally
            {
                foreach (HttpDevice device in devices)
                {
                    device.Dispose();
                }
                if (detection != null)
                {
                    detection.Dispose();
                }
                if (panel != null)
                {
                    panel.Dispose();
                }
            }
        }

        private static HttpDevice Create(string kind, int port, Dictionary<string, string> options)
        {
            string model;
            options.TryGetValue("model", out model);
            switch (kind)
            {
                case "camera":
                    return new CameraDevice(model ?? "WV-S1131", port);
                case "recorder":
                    return new RecorderDevice(model ?? "WJ-NX400", port, Number(options, "channels", 4));
                case "decoder":
                    return new DecoderDevice(model ?? "WJ-GXD300", port);
                case "pos":
                    return new PosDevice(model ?? "POS-100", port, Number(options, "registers", 2));
                case "fmserver":
                    return new FaceServerDevice(model ?? "ASF950", port);
                default:
                    return null;
            }
        }

        private static void Configure(HttpDevice device, Dictionary<string, string> options)
        {
            string value;
            if (options.TryGetValue("user", out value))
            {
                device.User = value;
            }
            if (options.TryGetValue("password", out value))
            {
                device.Password = value;
            }
            if (options.TryGetValue("auth", out value))
            {
                device.Auth = (AuthMode)Enum.Parse(typeof(AuthMode), value, true);
            }
        }

        private static int Number(Dictionary<string, string> options, string key, int defaultValue)
        {
            string value;
            return options.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        private static string Host(string endpoint)
        {
            return endpoint.Substring(0, endpoint.LastIndexOf(':'));
        }

        private static int Port(string endpoint)
        {
            return int.Parse(endpoint.Substring(endpoint.LastIndexOf(':') + 1), CultureInfo.InvariantCulture);
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: DeviceSimulator camera=PORT[,model=..,user=..,password=..,auth=digest|basic|none] recorder=PORT[,channels=N] "
                + "decoder=PORT pos=PORT[,registers=N] fmserver=PORT detection=UDPPORT cu950=HOST:PORT command=HOST:PORT");
            return 1;
        }
    }
}
