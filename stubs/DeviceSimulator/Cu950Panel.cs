// Stand-in for the CU950 system controller: connects to the port the program listens on for it and sends
// each key press (KEY function number) and joystick move (JOY START|END pan tilt zoom direction) as a line,
// reading the program's OK/NG for it.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace DeviceSimulator
{
    public class Cu950Panel : IDisposable
    {
        private readonly TcpClient _client;
        private readonly StreamReader _reader;
        private readonly StreamWriter _writer;

        public Cu950Panel(string host, int port)
        {
            _client = new TcpClient(host, port);
            NetworkStream stream = _client.GetStream();
            _reader = new StreamReader(stream, Encoding.ASCII);
            _writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
        }

        /// <summary>Presses a key; true when the program took it.</summary>
        public bool Key(string function, int number)
        {
            return Send("KEY " + function + " " + number);
        }

        /// <summary>Moves the joystick (start) or lets it go (end); true when the program took it.</summary>
        public bool Joystick(bool start, int pan, int tilt, int zoom, string direction)
        {
            return Send(string.Format("JOY {0} {1} {2} {3} {4}", start ? "START" : "END", pan, tilt, zoom, direction));
        }

        /// <summary>Sends a line as typed; true when the program took it.</summary>
        public bool Send(string line)
        {
            _writer.WriteLine(line);
            return _reader.ReadLine() == "OK";
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
