using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Manager;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The program's download-queue client as DownloadCommonControl uses it, against the download-queue
    /// stand-in. Both run in an application domain of their own whose settings file points the setting
    /// DownloadQueueWcfAddress at a free loopback port.
    /// </summary>
    public sealed class DownloadQueueLinkTests : IDisposable
    {
        private static readonly string[] Assemblies = { "ASM300AP.exe", "Lorvolin.Bus.Asx.dll", "DownloadQueue.exe", "DeviceSimulator.exe", "ASM300AP.Tests.dll" };

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DownloadQueueTest_" + Guid.NewGuid().ToString("N"));
        private readonly AppDomain _domain;
        private readonly DownloadQueueSite _site;

        public DownloadQueueLinkTests()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(_folder);
            foreach (string name in Assemblies)
            {
                File.Copy(Path.Combine(bin, name), Path.Combine(_folder, name));
            }
            XDocument settings = XDocument.Load(Path.Combine(bin, ConstantManager.SETTINGS_FILE_NAME));
            settings.Root.Elements("Constant").Single(c => (string)c.Attribute("Key") == DownloadQueueClientWcfCtrl.ADDRESS_KEY)
                .SetAttributeValue("Value", "net.tcp://127.0.0.1:" + DeviceSite.ClosedPort() + "/DownloadQueue");
            settings.Save(Path.Combine(_folder, ConstantManager.SETTINGS_FILE_NAME));

            _domain = AppDomain.CreateDomain("DownloadQueue", null, new AppDomainSetup { ApplicationBase = _folder });
            _site = (DownloadQueueSite)_domain.CreateInstanceAndUnwrap(typeof(DownloadQueueSite).Assembly.FullName, typeof(DownloadQueueSite).FullName);
        }

        public void Dispose()
        {
            _site.CloseQueue();
            // the domain is left to end with the test process: unloading one whose sockets are still
            // closing brings Mono down
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void QueuedRecordingsAreFetchedFromTheRecorderIntoTheFolder()
        {
            _site.OpenQueue(10);
            string target = Directory.CreateDirectory(Path.Combine(_folder, "Download")).FullName;

            string[][] result = _site.DownloadRecordings(target);

            // Switched on 25 minutes ago, in 10-minute segments: three files, named after the recorder's address.
            Assert.Equal(3, result[0].Length);
            Assert.All(result[0], name => Assert.StartsWith("127.0.0.1_CH02_", name));
            Assert.Equal(result[0].OrderBy(n => n), result[1].OrderBy(n => n));
            Assert.StartsWith("RECORDING model=WJ-NX400 ch=2", File.ReadAllText(Path.Combine(target, result[1][0])));
        }

        [Fact]
        public void WithoutTheQueueProcessNothingIsQueued()
        {
            DownloadQueueSite.Result result = _site.QueueTwoDownloads();

            Assert.False(result.Connected);
            Assert.Equal(0, result.Count);
            Assert.Equal(0, result.Max);
        }
    }
}
