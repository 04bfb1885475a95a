// Stand-in for the download-queue process (behind Logic.WcfDownloadQueue): keeps the downloads the
// program queues, up to its capacity, and downloads them one after another: each recording is fetched from
// its equipment (registered in the database service, read through EquipmentManager) into its folder, then
// leaves the queue. A recorder's file is fetched with GET /cgi-bin/download?file=NAME; a camera's SD memory
// card recording (download method -1) with GET /cgi-bin/sd_download?uid=UID&time=yyyyMMddHHmmss.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server.Data;

namespace DownloadQueue
{
    /// <summary>
    /// The download queue: the queued downloads, the most it takes, and the download of each in turn.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DownloadQueueService : IDownloadQueueServer
    {
        /// <summary>Download method of a camera's SD memory card recording.</summary>
        private const int DOWNLOAD_TYPE_SD = -1;

        private readonly object _lock = new object();
        private readonly List<DownloadInformationData> _queue = new List<DownloadInformationData>();
        private readonly int _maxCount;

        public DownloadQueueService(int maxCount)
        {
            _maxCount = maxCount;
            new Thread(Work) { IsBackground = true, Name = "download" }.Start();
        }

        public void Initialize(int displaySize) { }

        public void SvDisplaySizeNty(int displaySize) { }

        public void SvQueueingCountReq(out int countQueueing, out int maxCountQueueing)
        {
            lock (_lock)
            {
                countQueueing = _queue.Count;
                maxCountQueueing = _maxCount;
            }
        }

        public void SvDownloadInformationNty(DownloadInformationData data)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(data.downloadFileName))
                {
                    Console.WriteLine("refused, no file name: equipment " + data.equipmentID);
                    return;
                }
                if (_queue.Count >= _maxCount)
                {
                    Console.WriteLine("queue full, refused: " + data.downloadFileName);
                    return;
                }
                _queue.Add(data);
                Monitor.Pulse(_lock);
            }
            Console.WriteLine("queued: equipment " + data.equipmentID + " " + data.downloadFileName + " -> " + data.dirPath);
        }

        /// <summary>Downloads the queued entries one after another; each leaves the queue when it is done.</summary>
        private void Work()
        {
            while (true)
            {
                DownloadInformationData data;
                lock (_lock)
                {
                    while (_queue.Count == 0)
                    {
                        Monitor.Wait(_lock);
                    }
                    data = _queue[0];
                }
                try
                {
                    Console.WriteLine(Download(data));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("failed: " + data.downloadFileName + " " + ex.Message);
                }
                lock (_lock)
                {
                    _queue.Remove(data);
                }
            }
        }

        private static string Download(DownloadInformationData data)
        {
            EquipmentModel equipment = EquipmentManager.Instance.GetEquipment(data.equipmentID);
            if (equipment == null && EquipmentManager.Instance.Load())
            {
                equipment = EquipmentManager.Instance.GetEquipment(data.equipmentID);
            }
            if (equipment == null)
            {
                return "failed: " + data.downloadFileName + " equipment " + data.equipmentID + " is not registered";
            }
            HttpConnection connection;
            string path;
            string file;
            if (data.downloadType == DOWNLOAD_TYPE_SD)
            {
                CameraModel camera = equipment.CameraList.Values.FirstOrDefault();
                if (camera == null)
                {
                    return "failed: " + data.downloadFileName + " equipment " + data.equipmentID + " has no camera";
                }
                connection = EquipmentConnection.Create(camera);
                string time = SdTime(data);
                path = "/cgi-bin/sd_download?uid=" + Uri.EscapeDataString(data.uid ?? string.Empty) + "&time=" + time;
                file = time + ".mp4";
            }
            else
            {
                connection = EquipmentConnection.Create(equipment);
                path = "/cgi-bin/download?file=" + Uri.EscapeDataString(data.downloadFileName);
                file = Path.GetFileName(string.IsNullOrEmpty(data.saveFileName) ? data.downloadFileName : data.saveFileName);
            }
            string target = Path.Combine(data.dirPath, file);
            HttpStatusCode? status = connection.Download(path, target);
            return status == HttpStatusCode.OK
                ? "downloaded: equipment " + data.equipmentID + " " + data.downloadFileName + " -> " + target
                : "failed: " + data.downloadFileName + " " + (status == null ? "no answer" : status.ToString());
        }

        /// <summary>Start of an SD recording (yyyyMMddHHmmss): from its SD entry, or from the time the name shows.</summary>
        private static string SdTime(DownloadInformationData data)
        {
            if (data.sdDownloadList != null && data.sdDownloadList.Count > 0)
            {
                return data.sdDownloadList[0].sDate;
            }
            DateTime time;
            return DateTime.TryParse(data.downloadFileName, CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                ? time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) : data.downloadFileName;
        }
    }
}
