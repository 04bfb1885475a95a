// Stand-in for the outside system that commands the program over HTTP: sends
// GET /cgi-bin/command?cmd=NAME&... to the program's HTTP command port and reads its answer.
using System;
using System.IO;
using System.Net;

namespace DeviceSimulator
{
    public class CommandPeer
    {
        private readonly string _baseUrl;

        public CommandPeer(string host, int port)
        {
            _baseUrl = "http://" + host + ":" + port;
        }

        /// <summary>Sends a command ("IMAGE_RELAY pos1=3" or "cmd=IMAGE_RELAY&amp;pos1=3"); answers the HTTP status.</summary>
        public int Send(string command)
        {
            string query = command.Contains("cmd=")
                ? command.Trim()
                : "cmd=" + string.Join("&", command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            var request = (HttpWebRequest)WebRequest.Create(_baseUrl + "/cgi-bin/command?" + query);
            request.Proxy = null;
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex)
            {
                var response = ex.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
                using (response)
                {
                    return (int)response.StatusCode;
                }
            }
        }
    }
}
