// Stand-in for the live-monitor process (the video renderer behind Logic.WcfLiveIP): the program
// starts it once per tab, passing the endpoint address to host, and places its window in the tab.
// It answers the program's requests and keeps what it is told; its window stays blank.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LiveMonitor
{
    /// <summary>
    /// Entry point: LiveMonitor.exe net.tcp://127.0.0.1:PORT/LiveIP ["/title:TEXT"] [other arguments
    /// are ignored]. Shows one blank window (the area the images would be drawn in) and runs until
    /// the program sends SvCloseNty or the window is closed.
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

            using (var window = new Form { Text = title, BackColor = Color.Black, ShowInTaskbar = false })
            using (var host = new LiveMonitorHost(address))
            {
                IntPtr handle = window.Handle;
                host.Service.Closed += (s, e) => window.BeginInvoke(new Action(window.Close));
                host.Open();
                Console.WriteLine("Live monitor stand-in listening on " + address);
                Application.Run(window);
            }
            return 0;
        }
    }
}
