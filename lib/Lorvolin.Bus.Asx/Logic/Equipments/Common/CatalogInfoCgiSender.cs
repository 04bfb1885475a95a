using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Asks a device for its catalog information: GET /cgi-bin/getinfo?FILE=catalog
    /// (see <see cref="EquipmentCatalogInfo.FromAnswer"/> for the keys).
    /// </summary>
    public static class CatalogInfoCgiSender
    {
        /// <summary>Path and query of the request.</summary>
        private const string CATALOG_CGI = "/cgi-bin/getinfo?FILE=catalog";

        /// <summary>Sends the request.</summary>
        /// <param name="connection">The device.</param>
        /// <param name="catalog">The device's information when the result is OK.</param>
        /// <returns>OK; Unknown when the device gave no answer; INVALID_PARAMETER when it refused the user;
        /// IncompatibleModel when it has no catalog; INVALID_CAMERAINFORMATION when its answer names no model.</returns>
        public static CatalogInfoCallCgiResult Send(HttpConnection connection, out EquipmentCatalogInfo catalog)
        {
            catalog = null;
            string text;
            HttpStatusCode? status = connection.Get(CATALOG_CGI, out text);
            if (status == null)
            {
                APLog.Print("CatalogInfoCgiSender", APLog.LogLevel.WARN, "no answer from " + connection.IpAddress);
                return CatalogInfoCallCgiResult.Unknown;
            }
            if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden)
            {
                return CatalogInfoCallCgiResult.INVALID_PARAMETER;
            }
            if (status != HttpStatusCode.OK)
            {
                return CatalogInfoCallCgiResult.IncompatibleModel;
            }
            catalog = EquipmentCatalogInfo.FromAnswer(new CgiAnswer(text));
            return catalog == null ? CatalogInfoCallCgiResult.INVALID_CAMERAINFORMATION : CatalogInfoCallCgiResult.OK;
        }
    }
}
