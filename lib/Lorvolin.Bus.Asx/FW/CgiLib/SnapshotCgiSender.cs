using System.Globalization;
using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.FW.CgiLib
{
    /// <summary>
    /// Asks a camera (or a recorder, for one of its cameras) for a still picture: GET /cgi-bin/camera?ch=N, answered with a JPEG;
    /// a recorder gives the picture of its recording at a time with GET /cgi-bin/camera?ch=N&amp;time=yyyyMMddHHmmss (GMT).
    /// </summary>
    public static class SnapshotCgiSender
    {
        /// <summary>Path of the request.</summary>
        public const string SNAPSHOT_CGI = "/cgi-bin/camera";

        /// <summary>The picture of a channel: of now, or of the recording at a GMT time.</summary>
        /// <returns>The JPEG; null when the device gave no answer, refused, or answered no JPEG.</returns>
        public static byte[] GetSnapshot(HttpConnection connection, int channel, System.DateTime? gmt = null)
        {
            byte[] picture;
            string time = gmt == null ? string.Empty : "&time=" + gmt.Value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            HttpStatusCode? status = connection.Send("GET", SNAPSHOT_CGI + "?ch=" + channel.ToString(CultureInfo.InvariantCulture) + time, null, null, out picture);
            if (status != HttpStatusCode.OK || picture == null || picture.Length < 4 || picture[0] != 0xFF || picture[1] != 0xD8)
            {
                APLog.Print("SnapshotCgiSender", APLog.LogLevel.WARN, "GetSnapshot() " + connection.IpAddress + ": " + (status == null ? "no answer" : status.ToString()));
                return null;
            }
            return picture;
        }
    }
}
