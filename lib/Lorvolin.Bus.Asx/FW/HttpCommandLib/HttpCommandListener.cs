/*
 * Runs a small HTTP server on a background thread that turns GET requests into typed commands for
 * the rest of the program. Start binds an HttpListener to ListeningUri plus ListeningPort and
 * hands it to Loop, which takes one request at a time and passes it to Serve. Serve uses the
 * static Parse to build the event arguments, raises HttpCommandArrval on the listener thread, and
 * then writes a short plain-text answer. Stop closes the listener, which ends the loop; Start and
 * Stop share _lock, and Start does nothing while a listener is already held.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// The HTTP server through which an outside system commands the program.
    /// A command is a GET of <c>/cgi-bin/command?cmd=NAME&amp;...</c>, NAME being an <see cref="HttpCommandType"/>
    /// without its COMMAND_ prefix. Parameters:
    /// <c>posN=camera</c> (camera number at screen position N), <c>screen</c> (layout), <c>group</c>, <c>sequence</c>,
    /// <c>interval</c> (seconds), <c>frameN=color,effect</c>, <c>time=yyyyMMddHHmmss</c>,
    /// <c>title</c>, <c>message</c>, <c>date</c>, <c>bottom</c>, <c>sound=0|1</c>.
    /// A command taken is answered 200 and raises <see cref="HttpCommandArrval"/>; any other request is answered 400 or 404.
    /// </summary>
    public class HttpCommandListener : IDisposable
    {
        /// <summary>Path of the command requests.</summary>
        public const string COMMAND_PATH = "/cgi-bin/command";

        /// <summary>Highest screen position.</summary>
        private const int MAX_POSITION = 64;

        private readonly object _lock = new object();
        private HttpListener _listener;
        private Thread _thread;

        /// <summary>Creates a listener on every address (http://+) without port.</summary>
        public HttpCommandListener()
        {
            this.ListeningUri = "http://+";
        }

        /// <summary>A command arrived.</summary>
        public event EventHandler<HttpCommandEventArgs> HttpCommandArrval;

        /// <summary>Port listened on.</summary>
        public int ListeningPort { get; set; }

        /// <summary>Scheme and host listened on, e.g. http://+ or http://127.0.0.1.</summary>
        public string ListeningUri { get; set; }

        /// <summary>Whether no other program holds a port.</summary>
        public bool CheckUsableListenePort(int port)
        {
            // IPEndPoint.MaxPort is 65535, so a value of 0, a negative value or 70000 is refused
            // before any socket is opened.
            if (port <= 0 || port > IPEndPoint.MaxPort)
            {
                return false;
            }
            // Probes by binding every local IPv4 address; a SocketException, such as when the port
            // is already bound, means the port is taken. The finally block releases the probe so
            // the real listener can bind the port afterwards.
            var probe = new TcpListener(IPAddress.Any, port);
            try
            {
                probe.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                probe.Stop();
            }
        }

        /// <summary>Starts listening.</summary>
        public void Start()
        {
            lock (this._lock)
            {
                if (this._listener != null)
                {
                    return;
                }
                var listener = new HttpListener();
                listener.Prefixes.Add(string.Format("{0}:{1}/", this.ListeningUri.TrimEnd('/'), this.ListeningPort));
                listener.Start();
                this._listener = listener;
                // The lambda captures the local listener, so the loop keeps working on its own
                // instance after Stop sets _listener to null.
                this._thread = new Thread(() => this.Loop(listener)) { IsBackground = true, Name = "HttpCommandListener" };
                this._thread.Start();
            }
        }

        /// <summary>Stops listening.</summary>
        public void Stop()
        {
            lock (this._lock)
            {
                if (this._listener == null)
                {
                    return;
                }
                try
                {
                    // Stopping the listener makes the blocked GetContext in Loop throw, which ends
                    // the thread's loop.
                    this._listener.Stop();
                    this._listener.Close();
                }
                catch (ObjectDisposedException)
                {
                }
                // Clearing the field lets a later Start create a new listener.
                this._listener = null;
            }
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>Reads a command from a request's path and query.</summary>
        /// <returns>The command, or null when the request is no valid command.</returns>
        public static HttpCommandEventArgs Parse(string path, NameValueCollection query)
        {
            // The path comparison ignores case, so "/CGI-BIN/Command" is accepted.
            if (!string.Equals(path, COMMAND_PATH, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            HttpCommandType type;
            string name = query["cmd"];
            // The lookup ignores case, so cmd=seq_close yields COMMAND_SEQ_CLOSE. IsDefined turns
            // away any value that TryParse yields but no member names.
            if (string.IsNullOrEmpty(name) || !Enum.TryParse("COMMAND_" + name, true, out type) || !Enum.IsDefined(typeof(HttpCommandType), type))
            {
                return null;
            }

            var args = new HttpCommandEventArgs { CommandType = type };
            int value;
            switch (type)
            {
                case HttpCommandType.COMMAND_IMAGE_RELAY:
                    ReadPositions(query, args);
                    // A relay with no usable posN parameter is rejected.
                    return args.PosInfo.Count > 0 ? args : null;

                case HttpCommandType.COMMAND_MULTI_DISPLAY:
                    // A missing, non-numeric, zero or negative screen rejects the command. The
                    // same value is stored as both JudgeScreenType and ScreenCount.
                    if (!TryInt(query["screen"], out value) || value <= 0)
                    {
                        return null;
                    }
                    args.JudgeScreenType = value;
                    ReadPositions(query, args);
                    args.ScreenCount = value;
                    return args;

                case HttpCommandType.COMMAND_GROUP_DISPLAY:
                    if (!TryInt(query["group"], out value))
                    {
                        return null;
                    }
                    args.GroupNo = value;
                    return args;

                case HttpCommandType.COMMAND_SEQ_DISPLAY:
                    if (!TryInt(query["sequence"], out value))
                    {
                        return null;
                    }
                    args.SequenceNo = value;
                    // The interval is optional, but when present it must be a whole number. For
                    // example, interval=abc rejects the whole command.
                    if (query["interval"] != null)
                    {
                        if (!TryInt(query["interval"], out value))
                        {
                            return null;
                        }
                        args.SequenceInterval = value;
                    }
                    return args;

                case HttpCommandType.COMMAND_ALARM_FRAME:
                    // Positions 1 to 64 are scanned and absent frames are skipped. A single
                    // malformed frame, such as frame3=2 with only one part, rejects the whole
                    // command.
                    for (int position = 1; position <= MAX_POSITION; position++)
                    {
                        string frame = query["frame" + position];
                        if (frame == null)
                        {
                            continue;
                        }
                        string[] parts = frame.Split(',');
                        int color, effect;
                        if (parts.Length != 2 || !TryInt(parts[0], out color) || !TryInt(parts[1], out effect))
                        {
                            return null;
                        }
                        args.AlarmFrame.Add(new AlarmFrameInfo { position = position, color = color, effect = effect });
                    }
                    return args.AlarmFrame.Count > 0 ? args : null;

                case HttpCommandType.COMMAND_TIME_ADJUST:
                    DateTime time;
                    // Needs exactly 14 digits in the form yyyyMMddHHmmss; a missing time is null
                    // and fails this parse.
                    if (!DateTime.TryParseExact(query["time"], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    {
                        return null;
                    }
                    args.PlayDateTime = time;
                    return args;

                case HttpCommandType.COMMAND_DISP_ALARM:
                    // Only the message is required. The other texts default to empty, and sound is
                    // on only for the exact value "1".
                    if (string.IsNullOrEmpty(query["message"]))
                    {
                        return null;
                    }
                    args.AlmCtlDataModel = new AlarmControlDataModel
                    {
                        Title = query["title"] ?? string.Empty,
                        Message = query["message"],
                        Date = query["date"] ?? string.Empty,
                        BottomMessage = query["bottom"] ?? string.Empty,
                        Sound = query["sound"] == "1",
                    };
                    return args;

                // cmd=UNKNOWN parses to this member and is refused here, so it gets a 400.
                case HttpCommandType.COMMAND_UNKNOWN:
                    return null;

                default:
                    // Commands without parameters.
                    return args;
            }
        }

        /// <summary>Serves the requests until the listener stops.</summary>
        private void Loop(HttpListener listener)
        {
            // IsListening turns false once Stop has run, which also ends the loop between
            // requests.
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Blocks until a request arrives.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    break;
                }
                // Requests are served inline, so a slow event handler holds up every request after
                // it.
                this.Serve(context);
            }
        }

        /// <summary>Answers one request.</summary>
        private void Serve(HttpListenerContext context)
        {
            int status;
            string text;
            try
            {
                HttpCommandEventArgs args = Parse(context.Request.Url.AbsolutePath, context.Request.QueryString);
                // A wrong path gets 404, not 400, even though Parse has already returned null for
                // it.
                if (!string.Equals(context.Request.Url.AbsolutePath, COMMAND_PATH, StringComparison.OrdinalIgnoreCase))
                {
                    status = 404;
                    text = "NG";
                }
                else if (args == null)
                {
                    status = 400;
                    text = "NG";
                }
                else
                {
                    APLog.Print("HttpCommandListener", APLog.LogLevel.Info, "command " + args.CommandType);
                    // Handlers run on this thread before the answer is sent. An exception thrown
                    // by a handler is caught below and answered with 500.
                    this.HttpCommandArrval?.Invoke(this, args);
                    status = 200;
                    text = "OK";
                }
            }
            catch (Exception ex)
            {
                APLog.Print("HttpCommandListener", APLog.LogLevel.Error, "Serve() " + ex.Message);
                status = 500;
                text = "NG";
            }

            try
            {
                // The body is "OK" or "NG" followed by CRLF, so it is 4 bytes, and ContentLength64
                // matches it.
                byte[] body = Encoding.ASCII.GetBytes(text + "\r\n");
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The sender hung up.
            }
        }

        /// <summary>Reads the posN parameters.</summary>
        private static void ReadPositions(NameValueCollection query, HttpCommandEventArgs args)
        {
            for (int position = 1; position <= MAX_POSITION; position++)
            {
                int camera;
                // A missing posN gives null, which TryInt rejects, so positions that are absent or
                // not numbers are skipped.
                if (TryInt(query["pos" + position], out camera))
                {
                    args.PosInfo.Add(new PosInfo { position = position, camereNo = camera });
                }
            }
        }

        /// <summary>Reads a whole number.</summary>
        private static bool TryInt(string text, out int value)
        {
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, so " -3"
            // parses as -3.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
    }
}
