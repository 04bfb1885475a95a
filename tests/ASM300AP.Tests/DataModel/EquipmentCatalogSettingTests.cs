using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>How the catalog a device gives is judged before the device is registered or edited.</summary>
    public class EquipmentCatalogSettingTests
    {
        private static EquipmentCatalogInfo Catalog(string model, string mac)
        {
            return EquipmentCatalogInfo.FromAnswer(new CgiAnswer("MODEL=" + model + "\nMAC=" + mac + "\n"));
        }

        private static Collection<EquipmentModel> Registered(params string[] macs)
        {
            Collection<EquipmentModel> list = new Collection<EquipmentModel>();
            foreach (string mac in macs)
            {
                list.Add(new EquipmentModel { MacAddress = mac });
            }
            return list;
        }

        [Fact]
        public void ANewDeviceMustBeOfTheKindAskedForAndNotRegisteredYet()
        {
            EquipmentCatalogInfo decoder = Catalog("WJ-GXD400", "00-80-45-AA-00-01");

            Assert.Equal(EquipmentCatalogSetting.ResultType.Success, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.EXDEVICE, decoder, new EquipmentModel(), EquipmentCatalogSetting.EditType.ADD_EQUIPMENT, Registered("00-80-45-AA-00-02")));
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_Mac, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.EXDEVICE, decoder, new EquipmentModel(), EquipmentCatalogSetting.EditType.Add, Registered("00-80-45-aa-00-01")));
            Assert.Equal(EquipmentCatalogSetting.ResultType.NotExistCatalogInfo, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.POS, decoder, new EquipmentModel(), EquipmentCatalogSetting.EditType.ADD, Registered()));
            Assert.Equal(EquipmentCatalogSetting.ResultType.Failed, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.POS, null, new EquipmentModel(), EquipmentCatalogSetting.EditType.ADD, Registered()));
        }

        [Fact]
        public void AnEditedDeviceMustStillBeTheSameDevice()
        {
            EquipmentModel edited = new EquipmentModel { CatalogName = "WJ-GXD400", MacAddress = "00-80-45-AA-00-01" };

            Assert.Equal(EquipmentCatalogSetting.ResultType.Success, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.EXDEVICE, Catalog("WJ-GXD400", "00-80-45-AA-00-01"), edited, EquipmentCatalogSetting.EditType.UPDATE_EQUIPMENT, null));
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_Mac, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.EXDEVICE, Catalog("WJ-GXD400", "00-80-45-AA-00-09"), edited, EquipmentCatalogSetting.EditType.Modify, null));
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_CatalogNo, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.EXDEVICE, Catalog("WJ-GXE500", "00-80-45-AA-00-01"), edited, EquipmentCatalogSetting.EditType.Modify, null));
        }

        [Fact]
        public void AFaceMatchingServerWithoutServerDataIsRefused()
        {
            Assert.Equal(EquipmentCatalogSetting.ResultType.AuthenticationFailed_FMServer, EquipmentCatalogSetting.Check(
                EquipmentHardwareType.ASF900, Catalog("ASF950", "00-80-45-AA-00-03"), new EquipmentModel(), EquipmentCatalogSetting.EditType.Add, Registered()));
        }

        [Fact]
        public void TheDevicesAnswerMapsToTheResultTheScreensShow()
        {
            Assert.Equal(EquipmentCatalogSetting.ResultType.OK, EquipmentCatalogSetting.ToResult(CatalogInfoCallCgiResult.OK));
            Assert.Equal(EquipmentCatalogSetting.ResultType.FailTimeout, EquipmentCatalogSetting.ToResult(CatalogInfoCallCgiResult.Unknown));
            Assert.Equal(EquipmentCatalogSetting.ResultType.ErrorAuth, EquipmentCatalogSetting.ToResult(CatalogInfoCallCgiResult.INVALID_PARAMETER));
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_CatalogNo, EquipmentCatalogSetting.ToResult(CatalogInfoCallCgiResult.IncompatibleModel));
            Assert.Equal(EquipmentCatalogSetting.ResultType.NG_RESPONSE, EquipmentCatalogSetting.ToResult(CatalogInfoCallCgiResult.INVALID_CAMERAINFORMATION));
        }
    }
}
