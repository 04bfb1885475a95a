using System;
using System.IO;
using System.Net;
using System.Text;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>
    /// The setting file of a recorder: fetched from the recorder, kept as a local file while it is edited, and sent back.
    /// The file holds one "key=value" line per setting.
    /// </summary>
    public static class RecorderBinFile
    {
        /// <summary>Request that fetches the setting file of a recorder.</summary>
        private const string DOWNLOAD_CGI = "/cgi-bin/setup_download";

        /// <summary>Request that sends an edited setting file to a recorder.</summary>
        private const string UPLOAD_CGI = "/cgi-bin/setup_upload";

        /// <summary>Fetches the setting file of a recorder into a local file and reads it.</summary>
        /// <param name="connection">The recorder.</param>
        /// <param name="localPath">Where the file is kept.</param>
        /// <returns>The file read, or null when the recorder did not give it.</returns>
        public static RecorderBinModel Download(HttpConnection connection, string localPath)
        {
            string directory = Path.GetDirectoryName(localPath);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            HttpStatusCode? status = connection.Download(DOWNLOAD_CGI, localPath);
            if (status != HttpStatusCode.OK || !File.Exists(localPath))
            {
                APLog.Print("RecorderBinFile", APLog.LogLevel.WARN, "setting file not got from " + connection.IpAddress + ": " + status);
                return null;
            }
            return Read(localPath);
        }

        /// <summary>Reads a local setting file.</summary>
        public static RecorderBinModel Read(string path)
        {
            return new RecorderBinModel
            {
                BinFilePath = path,
                BinProperties = RecProperties.Parse(File.ReadAllText(path, Encoding.UTF8)),
            };
        }

        /// <summary>Writes the properties back to the model's local file.</summary>
        public static void Write(RecorderBinModel model)
        {
            File.WriteAllText(model.BinFilePath, model.BinProperties.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Writes the model's file and sends it to the recorder.</summary>
        /// <returns>Whether the recorder took it.</returns>
        public static bool Upload(HttpConnection connection, RecorderBinModel model)
        {
            Write(model);
            string response;
            HttpStatusCode? status = connection.Post(UPLOAD_CGI, model.BinProperties.ToString(), "text/plain; charset=utf-8", out response);
            if (status != HttpStatusCode.OK)
            {
                APLog.Print("RecorderBinFile", APLog.LogLevel.WARN, "setting file not taken by " + connection.IpAddress + ": " + status);
                return false;
            }
            return true;
        }

        /// <summary>Local path of the setting file of a recorder, by its MAC address, under the user's temporary folder.</summary>
        public static string LocalPath(string macAddress)
        {
            string name = string.IsNullOrEmpty(macAddress) ? "recorder" : macAddress.Replace(":", string.Empty).Replace("-", string.Empty);
            return Path.Combine(Path.GetTempPath(), "ASM300AP", "RecorderSetting", name + ".bin");
        }
    }
}
