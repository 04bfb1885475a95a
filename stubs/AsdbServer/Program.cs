// Stand-in for the server PC's services (database, registry, service manager, control service):
// the console program that starts them.
using System;
using System.Globalization;
using System.Linq;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// AsdbServer.exe [port]: publishes the objects on the port given, or on the ports the program's
    /// settings default to (ASDBRemoteObject 50101, RegistryRemoteObject 50102, SMRemoteObject 50103,
    /// ServiceRemoteObject 50104), on 127.0.0.1, until Enter is pressed.
    /// </summary>
    public static class Program
    {
        private static readonly int[] DefaultPorts = { 50101, 50102, 50103, 50104 };

        public static int Main(string[] args)
        {
            int[] ports = args.Length > 0 ? args.Select(a => int.Parse(a, CultureInfo.InvariantCulture)).ToArray() : DefaultPorts;
            AsdbServerHost host = new AsdbServerHost();
            host.Start(AppDomain.CurrentDomain.BaseDirectory, ports);
            Console.WriteLine("AsdbServer listening on 127.0.0.1:{0}. Press Enter to stop.", string.Join(", ", ports));
            Console.ReadLine();
            host.Stop();
            return 0;
        }
    }
}
