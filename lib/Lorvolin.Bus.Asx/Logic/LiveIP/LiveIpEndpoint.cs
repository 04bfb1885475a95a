using System.Globalization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.LiveIP
{
    /// <summary>
    /// Where the live-monitor processes are found: the program file to start and the loopback
    /// endpoint each one hosts its service (Logic.WcfLiveIP.Server.IServer) on, from the program's
    /// settings. The processes the program starts are numbered from 0; process n listens on the
    /// port of the setting plus n.
    /// </summary>
    public static class LiveIpEndpoint
    {
        /// <summary>Setting: endpoint address format of a live-monitor process ({0} is its port).</summary>
        public const string ADDRESS_KEY = "LiveIPWcfAddress";

        /// <summary>Setting: port of live-monitor process 0.</summary>
        public const string PORT_KEY = "LiveIPWcfPort";

        /// <summary>Setting: file name of the live-monitor program, beside the program.</summary>
        private const string FILE_NAME_KEY = "LiveIPFileName";

        /// <summary>
        /// The endpoint address of the live-monitor process <paramref name="index"/>.
        /// </summary>
        public static string GetAddress(int index)
        {
            int port = ConstantManager.Instance.GetAsInt(PORT_KEY) + index;
            return string.Format(CultureInfo.InvariantCulture, ConstantManager.Instance.GetAsString(ADDRESS_KEY), port);
        }

        /// <summary>
        /// The file name of the live-monitor program.
        /// </summary>
        public static string FileName
        {
            get { return ConstantManager.Instance.GetAsString(FILE_NAME_KEY); }
        }
    }
}
