using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Lorvolin.Bus.Asx.Stubs.AsdbServer;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// The server PC's stand-in (database, registry, service manager, control service) started in its own
    /// application domain, from a copy of its seed, on the loopback ports the program's settings name.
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
            ConstantManager settings = ConstantManager.Instance;
            int[] ports = new[] { ASDBRemoteObjectManager.OBJECT_NAME, RegistryRemoteObjectManager.OBJECT_NAME, SMRemoteObjectManager.OBJECT_NAME, "ServiceRemoteObject" }
                .Select(name => settings.GetAsInt(name + RemoteObjectManager.PORT_KEY_SUFFIX)).ToArray();

            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            _domain = AppDomain.CreateDomain("AsdbServer", null, setup);
            _host = (AsdbServerHost)_domain.CreateInstanceAndUnwrap(typeof(AsdbServerHost).Assembly.FullName, typeof(AsdbServerHost).FullName);
            _host.Start(DataFolder, ports);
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
