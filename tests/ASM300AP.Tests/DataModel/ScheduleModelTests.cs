using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>The recording schedule as the editor shows it and as the database keeps it.</summary>
    public class ScheduleModelTests
    {
        [Fact]
        public void ScheduleSurvivesTheWayToTheDatabaseAndBack()
        {
            ScheduleViewModel view = new ScheduleViewModel
            {
                ScheduleRecordRange1StartHour = 8,
                ScheduleRecordRange1StartMinute = 30,
                ScheduleRecordRange1EndHour = 17,
                ScheduleRecordRange1EndMinute = 45,
                EventRecordRange3EndHour = 23,
                IsScheInput = true,
                RecOnOff = 1,
            };

            ScheduleViewModel back = view.GetScheduleDataModel().GetScheduleViewModel();

            Assert.Equal(8, back.ScheduleRecordRange1StartHour);
            Assert.Equal(45, back.ScheduleRecordRange1EndMinute);
            Assert.Equal(23, back.EventRecordRange3EndHour);
            Assert.Equal(-1, back.ScheduleRecordRange2StartHour);
            Assert.True(back.IsScheInput);
            Assert.Equal(1, back.RecOnOff);
        }

        [Fact]
        public void ErrorFlagsTellTheScreenOnlyWhenTheyChange()
        {
            ScheduleViewModel view = new ScheduleViewModel();
            List<string> changed = new List<string>();
            view.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            view.IsSch1Error = true;
            view.IsSch1Error = true;
            view.IsEve2Error = false;

            Assert.Equal(new[] { "IsSch1Error" }, changed);
        }
    }
}
