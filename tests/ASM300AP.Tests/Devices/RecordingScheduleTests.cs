/*
 * Checks that a recorder's schedule survives the path the recording setup uses: a settings file
 * downloaded over HTTP digest from a RecorderDevice on the loopback address, turned into a
 * ScheduleViewModel by DeviceSettingAssistant.GetScheduleViewModel, edited, written with
 * WriteShedule and uploaded with UploadBinFile. Each test instance owns one started recorder and
 * one temp file path. Download always writes to that same path, so a later download replaces the
 * earlier file. Dispose stops the recorder and removes the file. The last test skips the recorder
 * and parses properties directly.
 */
using System;
using System.IO;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>
    /// The schedule of the recording setup: read from the recorder's settings file when the recorder
    /// enters the setup (DeviceSettingAssistant.GetScheduleViewModel), and its NX flags and days
    /// written back into the file the recorder gets.
    /// </summary>
    public class RecordingScheduleTests : IDisposable
    {
        /// <summary>
        /// Model code handed to GetScheduleViewModel and UploadBinFile, so the schedule is read
        /// with the NX series rules (IsNXSeries is asserted true).
        /// </summary>
        private static readonly int NX400 = (int)DeviceEditorDefine.RecModelCode.NX484;
        private readonly RecorderDevice _recorder = new RecorderDevice("WJ-NX400", 0, 4);
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance gets its own
        /// file name in the temp folder.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "S4Schedule_" + Guid.NewGuid().ToString("N") + ".bin");

        public RecordingScheduleTests()
        {
            // xUnit builds a new instance for every test, so each test talks to a freshly started
            // recorder with its default settings file.
            _recorder.Start();
        }

        public void Dispose()
        {
            _recorder.Dispose();
            // File.Delete does not throw when the file is absent, so a test that never downloaded
            // still disposes cleanly.
            File.Delete(_path);
        }

        private RecorderBinModel Download(string password)
        {
            return RecorderBinFile.Download(new HttpConnection("127.0.0.1", _recorder.Port, null, 0, false, _recorder.User,
                SecureStringConverter.Encode(password), false, HttpConnection.AuthenticationType.Digest), _path);
        }

        [Fact]
        public void AnNx400EntersTheSetupWithTheScheduleOfItsSettingsFile()
        {
            // The default file has schedule range 1 set to 0:00–24:00, event range 1 unset (-1),
            // schedule flag 1 on and event flag 1 off.
            ScheduleViewModel schedule = DeviceSettingAssistant.GetScheduleViewModel(NX400, Download(_recorder.Password).BinProperties);

            Assert.True(schedule.IsScheInput);
            Assert.True(schedule.IsNXSeries);
            Assert.Equal(0, schedule.ScheduleRecordRange1StartHour);
            Assert.Equal(24, schedule.ScheduleRecordRange1EndHour);
            Assert.Equal(-1, schedule.EventRecordRange1StartHour);
            Assert.Equal(1, schedule.SchRec1Flag);
            Assert.Equal(0, schedule.EvtRec1Flag);
            Assert.True(schedule.RecSunday && schedule.RecSaturday);
            Assert.Equal(6, schedule.PreRecordingTimeList.Rows.Count); // off and 1-5 s, not the ND400's 10
            Assert.Equal(2, schedule.RecOnOffTable.Rows.Count);
            Assert.NotEmpty(schedule.EventRecordingTimeList.Rows);
            // The schedule read from the file must pass the same check the setup runs before
            // saving.
            Assert.True(DeviceSettingAssistant.CheckSchedule(schedule));

            // Callers must test the model for null before reading BinProperties.
            Assert.Null(Download("wrong"));
        }

        [Fact]
        public void NxFlagsAndDaysChosenReachTheRecordersFile()
        {
            RecorderBinModel bin = Download(_recorder.Password);
            ScheduleViewModel schedule = DeviceSettingAssistant.GetScheduleViewModel(NX400, bin.BinProperties);
            // Flags are ints, 1 for on and 0 for off; days are bools.
            schedule.SchRec1Flag = 0;
            schedule.SchRec3Flag = 1;
            schedule.EvtRec6Flag = 1;
            schedule.RecSunday = false;
            schedule.RecSaturday = false;

            // The null camera and channel maps leave those parts of the file alone; only the
            // schedule keys of bin and of its file change.
            new RecorderBinFileComponent().WriteShedule("WJ-NX400", schedule.GetScheduleDataModel(), null, null, bin);
            // A non-null result is the uploaded file's name; null would mean the upload failed.
            Assert.NotNull(new RecorderBinFileComponent().UploadBinFile("127.0.0.1", _recorder.Port, _recorder.User,
                SecureStringConverter.Encode(_recorder.Password), false, null, 0, bin.BinFilePath, NX400, false, 21));

            // A fresh download replaces _path, so these values come from the recorder's stored
            // file, not from the edited in-memory bin.
            ScheduleViewModel back = DeviceSettingAssistant.GetScheduleViewModel(NX400, Download(_recorder.Password).BinProperties);
            Assert.Equal(0, back.SchRec1Flag);
            // Flags that were not edited keep their downloaded value of 0.
            Assert.Equal(0, back.SchRec2Flag);
            Assert.Equal(1, back.SchRec3Flag);
            Assert.Equal(1, back.EvtRec6Flag);
            Assert.Equal(0, back.EvtRec5Flag);
            Assert.False(back.RecSunday);
            Assert.False(back.RecSaturday);
            // Days that were not cleared stay on, so the day keys are written one by one rather
            // than reset.
            Assert.True(back.RecMonday && back.RecFriday);
            // Editing flags leaves the time ranges as they were.
            Assert.Equal(24, back.ScheduleRecordRange1EndHour);
        }

        [Fact]
        public void AnUnreadableRangeLeavesTheScheduleNotEntered()
        {
            // Properties are KEY=value lines; SCH_EVT2 has no end time, so it cannot be read.
            ScheduleViewModel schedule = DeviceSettingAssistant.GetScheduleViewModel(NX400, RecProperties.Parse("SCH_REC1=08:00-12:00\nSCH_EVT2=8:00-"));

            // One unreadable range clears IsScheInput for the whole schedule, yet the readable
            // range 1 is still taken (8) and the broken range reads as unset (-1).
            Assert.False(schedule.IsScheInput);
            Assert.Equal(-1, schedule.EventRecordRange2StartHour);
            Assert.Equal(8, schedule.ScheduleRecordRange1StartHour);
        }
    }
}
