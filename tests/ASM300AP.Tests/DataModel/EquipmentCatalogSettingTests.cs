using System;
using System.ComponentModel;
using System.Threading;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>
    /// The catalog of a device got and judged as the registration windows do it (on their progress worker),
    /// against the face-matching server of the device site.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class EquipmentCatalogSettingTests
    {
        private readonly DeviceSite _site;

        public EquipmentCatalogSettingTests(DeviceSite site)
        {
            _site = site;
        }

        private EquipmentCatalogSetting Get(EquipmentHardwareType hardwareType, EquipmentModel edited = null)
        {
            var setting = new EquipmentCatalogSetting();
            using (var worker = new BackgroundWorker())
            using (var done = new ManualResetEventSlim())
            {
                worker.RunWorkerCompleted += (sender, e) => done.Set();
                setting.BeginGetEquipmentCatalogSetting(hardwareType, worker, "127.0.0.1", _site.FaceServer.Port, false, edited ?? new EquipmentModel(),
                    EquipmentCatalogSetting.GetTarget.GetAll, EquipmentCatalogSetting.EditType.Modify, null, null, false, HttpConnection.AuthenticationType.None);
                worker.RunWorkerAsync();
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            return setting;
        }

        [Fact]
        public void AFaceMatchingServerIsTakenAndRefusedAsAnotherKindOfDeviceOrAnotherDevice()
        {
            EquipmentCatalogSetting server = Get(EquipmentHardwareType.ASF900);

            Assert.Equal(EquipmentCatalogSetting.ResultType.Success, server.Result);
            Assert.Equal("ASF950", server.EquipmentCatalogInfo.CatalogName);
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_CatalogNo, Get(EquipmentHardwareType.POS).Result);
            // an edited equipment answered by another device (another MAC address)
            Assert.Equal(EquipmentCatalogSetting.ResultType.CheckFailed_Mac,
                Get(EquipmentHardwareType.ASF900, new EquipmentModel { MacAddress = "00-80-45-00-00-01" }).Result);
        }
    }
}
