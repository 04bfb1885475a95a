// Stand-in for the live-monitor process (the video renderer behind Logic.WcfLiveIP): the program
// starts it once per tab, passing the endpoint address to host, and places its window in the tab.
// It answers the program's requests and keeps what it is told; its window stays blank, and a click
// in it selects the area under the click. Its console, with a line for each request, opens once the
// program has connected.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LiveMonitor
{
    /// <summary>
    /// Entry point: LiveMonitor.exe net.tcp://127.0.0.1:PORT/LiveIP ["/title:TEXT"] [other arguments
    /// are ignored]. Shows one blank borderless window (the area the images would be drawn in, which
    /// the program places in its tab) and runs until the program sends SvCloseNty or the window is closed.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string address = args.FirstOrDefault(a => a.StartsWith("net.tcp://", StringComparison.OrdinalIgnoreCase));
            if (address == null)
            {
                Console.Error.WriteLine("usage: LiveMonitor net.tcp://127.0.0.1:PORT/LiveIP [\"/title:TEXT\"]");
                return 2;
            }
            string title = args.Where(a => a.StartsWith("/title:", StringComparison.OrdinalIgnoreCase))
                .Select(a => a.Substring("/title:".Length)).FirstOrDefault() ?? "LiveMonitor";

            using (var window = new Form { Text = title, BackColor = Color.Black, FormBorderStyle = FormBorderStyle.None })
            using (var host = new LiveMonitorHost(address))
            {
                IntPtr handle = window.Handle;
                host.Service.Closed += (s, e) => window.BeginInvoke(new Action(window.Close));
                // not before: the program takes the first window of the process it finds for the live monitor's
                host.Service.Initialized += (s, e) => OpenConsole(address);
                window.MouseClick += (s, e) => host.Service.AreaClick(e.X, e.Y, window.ClientSize.Width, window.ClientSize.Height);
                host.Open();
                Application.Run(window);
            }
            return 0;
        }

        private static void OpenConsole(string address)
        {
            if (AllocConsole())
            {
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
                Console.WriteLine("Live monitor stand-in listening on " + address);
            }
        }

        [DllImport("kernel32.dll")]
        private static extern bool AllocConsole();
    }
}
