/*
 * Takes one LogInfoViewModel through four combinations of report and result, with a single space
 * as the empty value, and records the names sent by PropertyChanged. IsForgetResultRegisteration
 * must be true only when a report is set and the result is empty. The explicit raise must be the
 * last notification, and setting ViewResult must send its own.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The rows of the alarm log window: a row shows whether its report lacks a result.
    /// </summary>
    public sealed class LogInfoViewModelTests
    {
        /// <summary>
        /// A single space is the value for no report or no result chosen.
        /// </summary>
        private const string Space = " ";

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
            // Raised by hand so the last recorded change must be this property's name.
            row.RaisedIsForgetResultRegisterationPropertyChanged();

            Assert.False(neither);
            Assert.True(reportOnly);
            Assert.False(both);
            Assert.False(resultOnly);
            Assert.Equal("IsForgetResultRegisteration", changes[changes.Count - 1]);
            // Setting ViewResult sends its own notification.
            Assert.Contains("ViewResult", changes);
        }
    }
}
