using System.Collections.Generic;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>Copy semantics of the equipment model and the saving rules of the device editor.</summary>
    [Collection(AsdbServerCollection.Name)]
    public class EquipmentModelTests
    {
        private static EquipmentModel Recorder()
        {
            EquipmentModel recorder = new EquipmentModel { EquipmentId = 7, EquipmentName = "Entrance", MacAddress = "00-80-45-01-02-03" };
            recorder.CameraList.Add(1, new CameraModel { CameraId = 11, ChannelId = 1, CameraName = "Door" });
            recorder.CameraList.Add(2, new CameraModel { CameraId = 12, ChannelId = 2, CameraName = "Hall" });
            return recorder;
        }

        [Fact]
        public void CloneCopiesTheCamerasSoTheCopyCanBeEditedAlone()
        {
            EquipmentModel original = Recorder();
            EquipmentModel copy = (EquipmentModel)original.Clone();

            copy.EquipmentName = "Back door";
            copy.CameraList[1].CameraName = "Gate";
            copy.CameraList.Clear();

            Assert.Equal("Entrance", original.EquipmentName);
            Assert.Equal(2, original.CameraList.Count);
            Assert.Equal("Door", original.CameraList[1].CameraName);
            Assert.Equal(7, copy.EquipmentID);
        }

        [Fact]
        public void ASavedRecorderHasItsMotionSettingsAndItsMicrophonesOnTheCamerasOfTheirChannels()
        {
            EquipmentModel recorder = new EquipmentModel { EquipmentName = "Saved recorder" };
            recorder.CameraList.Add(1, new CameraModel { ChannelId = 1 });
            recorder.CameraList.Add(2, new CameraModel { ChannelId = 2 });
            var settings = new SortedList<int, List<PCMORSettingModel>> { { 2, new List<PCMORSettingModel> { new PCMORSettingModel { EnableFlag = true } } } };
            var mic = new NetworkMicModel { NetworkMicId = 9100 };

            int ret = new EquipmentSettingData().SaveRecoderInfo(ref recorder, EquipmentCatalogSetting.EditType.New,
                new Dictionary<int, NetworkMicModel> { { 1, mic } }, new Dictionary<int, int> { { 9100, 2 } }, settings);

            Assert.Equal(0, ret);
            Assert.True(recorder.CameraList[2].PCMOREnableFlag);
            Assert.False(recorder.CameraList[1].PCMOREnableFlag);
            Assert.NotEqual(0, recorder.CameraList[2].CameraId);
            Assert.Equal(recorder.CameraList[2].CameraId, mic.LinkageCameraId);
            Assert.Equal(recorder.CameraList[2].CameraId, settings[2][0].CameraID);
        }
    }
}
