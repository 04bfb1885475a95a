using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.ServiceModel;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Manager
{
    /// <summary>
    /// The program's WCF client of the download-queue process, at the loopback address of the
    /// setting DownloadQueueWcfAddress. Requests made while the queue cannot be reached are logged
    /// and dropped; the link is opened again by the next Connect.
    /// </summary>
    public sealed class DownloadQueueClientWcfCtrl
    {
        /// <summary>Setting: endpoint address of the download-queue process.</summary>
        public const string ADDRESS_KEY = "DownloadQueueWcfAddress";

        private static readonly DownloadQueueClientWcfCtrl _instance = new DownloadQueueClientWcfCtrl();

        private readonly object _lock = new object();
        private ChannelFactory<IDownloadQueueServer> _factory;
        private IDownloadQueueServer _server;

        private DownloadQueueClientWcfCtrl()
        {
        }

        /// <summary>The program's one client.</summary>
        public static DownloadQueueClientWcfCtrl Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether a download-queue process is configured for the program.</summary>
        public bool IsExistServer
        {
            get { return ConstantManager.Instance.CheckKey(ADDRESS_KEY) && ConstantManager.Instance.GetAsString(ADDRESS_KEY).Length > 0; }
        }

        /// <summary>Whether the link to the download queue is open.</summary>
        public bool IsConnected
        {
            get
            {
                lock (_lock)
                {
                    return _server != null && ((ICommunicationObject)_server).State == CommunicationState.Opened;
                }
            }
        }

        /// <summary>Whether the link must be opened before a request.</summary>
        public bool IsNeedConnect
        {
            get { return !IsConnected; }
        }

        /// <summary>
        /// Opens the link and the queue's window at a display size (percent).
        /// </summary>
        public void Connect(int displaySize)
        {
            lock (_lock)
            {
                Abort();
                try
                {
                    _factory = new ChannelFactory<IDownloadQueueServer>(new NetTcpBinding(), new EndpointAddress(ConstantManager.Instance.GetAsString(ADDRESS_KEY)));
                    _server = _factory.CreateChannel();
                    _server.Initialize(displaySize);
                }
                catch (Exception ex)
                {
                    APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + " ex=" + ex.Message);
                    Abort();
                }
            }
        }

        /// <summary>
        /// Tells the queue the display size (percent) of its window.
        /// </summary>
        public void SvDisplaySizeNty(int displaySize)
        {
            Call(server => server.SvDisplaySizeNty(displaySize));
        }

        /// <summary>
        /// The number of downloads queued and the most the queue takes (both 0 while it cannot be reached).
        /// </summary>
        public void SvQueueingCountReq(out int countQueueing, out int maxCountQueueing)
        {
            int count = 0;
            int max = 0;
            Call(server => server.SvQueueingCountReq(out count, out max));
            countQueueing = count;
            maxCountQueueing = max;
        }

        /// <summary>
        /// Queues one download.
        /// </summary>
        public void SvDownloadInformationNty(int equipmentID, string dirPath, string downloadFileName, bool isViewer, bool isAudio, bool isReservedSD,
            bool asr500AudioError, string saveFileName, string recorderName, string cameraName, int formatType, Collection<SDDownloadInfo> downloadList,
            string uid, string channel, bool nameChanged, int cameraCH, int downloadType)
        {
            var data = new DownloadInformationData
            {
                equipmentID = equipmentID,
                dirPath = dirPath,
                downloadFileName = downloadFileName,
                isViewer = isViewer,
                isAudio = isAudio,
                isReservedSD = isReservedSD,
                asr500AudioError = asr500AudioError,
                saveFileName = saveFileName,
                recorderName = recorderName,
                cameraName = cameraName,
                formatType = formatType,
                sdDownloadList = downloadList == null ? null : new List<SDDownloadInfo>(downloadList),
                uid = uid,
                channel = channel,
                nameChanged = nameChanged,
                cameraCH = cameraCH,
                downloadType = downloadType
            };
            Call(server => server.SvDownloadInformationNty(data));
        }

        private void Call(Action<IDownloadQueueServer> request)
        {
            lock (_lock)
            {
                if (_server == null)
                {
                    APLog.Print("WCF", APLog.LogLevel.ERROR, "DownloadQueue not connected");
                    return;
                }
                try
                {
                    request(_server);
                }
                catch (Exception ex)
                {
                    APLog.Print("WCF", APLog.LogLevel.ERROR, "DownloadQueue ex=" + ex.Message);
                    Abort();
                }
            }
        }

        private void Abort()
        {
            if (_server != null)
            {
                ((ICommunicationObject)_server).Abort();
                _server = null;
            }
            if (_factory != null)
            {
                _factory.Abort();
                _factory = null;
            }
        }
    }
}
