using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Download from a recorder over its HTTP interface. The recorder is searched with
    /// GET /cgi-bin/search?ch=1,2&amp;from=yyyyMMddHHmmss&amp;to=yyyyMMddHHmmss&amp;audio=0|1&amp;ext=n3r|mp4|jpg
    /// (times in GMT), answered <c>COUNT=n</c> and <c>FILE1=...</c> to <c>FILEn=...</c>.
    /// </summary>
    public class RecorderDownloadComponent : IFtpDownload
    {
        /// <summary>Path of the search request.</summary>
        public const string SEARCH_CGI = "/cgi-bin/search";

        private readonly HttpConnection _connection;

        /// <summary>Creates the download of a recorder.</summary>
        public RecorderDownloadComponent(HttpConnection connection)
        {
            this._connection = connection;
        }

        /// <summary>Creates the download of a registered recorder.</summary>
        public RecorderDownloadComponent(EquipmentModel recorder)
            : this(EquipmentConnection.Create(recorder))
        {
        }

        /// <summary>Names of the recording files of cameras between two times (none when the recorder has none or gave no answer).</summary>
        public Collection<string> GetDownloadFileNames(int[] cameraCh, AsDateTime from, AsDateTime to, bool audio, EXTENSION extension)
        {
            var files = new Collection<string>();
            string path = string.Format(CultureInfo.InvariantCulture, "{0}?ch={1}&from={2:yyyyMMddHHmmss}&to={3:yyyyMMddHHmmss}&audio={4}&ext={5}",
                SEARCH_CGI, string.Join(",", cameraCh ?? new int[0]), from.Gmt, to.Gmt, audio ? 1 : 0, extension.ToString().ToLowerInvariant());
            string text;
            HttpStatusCode? status = this._connection.Get(path, out text);
            if (status != HttpStatusCode.OK)
            {
                APLog.Print("RecorderDownloadComponent", APLog.LogLevel.WARN, "GetDownloadFileNames() " + (status == null ? "no answer" : status.ToString()));
                return files;
            }
            var answer = new CgiAnswer(text);
            int count = answer.GetInt("COUNT");
            for (int i = 1; i <= count; i++)
            {
                string name = answer.GetString("FILE" + i);
                if (!string.IsNullOrEmpty(name))
                {
                    files.Add(name);
                }
            }
            return files;
        }

        /// <summary>Whether files would overwrite files of a folder.</summary>
        public int CheckFileNameINFolder(Collection<string> files, string folder, bool add)
        {
            return DownloadFolder.Check(files, folder);
        }
    }
}
