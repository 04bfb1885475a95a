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
    /// The server PC's stand-in (database, registry, service manager, control service) started from a copy of
    /// its seed, on the loopback ports the program's settings name.
    /// </summary>
    public sealed class AsdbServerFixture : IDisposable
    {
        private readonly AsdbServerHost _host = new AsdbServerHost();

        public AsdbServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "AsdbServerTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AsdbServerHost.SEED_FILE),
                Path.Combine(DataFolder, AsdbServerHost.SEED_FILE));
            ConstantManager settings = ConstantManager.Instance;
            int[] ports = new[] { ASDBRemoteObjectManager.OBJECT_NAME, RegistryRemoteObjectManager.OBJECT_NAME, SMRemoteObjectManager.OBJECT_NAME, "ServiceRemoteObject" }
                .Select(name => settings.GetAsInt(name + RemoteObjectManager.PORT_KEY_SUFFIX)).ToArray();
            _host.Start(DataFolder, ports);
        }

        public string DataFolder { get; private set; }

        public void Dispose()
        {
            _host.Stop();
            Directory.Delete(DataFolder, true);
        }
    }
}
