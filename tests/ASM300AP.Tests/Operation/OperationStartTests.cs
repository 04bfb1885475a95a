using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Operation
{
    /// <summary>
    /// What the operation tab shows at log-on: the start sequence of the user, played group after group as the
    /// sequence timer of the tab plays it, or the user's start group.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class OperationStartTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void TheStartSequenceOfTheLogOnPlaysTheCamerasOfItsGroupsAndTheStartGroupIsListed()
        {
            int adminFlag = 0, status = 0, groupSeq = 0, sequenceSeq = 0;
            Assert.Equal(0, Asdb.UserAuthentication("admin", "admin1234", ref adminFlag, ref status, ref groupSeq, ref sequenceSeq));
            Assert.Equal(1, status);
            Collection<SequenceListModel> sequences = null;
            Asdb.GetSequenceList(ref sequences);
            SequenceListModel start = sequences.Single(s => s.SequenceSeq == sequenceSeq);

            var shown = new List<CameraGroupModel>();
            var timer = new SequenceTimer(start.SeqCameraGroupData, 10, shown.Add);
            timer.ShowNextGroup(false);
            timer.ShowNextGroup(true);

            Assert.Equal(2, shown.Count);
            // one entry per screen of the group's 4, as the CU950 group key reads them: an empty one where no camera is
            Assert.All(shown, g => Assert.Equal(new[] { 1, 2, 0, 0 }, g.CameraGroupData.Select(c => c.CameraId)));
            SequenceListModel byController;
            Assert.Equal(0, Asdb.GetControllerSequenceInfo(1, out byController));
            Assert.Equal("Ground floor", byController.SeqCameraGroupData.Single().GroupName);

            Assert.Equal(0, Asdb.UserAuthentication("operator", "operator1", ref adminFlag, ref status, ref groupSeq, ref sequenceSeq));
            Assert.Equal(0, status);
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            Assert.NotEmpty(groups.Single(g => g.GroupSeq == groupSeq).CameraGroupData);
        }
    }

    /// <summary>
    /// The time line of the selected camera: what its recorder recorded, asked with the recorder's search, on the
    /// recorder's clock.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public sealed class TimeLineRecordingTests
    {
        [Fact]
        public void TheRecordedPeriodsOfACameraComeFromItsRecordersSearchOnTheRecordersClock()
        {
            // the recorder's clock is 9 hours ahead of GMT; it was switched on 25 minutes ago and records in 10-minute files
            DateTime recorderNow = DateTime.UtcNow.AddMinutes(540);

            List<Tuple<DateTime, DateTime>> periods = EquipmentManager.Instance.GetRecordedPeriods(DeviceSite.RecorderId, 2,
                recorderNow.Date.AddDays(-1), recorderNow.Date.AddDays(2).AddSeconds(-1));

            Assert.Equal(3, periods.Count);
            Assert.InRange((recorderNow.AddMinutes(-25) - periods[0].Item1).TotalSeconds, 0, 60);
            Assert.Equal(periods[0].Item2, periods[1].Item1);
            Assert.InRange((recorderNow - periods[2].Item2).TotalSeconds, -2, 5);
            Assert.Empty(EquipmentManager.Instance.GetRecordedPeriods(DeviceSite.CameraId, 1, recorderNow.AddDays(-1), recorderNow));
        }
    }
}
