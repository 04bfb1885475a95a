using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// Asks a CAL server for a concurrent-access licence over HTTP:
    /// GET /cgi-bin/cal_license.cgi?mode=use|release&amp;id=... where mode=use takes a licence for this PC and
    /// mode=release gives it back. The server answers 200 (granted / given back),
    /// 403 (no licence for this PC) or 503 (busy: asked again after a pause when the caller wants it).
    /// </summary>
    public static class ConcurrentAccessLicenseCgiSender
    {
        public const string CGI_PATH = "/cgi-bin/cal_license.cgi";

        /// <summary>The MAC address this PC is known by to the CAL server; empty when the PC has no network adapter with one.</summary>
        public static string LocalMacAddress
        {
            get
            {
                try
                {
                    PhysicalAddress address = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up)
                        .Select(n => n.GetPhysicalAddress())
                        .FirstOrDefault(a => a != null && a.GetAddressBytes().Length == 6 && a.GetAddressBytes().Any(b => b != 0));
                    return address == null ? string.Empty : string.Join("-", address.GetAddressBytes().Select(b => b.ToString("X2")));
                }
                catch (NetworkInformationException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>Sends the request until the server answers (or is still busy after the retries).</summary>
        /// <param name="connection">the CAL server</param>
        /// <param name="retryCount">requests sent at most</param>
        /// <param name="useRetrySleep">ask again after a pause while the server is busy</param>
        /// <param name="isLicenseUse">take a licence (true) or give this PC's licence back (false)</param>
        /// <param name="isIdentifier">name this PC by its MAC address (true) or by its name (false)</param>
        /// <returns>the server's answer; null when there is no server, no MAC address, or no answer</returns>
        public static HttpStatusCode? Send(HttpConnection connection, int retryCount, bool useRetrySleep, bool isLicenseUse, bool isIdentifier)
        {
            if (connection == null)
            {
                return null;
            }
            string id = isIdentifier ? LocalMacAddress : Environment.MachineName;
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            string path = string.Format("{0}?mode={1}&id={2}", CGI_PATH, isLicenseUse ? "use" : "release", Uri.EscapeDataString(id));

            HttpStatusCode? status = null;
            int attempts = Math.Max(1, retryCount);
            for (int i = 0; i < attempts; i++)
            {
                string answer;
                status = connection.Get(path, out answer);
                APLog.Print("ConcurrentAccessLicense", APLog.LogLevel.DEBUG, string.Format("{0} -> {1}", path, status));
                if (status != HttpStatusCode.ServiceUnavailable || !useRetrySleep)
                {
                    break;
                }
                Thread.Sleep(ConcurrentAccessLicenseManager.Instance.GetValue("RetrySleep"));
            }
            return status;
        }
    }
}
