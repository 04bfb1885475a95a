using System;
using System.Collections.Generic;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.Equipments;
using Xunit;

namespace ASM300AP.Tests.Operation
{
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
            // the recorder's clock is 9 hours ahead of GMT; it records in 10-minute files since the site started
            DateTime recorderNow = DateTime.UtcNow.AddMinutes(540);

            // The range runs from the start of the day before to the last second of the day after,
            // on the recorder's clock, so the whole recording falls inside it.
            List<Tuple<DateTime, DateTime>> periods = EquipmentManager.Instance.GetRecordedPeriods(DeviceSite.RecorderId, 2,
                recorderNow.Date.AddDays(-1), recorderNow.Date.AddDays(2).AddSeconds(-1));

            // The single period ends at the recorder's current time, at most 2 seconds after it or
            // 5 seconds before it.
            Assert.InRange((recorderNow - Assert.Single(periods).Item2).TotalSeconds, -2, 5);
            // Asked with DeviceSite.CameraId in the place of the recorder id, the call returns an
            // empty list.
            Assert.Empty(EquipmentManager.Instance.GetRecordedPeriods(DeviceSite.CameraId, 1, recorderNow.AddDays(-1), recorderNow));
        }
    }
}
