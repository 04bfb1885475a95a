/*
 * Writes each system-page setting straight into the ASM300_Setting registry section and one
 * text-display row into the database, then reads them all back through the RegistryAssistant
 * singleton. Several settings are stored as integers but read as flags, so the asserts also check
 * that mapping: CameraBorder written as 1 reads true, and HierarchyMode written as 0 reads
 * IsHierarchyTree false. The class is in the shared database server collection, so xUnit runs it
 * one at a time with the other tests of that collection.
 */
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// What the system GUI, drawing and text pages save (server PC's registry, database) is what the screens read through RegistryAssistant.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SystemSettingTests
    {
        [Fact]
        public void ValuesSavedOnTheSystemPagesAreTheOnesTheScreensRead()
        {
            // The written values mix 0, 1, 2 and 3, so a setting read from the wrong key or with
            // its flag inverted fails an assert.
            IRegistryRemoteObject registry = RegistryRemoteObjectManager.Instance.ASDB;
            registry.SetIntRegistry("ASM300_Setting", "Logo", 1);
            registry.SetIntRegistry("ASM300_Setting", "CameraNameDisplay", 0);
            registry.SetIntRegistry("ASM300_Setting", "CameraBorder", 1);
            registry.SetIntRegistry("ASM300_Setting", "HierarchyMode", 0);
            registry.SetIntRegistry("ASM300_Setting", "ImageDisplayMethodSetting", 2);
            registry.SetIntRegistry("ASM300_Setting", "SmoothFastPlay", 1);
            registry.SetIntRegistry("ASM300_Setting", "FishEyeDecodeMode", 3);
            // These fields come back under other names: DispTextFlag false is read as
            // CameraTitleUseFlag false, and DispTextPosition 2 as CameraTitlePosition 2; the font
            // size is written but never checked.
            ASDBRemoteObjectManager.Instance.ASDB.UpdateDispTextSetting(new DispTextSettingModel { DispTextFlag = false, DispTextFontSize = 12, DispTextPosition = 2 });
            RegistryAssistant read = RegistryAssistant.Instance;

            Assert.Equal(1, read.Logo);
            Assert.False(read.MapCamNameFlag);
            Assert.True(read.CameraBorder);
            Assert.False(read.IsHierarchyTree);
            Assert.Equal(2, read.ImageDisplayMethod);
            Assert.True(read.SmoothFastPlay);
            Assert.Equal(3, read.FishEyeDecodeMode);
            Assert.False(read.SystemSettingData.CameraTitleUseFlag);
            Assert.Equal(2, read.SystemSettingData.CameraTitlePosition);
        }
    }
}
