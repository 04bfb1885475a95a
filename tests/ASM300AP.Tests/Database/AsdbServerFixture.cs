using System;
using System.IO;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Stubs.AsdbServer;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// The server PC's stand-in (database, registry, service manager, control service) started in its own
    /// application domain on a free loopback port, from a copy of its seed; the program's remote object
    /// clients are pointed at that port.
    /// </summary>
    public sealed class AsdbServerFixture : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly AsdbServerHost _host;

        public AsdbServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "AsdbServerTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AsdbServerHost.SEED_FILE),
                Path.Combine(DataFolder, AsdbServerHost.SEED_FILE));
            int port = DeviceSite.ClosedPort();

            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            _domain = AppDomain.CreateDomain("AsdbServer", null, setup);
            _host = (AsdbServerHost)_domain.CreateInstanceAndUnwrap(typeof(AsdbServerHost).Assembly.FullName, typeof(AsdbServerHost).FullName);
            _host.Start(DataFolder, port);

            RemoteObjectManager.Instance.SetAddress("127.0.0.1", port);
        }

        public string DataFolder { get; private set; }

        public void Dispose()
        {
            _host.Stop();
            // the domain is left to end with the test process: unloading one whose sockets are still
            // closing brings Mono down
            Directory.Delete(DataFolder, true);
        }
    }
}
