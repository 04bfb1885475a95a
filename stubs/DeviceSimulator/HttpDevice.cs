// Stand-in for the HTTP/CGI interface every network device of the system has: its identity and catalog
// information (GET /cgi-bin/getinfo?FILE=catalog), settings written by /cgi-bin/set_NAME or /cgi-bin/setdata
// and /cgi-bin/restart (each printed as one console line, taken or refused as the device does: see Take).
// Answers are key=value lines.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSimulator
{
    /// <summary>A request a device got.</summary>
    public class DeviceRequest
    {
        public string Method;
        public string Path;
        public NameValueCollection Query;
        public byte[] Body;

        public string BodyText
        {
            get { return Body == null ? string.Empty : Encoding.UTF8.GetString(Body); }
        }
    }

    /// <summary>A device's answer.</summary>
    public class DeviceResponse
    {
        public int Status = 200;
        public string ContentType = "text/plain";
        public byte[] Body = new byte[0];

        public static DeviceResponse Text(string text, int status = 200)
        {
            return new DeviceResponse { Status = status, Body = Encoding.UTF8.GetBytes(text) };
        }

        public static DeviceResponse Values(IEnumerable<KeyValuePair<string, string>> values)
        {
            var sb = new StringBuilder();
            foreach (var pair in values)
            {
                sb.Append(pair.Key).Append('=').Append(pair.Value).Append("\r\n");
            }
            return Text(sb.ToString());
        }
    }

    /// <summary>A network device answering HTTP on a loopback port.</summary>
    public abstract class HttpDevice : IDisposable
    {
        private readonly DigestAuthenticator _authenticator;
        private HttpListener _listener;
        private Thread _thread;

        protected HttpDevice(string kind, string model, int port)
        {
            Kind = kind;
            Model = model;
            DispModel = model;
            Port = port;
            User = "admin";
            Password = "12345";
            Auth = AuthMode.Digest;
            Version = "1.00";
            Name = kind + " " + model;
            Started = DateTime.UtcNow;
            IpAddress = IPAddress.Loopback;
            byte[] mac = Guid.NewGuid().ToByteArray();
            Mac = string.Join("-", new[] { (byte)0x00, (byte)0x80, (byte)0x45, mac[0], mac[1], mac[2] }.Select(b => b.ToString("X2")));
            _authenticator = new DigestAuthenticator(model);
        }

        public string Kind { get; private set; }
        public string Model { get; set; }
        public string DispModel { get; set; }
        public int Port { get; private set; }
        public string User { get; set; }
        public string Password { get; set; }
        public AuthMode Auth { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string Mac { get; set; }
        /// <summary>Minutes east of GMT.</summary>
        public int TimeZone { get; set; }
        /// <summary>When the device was switched on (its recordings start then).</summary>
        public DateTime Started { get; private set; }
        /// <summary>The network address the device reports to the detection.</summary>
        public IPAddress IpAddress { get; set; }

        /// <summary>Starts answering on 127.0.0.1 (on a free port when none was given).</summary>
        public void Start()
        {
            if (Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            var listener = _listener;
            _thread = new Thread(() => Loop(listener)) { IsBackground = true, Name = Kind + ":" + Port };
            _thread.Start();
        }

        public void Dispose()
        {
            if (_listener != null)
            {
                try { _listener.Close(); } catch (ObjectDisposedException) { }
                _listener = null;
            }
        }

        /// <summary>The catalog keys of this kind of device (after MODEL, MAC, VERSION...).</summary>
        protected virtual IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            yield break;
        }

        /// <summary>Answers the requests of this kind of device; null for the ones all devices answer.</summary>
        protected virtual DeviceResponse HandleDevice(DeviceRequest request)
        {
            return null;
        }

        /// <summary>Catalog of a device of the kind that is its own one camera.</summary>
        protected IEnumerable<KeyValuePair<string, string>> OwnCamera(int equipmentType)
        {
            yield return Pair("EQUIPMENT_TYPE", equipmentType);
            yield return Pair("CAMERA_COUNT", 1);
            yield return Pair("CAM1_CH", 1);
            yield return Pair("CAM1_TITLE", Name);
            yield return Pair("CAM1_MODEL", Model);
            yield return Pair("CAM1_DISP_MODEL", DispModel);
            yield return Pair("CAM1_PORT", Port);
            yield return Pair("CAM1_USER", User);
        }

        protected static KeyValuePair<string, string> Pair(string key, object value)
        {
            return new KeyValuePair<string, string>(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>Answers one request (the HTTP handling aside).</summary>
        public DeviceResponse Handle(DeviceRequest request)
        {
            DeviceResponse response = HandleDevice(request);
            if (response != null)
            {
                return response;
            }
            string path = request.Path.ToLowerInvariant();
            if (path == "/cgi-bin/getinfo" && request.Query["FILE"] == "catalog")
            {
                return DeviceResponse.Values(Catalog());
            }
            if (path == "/cgi-bin/restart" || path == "/cgi-bin/setdata" || path.StartsWith("/cgi-bin/set_"))
            {
                bool taken = Take(path.Substring("/cgi-bin/".Length), request.Query);
                Console.WriteLine("{0} {1}:{2} {3} {4}{5}", Kind, Model, Port, SettingName(path, request.Query["ch"]),
                    string.Join(" ", request.Query.AllKeys.Where(k => k != null && k != "ch").Select(k => k + "=" + request.Query[k])), taken ? "" : " refused");
                return taken ? DeviceResponse.Text("OK\r\n") : DeviceResponse.Text("NG\r\n", 400);
            }
            return DeviceResponse.Text("Not Found\r\n", 404);
        }

        /// <summary>
        /// Takes a setting request (set_NAME, setdata) or a restart; false when the device refuses it. A setting
        /// needs a value; a camera title (cam_title) becomes the name the catalog reports. A device restarts
        /// only on a settings file it holds (see RecorderDevice).
        /// </summary>
        protected virtual bool Take(string cgi, NameValueCollection values)
        {
            if (cgi == "restart" || values.AllKeys.All(k => k == null || k == "ch"))
            {
                return false;
            }
            if (values["cam_title"] != null)
            {
                Name = values["cam_title"];
            }
            return true;
        }

        private IEnumerable<KeyValuePair<string, string>> Catalog()
        {
            yield return Pair("MODEL", Model);
            yield return Pair("DISP_MODEL", DispModel);
            yield return Pair("MAC", Mac);
            yield return Pair("VERSION", Version);
            yield return Pair("TIMEZONE", TimeZone);
            yield return Pair("SUMMERTIME", 0);
            foreach (var pair in CatalogExtra())
            {
                yield return pair;
            }
        }

        private static string SettingName(string path, string channel)
        {
            string name = path.Substring("/cgi-bin/".Length);
            return string.IsNullOrEmpty(channel) ? name : name + "#" + channel;
        }

        private void Loop(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest http = context.Request;
                DeviceResponse response;
                if (!_authenticator.Check(Auth, http.Headers["Authorization"], http.HttpMethod, User, Password))
                {
                    context.Response.AddHeader("WWW-Authenticate", _authenticator.Challenge(Auth));
                    response = DeviceResponse.Text("Unauthorized\r\n", 401);
                }
                else
                {
                    var request = new DeviceRequest
                    {
                        Method = http.HttpMethod,
                        Path = http.Url.AbsolutePath,
                        Query = http.QueryString,
                    };
                    using (var memory = new MemoryStream())
                    {
                        http.InputStream.CopyTo(memory);
                        request.Body = memory.ToArray();
                    }
                    lock (this)
                    {
                        response = Handle(request);
                    }
                }
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = response.Body.Length;
                context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(Kind + ": " + ex.Message);
                try { context.Response.Abort(); } catch (Exception) { }
            }
        }
    }
}
