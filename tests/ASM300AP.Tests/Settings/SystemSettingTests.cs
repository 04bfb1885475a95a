using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// What the system GUI and drawing pages save in the server PC's registry is what the screens read through RegistryAssistant.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SystemSettingTests
    {
        [Fact]
        public void ValuesSavedOnTheSystemPagesAreTheOnesTheScreensRead()
        {
            IRegistryRemoteObject registry = RegistryRemoteObjectManager.Instance.ASDB;
            registry.SetIntRegistry("ASM300_Setting", "Logo", 1);
            registry.SetIntRegistry("ASM300_Setting", "CameraNameDisplay", 0);
            registry.SetIntRegistry("ASM300_Setting", "CameraBorder", 1);
            registry.SetIntRegistry("ASM300_Setting", "HierarchyMode", 0);
            registry.SetIntRegistry("ASM300_Setting", "ImageDisplayMethodSetting", 2);
            registry.SetIntRegistry("ASM300_Setting", "SmoothFastPlay", 1);
            registry.SetIntRegistry("ASM300_Setting", "FishEyeDecodeMode", 3);
            RegistryAssistant read = RegistryAssistant.Instance;

            Assert.Equal(1, read.Logo);
            Assert.False(read.MapCamNameFlag);
            Assert.True(read.CameraBorder);
            Assert.False(read.IsHierarchyTree);
            Assert.Equal(2, read.ImageDisplayMethod);
            Assert.True(read.SmoothFastPlay);
            Assert.Equal(3, read.FishEyeDecodeMode);
        }
    }
}
