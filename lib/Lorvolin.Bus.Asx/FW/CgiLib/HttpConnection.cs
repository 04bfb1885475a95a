using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.FW.CgiLib
{
    /// <summary>
    /// The address and credentials of one device's HTTP/CGI interface, and the requests sent to it.
    /// A request answers the HTTP status of the device's reply, or null when the device gave no answer.
    /// </summary>
    public class HttpConnection
    {
        /// <summary>How the device authenticates the user (the value stored with each registered device).</summary>
        public enum AuthenticationType
        {
            /// <summary>Digest authentication.</summary>
            Digest = 0,
            DIGEST_AUTHENTICATION = Digest,

            /// <summary>Basic authentication.</summary>
            Basic = 1,
            basic = Basic,
            BasicAuthentication = Basic,
            BASIC_AUTHENTICATION = Basic,

            /// <summary>No authentication: no credentials are sent.</summary>
            None = 2,
            NONE = None,
        }

        /// <summary>Time the device is given to answer, in milliseconds.</summary>
        public const int DEFAULT_TIMEOUT = 10000;

        /// <summary>Creates a connection without proxy and without credentials.</summary>
        public HttpConnection(string ipAddress, int portNo, bool ssl, AuthenticationType authentication)
            : this(ipAddress, portNo, null, 0, false, null, null, ssl, authentication)
        {
        }

        /// <summary>Creates a connection to a device.</summary>
        /// <param name="ipAddress">Address of the device.</param>
        /// <param name="portNo">HTTP port of the device.</param>
        /// <param name="proxyAddress">Address of the HTTP proxy.</param>
        /// <param name="proxyPortNo">Port of the HTTP proxy.</param>
        /// <param name="useProxy">Whether requests go through the proxy.</param>
        /// <param name="userId">User name on the device.</param>
        /// <param name="password">Password on the device.</param>
        /// <param name="ssl">Whether requests use HTTPS.</param>
        /// <param name="authentication">Authentication the device expects.</param>
        public HttpConnection(string ipAddress, int portNo, string proxyAddress, int proxyPortNo, bool useProxy,
            string userId, SecureString password, bool ssl, AuthenticationType authentication)
            : this(ipAddress, portNo, proxyAddress, proxyPortNo, useProxy, userId, password, ssl, false, null, authentication)
        {
        }

        /// <summary>Creates a connection to a server that callers name with a shared key for encrypted request bodies.</summary>
        /// <param name="encrypt">Whether request bodies are to be encrypted (not used: bodies are sent as they are).</param>
        /// <param name="encryptKey">The shared key (not used).</param>
        public HttpConnection(string ipAddress, int portNo, string proxyAddress, int proxyPortNo, bool useProxy,
            string userId, SecureString password, bool ssl, bool encrypt, SecureString encryptKey, AuthenticationType authentication)
        {
            this.IpAddress = ipAddress;
            this.PortNo = portNo;
            this.ProxyAddress = proxyAddress;
            this.ProxyPortNo = proxyPortNo;
            this.UseProxy = useProxy;
            this.UserId = userId;
            this.Password = password;
            this.Ssl = ssl;
            this.Authentication = authentication;
            this.Timeout = DEFAULT_TIMEOUT;
        }

        /// <summary>Address of the device.</summary>
        public string IpAddress { get; set; }

        /// <summary>HTTP port of the device.</summary>
        public int PortNo { get; set; }

        /// <summary>Address of the HTTP proxy.</summary>
        public string ProxyAddress { get; set; }

        /// <summary>Port of the HTTP proxy.</summary>
        public int ProxyPortNo { get; set; }

        /// <summary>Whether requests go through the proxy.</summary>
        public bool UseProxy { get; set; }

        /// <summary>User name on the device.</summary>
        public string UserId { get; set; }

        /// <summary>Password on the device.</summary>
        public SecureString Password { get; set; }

        /// <summary>Whether requests use HTTPS.</summary>
        public bool Ssl { get; set; }

        /// <summary>Authentication the device expects.</summary>
        public AuthenticationType Authentication { get; set; }

        /// <summary>Time the device is given to answer, in milliseconds.</summary>
        public int Timeout { get; set; }

        /// <summary>The device's base address, e.g. http://192.168.0.10:80.</summary>
        public string BaseUrl
        {
            get { return string.Format("{0}://{1}:{2}", this.Ssl ? "https" : "http", this.IpAddress, this.PortNo); }
        }

        /// <summary>Sends a GET request and reads the answer as text.</summary>
        /// <param name="path">Path and query, e.g. /cgi-bin/getinfo?FILE=1.</param>
        /// <param name="response">The answer's text (empty when there is none).</param>
        public HttpStatusCode? Get(string path, out string response)
        {
            byte[] data;
            HttpStatusCode? status = this.Send("GET", path, null, null, out data);
            response = data == null ? string.Empty : Encoding.UTF8.GetString(data);
            return status;
        }

        /// <summary>Sends a POST request with a text body and reads the answer as text.</summary>
        public HttpStatusCode? Post(string path, string body, string contentType, out string response)
        {
            byte[] data;
            HttpStatusCode? status = this.Send("POST", path, Encoding.UTF8.GetBytes(body ?? string.Empty),
                contentType ?? "application/x-www-form-urlencoded", out data);
            response = data == null ? string.Empty : Encoding.UTF8.GetString(data);
            return status;
        }

        /// <summary>Sends a GET request and writes the answer's bytes to a file.</summary>
        /// <param name="path">Path and query of the file on the device.</param>
        /// <param name="filePath">File written when the device answers OK.</param>
        public HttpStatusCode? Download(string path, string filePath)
        {
            byte[] data;
            HttpStatusCode? status = this.Send("GET", path, null, null, out data);
            if (status == HttpStatusCode.OK && data != null)
            {
                File.WriteAllBytes(filePath, data);
            }
            return status;
        }

        /// <summary>Sends one request to the device.</summary>
        /// <param name="method">GET or POST.</param>
        /// <param name="path">Path and query.</param>
        /// <param name="body">Request body, or null.</param>
        /// <param name="contentType">Content type of the body.</param>
        /// <param name="response">The answer's bytes, also of an error answer; null without answer.</param>
        /// <returns>Status of the answer, or null when the device gave none.</returns>
        public HttpStatusCode? Send(string method, string path, byte[] body, string contentType, out byte[] response)
        {
            response = null;
            if (string.IsNullOrEmpty(this.IpAddress))
            {
                return null;
            }

            try
            {
                var uri = new Uri(this.BaseUrl + (path.StartsWith("/") ? path : "/" + path));
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = method;
                request.Timeout = this.Timeout;
                request.ReadWriteTimeout = this.Timeout;
                request.KeepAlive = false;
                request.Proxy = (this.UseProxy && !string.IsNullOrEmpty(this.ProxyAddress))
                    ? new WebProxy(this.ProxyAddress, this.ProxyPortNo)
                    : null;
                this.SetCredentials(request, uri);

                if (body != null)
                {
                    request.ContentType = contentType;
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }

                using (var answer = (HttpWebResponse)request.GetResponse())
                {
                    response = ReadAll(answer);
                    return answer.StatusCode;
                }
            }
            catch (WebException ex)
            {
                var answer = ex.Response as HttpWebResponse;
                if (answer == null)
                {
                    return null;
                }
                using (answer)
                {
                    response = ReadAll(answer);
                    return answer.StatusCode;
                }
            }
            catch (UriFormatException)
            {
                return null;
            }
        }

        /// <summary>Gives the request the credentials of the authentication the device expects.</summary>
        private void SetCredentials(HttpWebRequest request, Uri uri)
        {
            if (this.Authentication == AuthenticationType.None || string.IsNullOrEmpty(this.UserId))
            {
                return;
            }

            string password = SecureStringConverter.Decode(this.Password);
            if (this.Authentication == AuthenticationType.Basic)
            {
                // Basic: the credentials go with the first request, no challenge awaited.
                string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(this.UserId + ":" + password));
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + token;
            }
            else
            {
                // Digest: answered to the device's challenge.
                var cache = new CredentialCache();
                cache.Add(new Uri(uri.GetLeftPart(UriPartial.Authority)), "Digest", new NetworkCredential(this.UserId, password));
                request.Credentials = cache;
            }
        }

        /// <summary>Reads the whole answer body.</summary>
        private static byte[] ReadAll(HttpWebResponse answer)
        {
            using (Stream stream = answer.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                if (stream != null)
                {
                    stream.CopyTo(memory);
                }
                return memory.ToArray();
            }
        }
    }
}
