using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The pages of the system settings save what they show as the pages do it (the performance, display
    /// text and screen pages) and read it back the same way when they are opened again.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SystemSettingTests
    {
        private const string Section = "ASM300_Setting";

        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        private static IRegistryRemoteObject Registry
        {
            get { return RegistryRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void SavedSystemSettingsAreReadBackByTheirPages()
        {
            // performance page: the reception frame rate in the database, the HD300 rate in the registry
            PerformanceSettingModel stored;
            Asdb.GetPerformanceInfo(out stored);
            Asdb.UpdatePerformanceInfo(new PerformanceSettingModel { ManagementSeq = stored.ManagementSeq, ReceptionFrameRate = 20 });
            Registry.SetIntRegistry(Section, "HD300RefreshRate", 7);
            // display text page
            Asdb.UpdateDispTextSetting(new DispTextSettingModel { DispTextFlag = false, DispTextFontSize = 24, DispTextPosition = 3 });
            // screen page: switches kept as 0 / 1
            Registry.SetIntRegistry(Section, "CameraBorder", 1);
            Registry.SetIntRegistry(Section, "MapPreview", 0);
            Registry.SaveRegistry(Section);

            PerformanceSettingModel performance;
            Asdb.GetPerformanceInfo(out performance);
            DispTextSettingModel dispText;
            Asdb.GetDispTextSetting(out dispText);

            Assert.Equal(20, performance.ReceptionFrameRate);
            Assert.Equal(7, Registry.GetIntRegistry(Section, "HD300RefreshRate"));
            Assert.False(dispText.DispTextFlag);
            Assert.Equal(24, dispText.DispTextFontSize);
            Assert.Equal(3, dispText.DispTextPosition);
            Assert.Equal(1, Registry.GetIntRegistry(Section, "CameraBorder"));
            Assert.Equal(0, Registry.GetIntRegistry(Section, "MapPreview"));

            Asdb.UpdatePerformanceInfo(stored);
        }
    }
}
