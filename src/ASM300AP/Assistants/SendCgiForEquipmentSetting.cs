using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Sends the CGI requests that finish writing a recorder's settings: switching HTTPS with the
    /// uploaded settings file and restarting the recorder on it.
    /// </summary>
    public class SendCgiForEquipmentSetting
    {
        /// <summary>Path of the CGI that switches the recorder's HTTPS.</summary>
        public const string SET_HTTPS_CGI = "/cgi-bin/set_https";

        /// <summary>Path of the CGI that restarts the recorder on an uploaded settings file.</summary>
        public const string RESTART_CGI = "/cgi-bin/restart";

        private readonly string _userId;
        private readonly string _password;
        private readonly string _encryptKey;

        /// <summary>
        /// A sender using the given account for the requests that take none of their own (an
        /// empty user sends no credentials) and the given cipher key (empty: not enciphered).
        /// </summary>
        public SendCgiForEquipmentSetting(string userId, string password, string encryptKey)
        {
            _userId = userId;
            _password = password;
            _encryptKey = encryptKey;
        }

        /// <summary>
        /// Switches the recorder's forced HTTPS as written in the uploaded settings file
        /// (<paramref name="forcedPassiveType"/> "1" on, "0" off). False when the recorder does not accept it.
        /// </summary>
        public bool SendCgiSetHttpsRecorder(string ipAddress, int port, string proxyAddress, int proxyPort, bool useProxy,
            string binFilePath, bool ssl, string forcedPassiveType, HttpConnection.AuthenticationType authentication)
        {
            HttpConnection connection = new HttpConnection(ipAddress, port, proxyAddress, proxyPort, useProxy,
                _userId, SecureStringConverter.Encode(_password), ssl, !string.IsNullOrEmpty(_encryptKey), SecureStringConverter.Encode(_encryptKey), authentication);
            return Send(connection, SET_HTTPS_CGI, new Dictionary<string, string>
            {
                { "file", binFilePath },
                { "forced_passive", forcedPassiveType },
            });
        }

        /// <summary>
        /// Restarts the recorder on the uploaded settings file; <paramref name="modelId"/> (the
        /// recorder model ID) tells the recorder which layout the file has. False when the
        /// recorder does not accept it.
        /// </summary>
        public bool SendCgiRestartRecorder(string ipAddress, int port, string proxyAddress, int proxyPort, bool useProxy,
            string userId, SecureString password, string binFilePath, int modelId, bool ssl, HttpConnection.AuthenticationType authentication)
        {
            HttpConnection connection = new HttpConnection(ipAddress, port, proxyAddress, proxyPort, useProxy,
                userId, password, ssl, !string.IsNullOrEmpty(_encryptKey), SecureStringConverter.Encode(_encryptKey), authentication);
            return Send(connection, RESTART_CGI, new Dictionary<string, string>
            {
                { "file", binFilePath },
                { "model", modelId.ToString(CultureInfo.InvariantCulture) },
            });
        }

        /// <summary>Sends one CGI request with its parameters; true when the device answers 200 OK.</summary>
        internal static bool Send(HttpConnection connection, string path, IDictionary<string, string> parameters)
        {
            string query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            string response;
            HttpStatusCode? status = connection.Get(query.Length == 0 ? path : path + "?" + query, out response);
            if (status != HttpStatusCode.OK)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.WARN, string.Format(CultureInfo.InvariantCulture,
                    "{0} {1} answered {2}", connection.BaseUrl, path, status.HasValue ? ((int)status.Value).ToString(CultureInfo.InvariantCulture) : "nothing"));
                return false;
            }
            return true;
        }
    }
}
