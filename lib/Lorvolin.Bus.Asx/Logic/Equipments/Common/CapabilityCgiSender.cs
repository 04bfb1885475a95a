using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Asks a camera for its capability list: GET /cgi-bin/getinfo?FILE=capability, answered with one
    /// <c>item=value</c> per line (see <see cref="CapabilityInfoCommon"/> for the items).
    /// </summary>
    public static class CapabilityCgiSender
    {
        /// <summary>Path and query of the request.</summary>
        private const string CAPABILITY_CGI = "/cgi-bin/getinfo?FILE=capability";

        /// <summary>Sends the request.</summary>
        /// <returns>The list; null when the camera gave no answer.</returns>
        public static CapabilityInfoItem Send(HttpConnection connection)
        {
            string text;
            HttpStatusCode? status = connection.Get(CAPABILITY_CGI, out text);
            if (status == null)
            {
                APLog.Print("CapabilityCgiSender", APLog.LogLevel.WARN, "no answer from " + connection.IpAddress);
                return null;
            }
            if (status != HttpStatusCode.OK)
            {
                return new CapabilityInfoItem(CapabilityCgiResult.NoResponse, null, null);
            }
            var answer = new CgiAnswer(text);
            if (answer.Count == 0)
            {
                return new CapabilityInfoItem(CapabilityCgiResult.InvalidData, text, null);
            }
            return new CapabilityInfoItem(CapabilityCgiResult.OK, text, answer.Values);
        }
    }
}
