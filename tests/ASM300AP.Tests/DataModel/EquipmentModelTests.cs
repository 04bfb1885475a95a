using System;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.Collections.Generic;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>Copy semantics of the equipment model and the saving rules of the device editor.</summary>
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
        public void MotionDetectionSettingsGoOnTheCameraOfTheirChannel()
        {
            EquipmentModel recorder = Recorder();
            var settings = new SortedList<int, List<PCMORSettingModel>>
            {
                { 2, new List<PCMORSettingModel> { new PCMORSettingModel { EnableFlag = true, InitialLearn = 30, NormalLearn = 5 } } },
                { 9, new List<PCMORSettingModel> { new PCMORSettingModel { EnableFlag = true } } },
            };

            EquipmentSettingData.ApplyPcMor(recorder, settings);

            Assert.False(recorder.CameraList[1].PCMOREnableFlag);
            Assert.True(recorder.CameraList[2].PCMOREnableFlag);
            Assert.Equal(30, recorder.CameraList[2].PCMORInitialLearn);
            Assert.Equal(12, settings[2][0].CameraID);
            Assert.Equal(7, settings[2][0].EquipmentID);
        }

        [Fact]
        public void MicrophonesAreLinkedToTheCameraOfTheirChannel()
        {
            EquipmentModel recorder = Recorder();
            var byChannel = new Dictionary<int, NetworkMicModel>
            {
                { 1, new NetworkMicModel { NetworkMicId = 100 } },
                { 2, new NetworkMicModel { NetworkMicId = 200 } },
                { 5, new NetworkMicModel { NetworkMicId = 500 } },
            };
            var moved = new Dictionary<int, int> { { 200, 1 } };

            List<NetworkMicModel> linked = EquipmentSettingData.LinkMicrophones(recorder, byChannel, moved);

            Assert.Equal(2, linked.Count);
            Assert.Equal(11, byChannel[1].LinkageCameraId);
            Assert.Equal(11, byChannel[2].LinkageCameraId);
            Assert.Equal(0, byChannel[5].LinkageCameraId);
        }
    }
}
