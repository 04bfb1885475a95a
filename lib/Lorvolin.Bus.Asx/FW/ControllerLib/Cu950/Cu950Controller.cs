using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.FW.ControllerLib.Cu950
{
    /// <summary>
    /// The link to the CU950 system controller. The controller connects to the port the program listens on
    /// and sends one line per input:
    /// <c>KEY &lt;function&gt; &lt;number&gt;</c> for a key (function by name or value),
    /// <c>JOY START|END &lt;pan&gt; &lt;tilt&gt; &lt;zoom&gt; &lt;direction&gt;</c> for the joystick.
    /// Each line is answered <c>OK</c> when taken, <c>NG</c> when it could not be read.
    /// </summary>
    public class Cu950Controller : IDisposable
    {
        private readonly object _lock = new object();
        private TcpListener _listener;
        private TcpClient _client;
        private Thread _thread;
        private volatile bool _running;

        /// <summary>A key was pressed.</summary>
        public event EventHandler<Cu950KeyEventArgs> KeyPressed;

        /// <summary>The joystick moved.</summary>
        public event EventHandler<Cu950JoystickEventArgs> JoystickStart;

        /// <summary>The joystick came back to rest.</summary>
        public event EventHandler<Cu950JoystickEventArgs> JoystickEnd;

        /// <summary>Port the link listens on (0 before it started).</summary>
        public int Port { get; private set; }

        /// <summary>Starts listening for the controller on a loopback or any-address port.</summary>
        /// <param name="address">Address to listen on.</param>
        /// <param name="port">Port to listen on; 0 takes a free one.</param>
        /// <returns>false when the port could not be opened.</returns>
        public bool Start(IPAddress address, int port)
        {
            lock (this._lock)
            {
                if (this._running)
                {
                    return true;
                }
                try
                {
                    this._listener = new TcpListener(address, port);
                    this._listener.Start();
                }
                catch (SocketException ex)
                {
                    APLog.Print("Cu950Controller", APLog.LogLevel.Error, "Start() " + ex.Message);
                    this._listener = null;
                    return false;
                }
                this.Port = ((IPEndPoint)this._listener.LocalEndpoint).Port;
                this._running = true;
                this._thread = new Thread(this.AcceptLoop) { IsBackground = true, Name = "Cu950Controller" };
                this._thread.Start();
                return true;
            }
        }

        /// <summary>Stops listening and drops the controller's connection.</summary>
        public void Stop()
        {
            lock (this._lock)
            {
                if (!this._running)
                {
                    return;
                }
                this._running = false;
                this._listener.Stop();
                this._listener = null;
                if (this._client != null)
                {
                    this._client.Close();
                    this._client = null;
                }
            }
        }

        /// <summary>Stops the link.</summary>
        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>Takes one line of the controller; raises its event.</summary>
        /// <returns>false when the line could not be read.</returns>
        private bool Dispatch(string line)
        {
            string[] parts = (line ?? string.Empty).Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3 && string.Equals(parts[0], "KEY", StringComparison.OrdinalIgnoreCase))
            {
                Cu950Function function;
                int number;
                if (!Enum.TryParse(parts[1], true, out function) || !Enum.IsDefined(typeof(Cu950Function), function)
                    || !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
                this.KeyPressed?.Invoke(this, new Cu950KeyEventArgs(function, number));
                return true;
            }

            if (parts.Length == 6 && string.Equals(parts[0], "JOY", StringComparison.OrdinalIgnoreCase))
            {
                int[] values = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    if (!int.TryParse(parts[i + 2], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
                    {
                        return false;
                    }
                }
                var args = new Cu950JoystickEventArgs(values[0], values[1], values[2], parts[5].ToUpperInvariant());
                if (string.Equals(parts[1], "START", StringComparison.OrdinalIgnoreCase))
                {
                    this.JoystickStart?.Invoke(this, args);
                    return true;
                }
                if (string.Equals(parts[1], "END", StringComparison.OrdinalIgnoreCase))
                {
                    this.JoystickEnd?.Invoke(this, args);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Accepts the controller's connections one after the other.</summary>
        private void AcceptLoop()
        {
            TcpListener listener = this._listener;
            while (this._running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    break;
                }
                lock (this._lock)
                {
                    if (!this._running || listener != this._listener)
                    {
                        client.Close();
                        break;
                    }
                    this._client = client;
                }
                using (client)
                {
                    this.Serve(client);
                }
                lock (this._lock)
                {
                    if (this._client == client)
                    {
                        this._client = null;
                    }
                }
            }
        }

        /// <summary>Reads the lines of one connection until the controller hangs up.</summary>
        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                string line;
                while (this._running && (line = reader.ReadLine()) != null)
                {
                    bool taken;
                    try
                    {
                        taken = this.Dispatch(line);
                    }
                    catch (Exception ex)
                    {
                        APLog.Print("Cu950Controller", APLog.LogLevel.Error, "Dispatch() " + ex.Message);
                        taken = false;
                    }
                    writer.WriteLine(taken ? "OK" : "NG");
                }
            }
            catch (IOException)
            {
                // The controller hung up.
            }
            catch (ObjectDisposedException)
            {
                // The link was stopped.
            }
        }
    }
}
