// Stand-in for the HTTP server service of the server PC (external connection): answers the HTTP commands of
// other systems on 127.0.0.1 at the external connection setting's port, with its user authentication and close
// permission, and writes each request into the access log folder when the access log setting says so.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.HttpCommandLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// The HTTP server service as the settings it started with say: a request without the user's credentials
    /// (Digest or Basic) is answered 401 while user authentication is on, a command that closes the program,
    /// shuts the PC down or restarts it 403 without close permission, a command 200 (printed on the console),
    /// anything else 400 or 404. The access log is access_log.txt, moved to access_log1.txt... when it reaches
    /// its size, keeping the number of files set.
    /// </summary>
    public sealed class HttpServerService : IDisposable
    {
        /// <summary>Folder of the access log, the one the external connection page saves the log from.</summary>
        public static readonly string AccessLogFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolin", "ASM300", "http");

        private static readonly HttpCommandType[] CloseCommands =
        {
            HttpCommandType.COMMAND_APP_CLOSE, HttpCommandType.COMMAND_SHUT_DOWN, HttpCommandType.COMMAND_RESTART,
        };

        private readonly ExternalConnInfoSettingModel _connection;
        private readonly ExternalAccessLogModel _log;
        private readonly DigestAuthenticator _authenticator = new DigestAuthenticator("ASM300");
        private readonly HttpListener _listener = new HttpListener();

        public HttpServerService(ExternalConnInfoSettingModel connection, ExternalAccessLogModel log)
        {
            _connection = connection;
            _log = log;
        }

        public bool IsListening
        {
            get { return _listener.IsListening; }
        }

        public void Start()
        {
            _listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", _connection.Port));
            _listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "HttpServerService" }.Start();
        }

        public void Dispose()
        {
            try
            {
                _listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    break; // stopped
                }
                int status = Answer(context.Request, context.Response);
                try
                {
                    WriteLog(context.Request, status);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Access log not written: " + ex.Message);
                }
                try
                {
                    byte[] body = Encoding.ASCII.GetBytes((status == 200 ? "OK" : "NG") + "\r\n");
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "text/plain";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // the sender hung up
                }
            }
        }

        private int Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            AuthMode mode = _connection.UserAuthenticationFlg == 0 ? AuthMode.None
                : _connection.Authentication == 1 ? AuthMode.Basic : AuthMode.Digest;
            if (!_authenticator.Check(mode, request.Headers["Authorization"], request.HttpMethod, _connection.UserId, _connection.Password))
            {
                response.AddHeader("WWW-Authenticate", _authenticator.Challenge(mode));
                return 401;
            }
            HttpCommandEventArgs command = HttpCommandListener.Parse(request.Url.AbsolutePath, request.QueryString);
            if (command == null)
            {
                return string.Equals(request.Url.AbsolutePath, HttpCommandListener.COMMAND_PATH, StringComparison.OrdinalIgnoreCase) ? 400 : 404;
            }
            if (_connection.ClosePermissionFlg == 0 && CloseCommands.Contains(command.CommandType))
            {
                return 403;
            }
            Console.WriteLine("{0:HH:mm:ss} HTTP command: {1} {2}", DateTime.Now, command.CommandType, request.Url.Query);
            return 200;
        }

        private void WriteLog(HttpListenerRequest request, int status)
        {
            if (_log.ExternalAccessLogFlg == 0)
            {
                return;
            }
            Directory.CreateDirectory(AccessLogFolder);
            if (File.Exists(LogFile(0)) && new FileInfo(LogFile(0)).Length >= _log.Size * 1024L * 1024L)
            {
                File.Delete(LogFile(Math.Max(_log.FileNumber, 1) - 1));
                for (int i = _log.FileNumber - 2; i >= 0; i--)
                {
                    if (File.Exists(LogFile(i)))
                    {
                        File.Move(LogFile(i), LogFile(i + 1));
                    }
                }
            }
            File.AppendAllText(LogFile(0), string.Format(CultureInfo.InvariantCulture, "{0:yyyy/MM/dd HH:mm:ss} {1} \"{2} {3}\" {4}\r\n",
                DateTime.Now, request.RemoteEndPoint.Address, request.HttpMethod, request.RawUrl, status));
        }

        private static string LogFile(int number)
        {
            return Path.Combine(AccessLogFolder, "access_log" + (number == 0 ? string.Empty : number.ToString(CultureInfo.InvariantCulture)) + ".txt");
        }
    }
}
