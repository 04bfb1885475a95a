using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using DeviceSimulator;
using DownloadQueue;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Manager;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// Runs in the download-queue test's application domain: hosts the stand-in at the address of the
    /// setting and queues downloads through the program's queue client.
    /// </summary>
    public class DownloadQueueSite : MarshalByRefObject
    {
        private ServiceHost _host;

        public void OpenQueue(int capacity)
        {
            _host = new ServiceHost(new DownloadQueueService(capacity));
            _host.AddServiceEndpoint(typeof(IDownloadQueueServer), new NetTcpBinding(),
                ConstantManager.Instance.GetAsString(DownloadQueueClientWcfCtrl.ADDRESS_KEY));
            _host.Open();
        }

        public void CloseQueue()
        {
            if (_host != null)
            {
                _host.Abort();
            }
        }

        /// <summary>
        /// Queues the recordings of a channel of a recorder stand-in (switched on 25 minutes ago), as the recorder names
        /// them to the program (EquipmentManager's download command), through the program's queue client; then waits
        /// for the queue to fetch them into the folder.
        /// </summary>
        /// <returns>The names queued and the files in the folder.</returns>
        public string[][] DownloadRecordings(string folder)
        {
            using (var recorder = new RecorderDevice("WJ-NX400", 0, 2) { Started = DateTime.UtcNow.AddMinutes(-25) })
            {
                recorder.Start();
                EquipmentManager.Instance.Load(new[]
                {
                    new EquipmentModel
                    {
                        EquipmentId = 1, EquipmentType = 0, CatalogName = recorder.Model, IPAddress = "127.0.0.1", HttpPortNo = recorder.Port,
                        EquipmentLoginId = recorder.User, EquipmentLoginPass = recorder.Password,
                    },
                });
                var download = (IFtpDownload)EquipmentManager.Instance.QueryCommand(1, "Download").Command;
                Collection<string> names = download.GetDownloadFileNames(new[] { 2 }, new AsDateTime(DateTime.UtcNow.AddMinutes(-30), 0, false),
                    new AsDateTime(DateTime.UtcNow, 0, false), false, EXTENSION.N3R);
                DownloadQueueClientWcfCtrl queue = DownloadQueueClientWcfCtrl.Instance;
                queue.Connect(100);
                foreach (string name in names)
                {
                    queue.SvDownloadInformationNty(1, folder, name, false, false, false, false, name, "Recorder", "Camera 2", 0, null, string.Empty, string.Empty, false, 0, 0);
                }
                for (int i = 0; i < 100 && Directory.GetFiles(folder).Length < names.Count; i++)
                {
                    Thread.Sleep(100);
                }
                return new[] { names.ToArray(), Directory.GetFiles(folder).Select(Path.GetFileName).ToArray() };
            }
        }

        public Result QueueTwoDownloads()
        {
            DownloadQueueClientWcfCtrl queue = DownloadQueueClientWcfCtrl.Instance;
            if (queue.IsNeedConnect)
            {
                queue.Connect(100);
            }
            queue.SvDownloadInformationNty(1, "Download", "rec1.n3r", false, false, false, false, "rec1.n3r", "Recorder", "Camera 1", 0,
                null, string.Empty, string.Empty, false, 0, 0);
            var sd = new Collection<SDDownloadInfo> { new SDDownloadInfo { type = "alarm", sDate = "20240101120000", sdslot = 1 } };
            queue.SvDownloadInformationNty(2, "Download", "sd1.jpg", false, false, false, false, "sd1.jpg", string.Empty, "Camera 2", 2,
                sd, "uid", "1", false, 0, -1);
            int count;
            int max;
            queue.SvQueueingCountReq(out count, out max);
            return new Result { Connected = queue.IsConnected, Count = count, Max = max };
        }

        /// <summary>What the client saw after queueing.</summary>
        [Serializable]
        public class Result
        {
            public bool Connected;

            public int Count;

            public int Max;
        }
    }
}
