// Stand-in for a concurrent-access licence (CAL) server: answers GET /cgi-bin/cal_license.cgi?mode=use|release&id=...
// (the requests ConcurrentAccessLicenseCgiSender sends) and refuses every licence: 403 Forbidden.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web;

namespace CalServer
{
    /// <summary>A CAL server that grants no licence.</summary>
    public sealed class CalLicenceServer : IDisposable
    {
        public const string CGI_PATH = "/cgi-bin/cal_license.cgi";

        private readonly HttpListener _listener = new HttpListener();

        /// <param name="port">loopback port to listen on</param>
        public CalLicenceServer(int port)
        {
            Prefix = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Prefix);
        }

        /// <summary>The address the server listens on.</summary>
        public string Prefix { get; }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>
        /// The answer to one request: 404 for another path, 400 for a request without a mode (use or release) or an
        /// id, and 403 for every licence request, since this server has no licence to give.
        /// </summary>
        public static HttpStatusCode Answer(string path, NameValueCollection query)
        {
            if (!string.Equals(path, CGI_PATH, StringComparison.OrdinalIgnoreCase))
            {
                return HttpStatusCode.NotFound;
            }
            string mode = query["mode"];
            if ((mode != "use" && mode != "release") || string.IsNullOrEmpty(query["id"]))
            {
                return HttpStatusCode.BadRequest;
            }
            return HttpStatusCode.Forbidden;
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                return;
            }
            HttpStatusCode status = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(context.Request.Url.Query));
            Console.WriteLine("{0:HH:mm:ss} {1} -> {2}", DateTime.Now, context.Request.RawUrl, (int)status);
            byte[] body = Encoding.ASCII.GetBytes(status == HttpStatusCode.Forbidden ? "NG: no licence" : status.ToString());
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
