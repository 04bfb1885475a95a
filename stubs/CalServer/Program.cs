// Stand-in for a concurrent-access licence (CAL) server: starts CalLicenceServer on the port given
// (the port set for the CAL server in the program's CAL settings), until Enter is pressed.
using System;
using System.Globalization;

namespace CalServer
{
    public static class Program
    {
        public const int DEFAULT_PORT = 8090;

        public static int Main(string[] args)
        {
            int port = DEFAULT_PORT;
            if (args.Length > 0 && !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("usage: CalServer [port]");
                return 1;
            }
            using (var server = new CalLicenceServer(port))
            {
                server.Start();
                Console.WriteLine("CAL server stand-in on {0} (refuses every licence). Enter ends it.", server.Prefix);
                Console.ReadLine();
            }
            return 0;
        }
    }
}
