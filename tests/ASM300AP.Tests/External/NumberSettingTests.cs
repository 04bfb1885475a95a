using System.Collections.Generic;
using System.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.External
{
    /// <summary>
    /// The number lists of the controller and external connection pages: a row for each camera, group or sequence with
    /// its number, written back as the pages' Set buttons write them, and refused while a number is wrong.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class NumberSettingTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        private static bool SaveControllerCameras(List<ControllerCameraListViewModel> cameras)
        {
            return NumberSettingAssistant.SaveControllerNumbers(cameras, NumberSettingAssistant.ReadControllerSequences(false),
                NumberSettingAssistant.ReadExternalCameras(false));
        }

        [Fact]
        public void EveryCameraIsListedWithItsNumberAndAChangedNumberIsWhatTheControllersFind()
        {
            List<ControllerCameraListViewModel> cameras = NumberSettingAssistant.ReadControllerCameras(true);
            ControllerCameraListViewModel entrance = cameras.Single(r => r.CameraName == "Entrance");
            ControllerCameraListViewModel hall = cameras.Single(r => r.CameraName == "Hall");
            Assert.Equal(new[] { 1, 2 }, new[] { entrance.CameraNum, hall.CameraNum });
            Assert.Equal("Recorder 1", hall.EquipmentName);
            Assert.True(hall.IsNotEdit);

            entrance.CameraNum = 0;
            hall.CameraNum = 7;
            bool saved = SaveControllerCameras(cameras);
            CameraModel seven, one;
            int found = Asdb.GetControllerCameraInfo(7, out seven);
            int gone = Asdb.GetControllerCameraInfo(1, out one);
            List<ControllerCameraListViewModel> reread = NumberSettingAssistant.ReadControllerCameras(false);
            entrance.CameraNum = 1;
            hall.CameraNum = 2;
            SaveControllerCameras(cameras);

            Assert.True(saved);
            Assert.Equal(0, found);
            Assert.Equal("Hall", seven.CameraName);
            Assert.NotEqual(0, gone);
            Assert.Equal(new[] { 0, 7 }, new[] { reread.Single(r => r.CameraName == "Entrance").CameraNum, reread.Single(r => r.CameraName == "Hall").CameraNum });
        }

        [Fact]
        public void ANumberGivenTwiceOrOutOfRangeIsNotWritten()
        {
            List<ControllerCameraListViewModel> cameras = NumberSettingAssistant.ReadControllerCameras(false);
            cameras.ForEach(r => r.CameraNum = 3);

            bool saved = SaveControllerCameras(cameras);
            CameraModel camera;

            Assert.False(saved);
            Assert.NotEqual(0, Asdb.GetControllerCameraInfo(3, out camera));
            Assert.Equal(0, Asdb.GetControllerCameraInfo(2, out camera));
            Assert.True(NumberSettingAssistant.CheckNumbers(new[] { 0, 0, NumberSettingAssistant.MAX_NUMBER }));
            Assert.False(NumberSettingAssistant.CheckNumbers(new[] { NumberSettingAssistant.MAX_NUMBER + 1 }));
            Assert.False(NumberSettingAssistant.CheckNumbers(new[] { -1 }));
        }

        [Fact]
        public void TheExternalGroupAndSequenceNumbersAreWhatTheExternalSystemsFind()
        {
            List<ExternalGroupListViewModel> groups = NumberSettingAssistant.ReadExternalGroups(false);
            List<ExternalSequenceListViewModel> sequences = NumberSettingAssistant.ReadExternalSequences(false);
            ExternalGroupListViewModel groundFloor = groups.Single(r => r.GroupName == "Ground floor");
            ExternalSequenceListViewModel patrol = sequences.Single(r => r.SequenceName == "Patrol");
            Assert.Equal(1, groundFloor.GroupNum);
            Assert.Equal(1, patrol.SequenceNum);

            groundFloor.GroupNum = 12;
            patrol.SequenceNum = 0;
            bool saved = NumberSettingAssistant.SaveExternalNumbers(groups, sequences);
            CameraGroupModel group = null;
            SequenceListModel sequence = null;
            int groupFound = Asdb.GetExternalGroupInfo(12, ref group);
            int sequenceFound = Asdb.GetExternalSequenceInfo(1, ref sequence);
            groundFloor.GroupNum = 1;
            patrol.SequenceNum = 1;
            NumberSettingAssistant.SaveExternalNumbers(groups, sequences);

            Assert.True(saved);
            Assert.Equal(0, groupFound);
            Assert.Equal("Ground floor", group.GroupName);
            Assert.NotEqual(0, sequenceFound);
        }
    }
}
