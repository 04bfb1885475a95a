using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Download from a camera's SD memory card over its HTTP interface. The recordings are listed with
    /// GET /cgi-bin/sd_filelist?from=yyyyMMddHHmmss&amp;to=yyyyMMddHHmmss&amp;stream=1|2, answered <c>COUNT=n</c> and,
    /// for each recording i, <c>FILEi</c>, <c>DIRi</c>, <c>TIMEi</c> (yyyyMMddHHmmss) and <c>TYPEi</c> (MN/SC or AL).
    /// A session for the downloads is opened with GET /cgi-bin/sd_session, answered <c>UID=...</c>.
    /// </summary>
    public class CameraSdDownloadComponent : ICameraFtpDownload
    {
        /// <summary>Path of the list request.</summary>
        public const string FILELIST_CGI = "/cgi-bin/sd_filelist";

        /// <summary>Path of the session request.</summary>
        public const string SESSION_CGI = "/cgi-bin/sd_session";

        /// <summary>Error set when the camera gave no list.</summary>
        public const int ERROR_NO_ANSWER = -1;

        private readonly HttpConnection _connection;
        private string _uid;

        /// <summary>Creates the download of a camera.</summary>
        public CameraSdDownloadComponent(HttpConnection connection)
        {
            this._connection = connection;
        }

        /// <summary>Creates the download of a registered camera.</summary>
        public CameraSdDownloadComponent(CameraModel camera)
            : this(EquipmentConnection.Create(camera))
        {
        }

        /// <summary>Session ID the camera gave for the downloads (empty when it gave none).</summary>
        public string Uid
        {
            get
            {
                if (string.IsNullOrEmpty(this._uid))
                {
                    string text;
                    if (this._connection.Get(SESSION_CGI, out text) == HttpStatusCode.OK)
                    {
                        this._uid = new CgiAnswer(text).GetString("UID", string.Empty);
                    }
                }
                return this._uid ?? string.Empty;
            }
        }

        /// <summary>Whether files would overwrite files of a folder.</summary>
        public int CheckFileNameINFolder(Collection<string> files, string folder)
        {
            return DownloadFolder.Check(files, folder);
        }

        /// <summary>
        /// Lists the recordings of the SD memory card between two times (oldest first); the list's LatestRecording
        /// becomes the start of the last recording listed, where the next page of the list begins.
        /// </summary>
        public bool getMp4List(string from, string to, bool stream2, ref GetMp4ListInfoCommon list)
        {
            if (list == null)
            {
                list = new GetMp4ListInfoCommon();
            }
            list.Clear();
            list.LatestRecording = from;

            string text;
            HttpStatusCode? status = this._connection.Get(
                string.Format(CultureInfo.InvariantCulture, "{0}?from={1}&to={2}&stream={3}", FILELIST_CGI, from, to, stream2 ? 2 : 1), out text);
            if (status != HttpStatusCode.OK)
            {
                APLog.Print("CameraSdDownloadComponent", APLog.LogLevel.WARN, "getMp4List() " + (status == null ? "no answer" : status.ToString()));
                list.Error = status == null ? ERROR_NO_ANSWER : (int)status.Value;
                return false;
            }

            var answer = new CgiAnswer(text);
            list.Error = answer.GetInt("ERROR");
            int count = answer.GetInt("COUNT");
            for (int i = 1; i <= count; i++)
            {
                string time = answer.GetString("TIME" + i, string.Empty);
                System.DateTime start;
                string dispTime = System.DateTime.TryParseExact(time, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
                    ? start.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : time;
                list.AddRecord(answer.GetString("FILE" + i, string.Empty), answer.GetString("DIR" + i, string.Empty), time, dispTime,
                    answer.GetString("TYPE" + i, string.Empty));
                list.LatestRecording = time;
            }
            return true;
        }
    }
}
