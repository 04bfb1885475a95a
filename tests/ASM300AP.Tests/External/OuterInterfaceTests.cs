using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Xunit;

namespace ASM300AP.Tests.External
{
    /// <summary>
    /// The controller page's outer interface, written to the server PC's registry as its Set button writes it, is the
    /// HTTP command port the operation content opens (its listener is tested with the command inputs), and none once off.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class OuterInterfaceTests
    {
        [Fact]
        public void TheOuterInterfaceSetOnTheControllerPageIsThePortTheProgramListensOn()
        {
            int port = DeviceSite.ClosedPort();
            IRegistryRemoteObject registry = RegistryRemoteObjectManager.Instance.ASDB;
            // The registry values are read before the interface is switched off again. The reset
            // therefore runs before any assertion can fail.
            registry.SetIntRegistry("ASM300_Setting", "OuterInterfacePort", port);
            registry.SetIntRegistry("ASM300_Setting", "OuterInterface", 1);
            bool open = RegistryAssistant.Instance.HttpCommand;
            int listened = RegistryAssistant.Instance.HttpCommandPort;
            registry.SetIntRegistry("ASM300_Setting", "OuterInterface", 0);

            Assert.True(open);
            Assert.Equal(port, listened);
            // The assistant reads the registry on each access, so the switch-off shows at once.
            Assert.False(RegistryAssistant.Instance.HttpCommand);
        }
    }
}
