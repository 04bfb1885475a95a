/*
 * Sends the capability-version request over the given connection and turns the HTTP status and the
 * VERSION and MODEL keys of the answer into a GetInfoData. Null comes back only when the
 * connection gave no status at all; every other outcome, a bad argument included, is a GetInfoData
 * carrying a result code and an empty item.
 */
using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Asks a camera for the version of its capability list: GET /cgi-bin/getinfo?FILE=capability_version,
    /// answered <c>VERSION=x.yy</c> (and <c>MODEL=...</c>).
    /// </summary>
    public static class GetInfoCgiSender
    {
        /// <summary>Path and query of the request.</summary>
        private const string CAPABILITY_VERSION_CGI = "/cgi-bin/getinfo?FILE=capability_version";

        /// <summary>Sends the request.</summary>
        /// <returns>The camera's answer; null when it gave none.</returns>
        public static GetInfoData SendGetInfoCgiForCapability(HttpConnection connection)
        {
            // A missing connection or address gives INVALID_PARAMETER rather than null, and no
            // request is sent.
            if (connection == null || string.IsNullOrEmpty(connection.IpAddress))
            {
                return new GetInfoData(CatalogInfoCallCgiResult.INVALID_PARAMETER, new GetInfoItem());
            }

            string text;
            HttpStatusCode? status = connection.Get(CAPABILITY_VERSION_CGI, out text);
            if (status == null)
            {
                APLog.Print("GetInfoCgiSender", APLog.LogLevel.WARN, "no answer from " + connection.IpAddress);
                return null;
            }
            // A refused login also maps to INVALID_PARAMETER, so the result code alone cannot tell
            // it from a bad argument.
            if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden)
            {
                return new GetInfoData(CatalogInfoCallCgiResult.INVALID_PARAMETER, new GetInfoItem());
            }
            if (status == HttpStatusCode.NotFound)
            {
                // The model has no capability list.
                return new GetInfoData(CatalogInfoCallCgiResult.IncompatibleModel, new GetInfoItem());
            }

            var answer = new CgiAnswer(text);
            string version = answer.GetString("VERSION");
            // Any other non-OK status, such as 500, ends here, and so does an OK answer that lacks
            // a VERSION key.
            if (status != HttpStatusCode.OK || string.IsNullOrEmpty(version))
            {
                return new GetInfoData(CatalogInfoCallCgiResult.INVALID_CAMERAINFORMATION, new GetInfoItem());
            }
            return new GetInfoData(CatalogInfoCallCgiResult.OK,
                new GetInfoItem { Version = version, CatalogName = answer.GetString("MODEL", string.Empty) });
        }
    }
}
