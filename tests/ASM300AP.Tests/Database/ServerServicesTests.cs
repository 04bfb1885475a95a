using Lorvolin.Bus.Asx.Logic.AsServices;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>The registry and the service manager of the server PC as the settings screens use them.</summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class ServerServicesTests
    {
        [Fact]
        public void RegistryValueSetIsReadBackAndUnsetOnesAreZero()
        {
            IRegistryRemoteObject registry = RegistryRemoteObjectManager.Instance.ASDB;
            registry.SetIntRegistry("ASM300_Setting", "MapPreview", 1);
            registry.SaveRegistry("ASM300_Setting");

            Assert.Equal(1, registry.GetIntRegistry("ASM300_Setting", "MapPreview"));
            Assert.Equal(0, registry.GetIntRegistry("ASM300_Setting", "NoSuchValue"));
            Assert.Equal(string.Empty, registry.GetStringRegistry("ASM300_Setting", "LanguageDefault"));
        }

        [Fact]
        public void TimelineServiceRunsBetweenStartAndStop()
        {
            IDBMaintenance manager = SMRemoteObjectManager.Instance.DBMaintenance;
            manager.StartTimeLineServerService();
            bool afterStart = manager.StopCheckTimeLineServerService();
            manager.StopTimeLineServerService();
            bool afterStop = manager.StopCheckTimeLineServerService();

            Assert.True(afterStart);
            Assert.False(afterStop);
        }

        [Fact]
        public void StoppedServicesAreRestarted()
        {
            Assert.True(RestartService.restart());
        }
    }
}
