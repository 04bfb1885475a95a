// Stand-in for the download-queue process: hosts DownloadQueueService at the address the program's
// setting DownloadQueueWcfAddress gives. The equipment is read from the database service (AsdbServer) at
// 127.0.0.1:50101, or where a Constant.xml beside the stand-in points RemoteObjectServer and ASDBRemoteObjectPort.
using System;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;

namespace DownloadQueue
{
    /// <summary>
    /// Entry point: DownloadQueue.exe net.tcp://127.0.0.1:8741/DownloadQueue [capacity, default 100].
    /// Runs until the console is interrupted.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !args[0].StartsWith("net.tcp://", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("usage: DownloadQueue net.tcp://127.0.0.1:PORT/DownloadQueue [capacity]");
                return 2;
            }
            int capacity = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 100;

            var host = new ServiceHost(new DownloadQueueService(capacity));
            host.AddServiceEndpoint(typeof(IDownloadQueueServer), new NetTcpBinding(), args[0]);
            host.Open();
            Console.WriteLine("Download queue stand-in listening on " + args[0]);
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
            host.Close();
            return 0;
        }
    }
}
