using System;
using System.Collections.Generic;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The rows of the alarm log window: a row copies its log entry, shows whether its report lacks a result,
    /// and offers playback only for the recording of a registered equipment.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class LogInfoViewModelTests
    {
        private const string Space = " ";

        [Fact]
        public void ARowCopiesItsLogAndOffersNoPlaybackOfAnUnregisteredEquipment()
        {
            LogInfoModel log = new LogInfoModel
            {
                LogSeq = 7,
                OutbreakTime = new DateTime(2024, 5, 1, 12, 30, 0),
                EquipmentId = 999,
                CameraId = 998,
                DispCameraName = "Gate",
                Note = "Checked",
                RepFlag = true,
            };

            LogInfoViewModel row = new LogInfoViewModel(log);

            Assert.Equal(7, row.LogSeq);
            Assert.Equal(log.OutbreakTime, row.OutbreakTime);
            Assert.Equal("Gate", row.DispCameraName);
            Assert.Equal("Checked", row.Note);
            Assert.False(row.ViewIcon);
        }

        [Fact]
        public void AResultIsMissingOnlyWhenAReportWasWrittenWithoutOne()
        {
            LogInfoViewModel row = new LogInfoViewModel(new LogInfoModel());
            List<string> changes = new List<string>();
            row.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            row.ViewReport = Space;
            row.ViewResult = Space;
            bool neither = row.IsForgetResultRegisteration;
            row.ViewReport = "Shoplifting";
            bool reportOnly = row.IsForgetResultRegisteration;
            row.ViewResult = "Caught";
            bool both = row.IsForgetResultRegisteration;
            row.ViewReport = Space;
            bool resultOnly = row.IsForgetResultRegisteration;
            row.RaisedIsForgetResultRegisterationPropertyChanged();

            Assert.False(neither);
            Assert.True(reportOnly);
            Assert.False(both);
            Assert.False(resultOnly);
            Assert.Equal("IsForgetResultRegisteration", changes[changes.Count - 1]);
            Assert.Contains("ViewResult", changes);
        }

        [Fact]
        public void ARowWithoutALogStartsEmpty()
        {
            LogInfoViewModel row = new LogInfoViewModel(null);

            Assert.Equal(0, row.LogSeq);
            Assert.Equal(string.Empty, row.MessageId);
            Assert.Null(row.ViewResult);
            Assert.False(row.IsForgetResultRegisteration);
        }
    }
}
