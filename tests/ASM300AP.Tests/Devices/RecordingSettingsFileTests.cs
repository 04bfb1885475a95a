/*
 * Checks RecorderBinFileComponent as the recording setup uses it on a local settings file: cameras
 * entered and deleted per channel, the schedule with its per-channel flags, time synchronisation
 * and the administrator, and the upload of the file to a recorder. Each test instance works in its
 * own temp directory. NewBin seeds a small file there and reads it back with ReadBinFile, and
 * every change the component makes lands in both the in-memory RecorderBinModel and that file,
 * which the tests reread with RecorderBinFile.Read. Only the upload test starts a RecorderDevice;
 * it downloads through Download to check what the recorder actually kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>
    /// The recorder's recording settings file as the recording setup writes it
    /// (RecorderBinFileComponent): cameras of the channels, the schedule, time synchronisation,
    /// and the upload to the recorder.
    /// </summary>
    public class RecordingSettingsFileTests : IDisposable
    {
        /// <summary>
        /// A new directory per test instance keeps the files of parallel tests apart; it is created
        /// in the constructor and removed in Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "S4RecSettings_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The same component serves every call in a test; its calls take the model to change as an
        /// argument.
        /// </summary>
        private readonly RecorderBinFileComponent _component = new RecorderBinFileComponent();

        public RecordingSettingsFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            try
            {
                // Recursive delete removes the files the tests wrote; an IOException (for example
                // a file still open) is ignored so that cleanup never fails a test.
                Directory.Delete(_dir, true);
            }
            catch (IOException)
            {
            }
        }

        private RecorderBinModel NewBin(string name = "rec.bin")
        {
            string path = Path.Combine(_dir, name);
            // A minimal file with CRLF line ends and two keys, so ReadBinFile finds an existing
            // file.
            File.WriteAllText(path, "MODEL=WJ-ND400\r\nCHANNELS=4\r\n");
            bool needDownload;
            // needDownload reports whether the file still has to be fetched from the recorder; an
            // existing file gives false.
            RecorderBinModel bin = _component.ReadBinFile("WJ-ND400", "1.00", path, out needDownload);
            Assert.False(needDownload);
            return bin;
        }

        private static CameraModel Camera(int channel, string ip)
        {
            return new CameraModel
            {
                ChannelId = channel,
                IPAddress = ip,
                CameraName = "Camera " + channel,
                DispCatalogName = "WV-S1131",
                HttpPortNo = 8080,
                CameraLogId = "admin",
                CameraLogPass = "secret",
            };
        }

        [Fact]
        public void AMissingFileMustBeDownloaded()
        {
            bool needDownload;
            // For a missing file ReadBinFile still returns a model, with an empty property set and
            // needDownload true, so callers can branch on the flag without a null check.
            RecorderBinModel bin = _component.ReadBinFile("WJ-ND400", "1.00", Path.Combine(_dir, "none.bin"), out needDownload);
            Assert.True(needDownload);
            Assert.NotNull(bin.BinProperties);
            Assert.Empty(bin.BinProperties.Keys);
        }

        [Fact]
        public void AnEnteredCameraIsReadBackFromItsChannelAndKeptInTheFile()
        {
            RecorderBinModel bin = NewBin();
            // Entry writes the channel given by CameraModel.ChannelId (2 here); the title "Gate"
            // replaces the camera's own name.
            _component.EntryCamera_ND4(EquipmentSettingType.Camera, "Gate", Camera(2, "192.168.0.12"), bin,
                ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");

            // the file beside the program holds it too
            RecProperties read = RecorderBinFile.Read(bin.BinFilePath).BinProperties;
            // GetCameraData fills this map keyed by channel with the audio setting; the second
            // call passes null, which it accepts.
            var audio = new Dictionary<int, bool>();
            int modelID, port, linked, resolution, rate, quality, sound, smart;
            string ip, name, homeLink, user, password, model;
            // Reads channel 2 from the reread file, not from bin, so these asserts prove the entry
            // was saved to disk.
            RecorderBinFileComponent.GetCameraData(0, "1.00", read, 2, out modelID, out ip, out name, out homeLink, out port,
                out user, out password, out model, out linked, out resolution, out rate, out quality, out sound, out smart, audio);

            // The model id is derived from the camera's catalog name; any non-zero value means the
            // channel is in use.
            Assert.NotEqual(0, modelID);
            Assert.Equal("192.168.0.12", ip);
            Assert.Equal("Gate", name);
            Assert.Equal(8080, port);
            Assert.Equal("admin", user);
            Assert.Equal("secret", password);
            Assert.Equal("WV-S1131", model);
            Assert.False(audio[2]);
            // Keys already in the file are kept when the camera is added.
            Assert.Equal("WJ-ND400", read["MODEL"]);

            // an unused channel reads as model 0 with the default port
            RecorderBinFileComponent.GetCameraData(0, "1.00", read, 3, out modelID, out ip, out name, out homeLink, out port,
                out user, out password, out model, out linked, out resolution, out rate, out quality, out sound, out smart, null);
            // A channel with no camera reads as model id 0, an empty address and port 80.
            Assert.Equal(0, modelID);
            Assert.Equal(string.Empty, ip);
            Assert.Equal(80, port);
        }

        [Fact]
        public void AnEmptyTitleTakesTheCameraName()
        {
            RecorderBinModel bin = NewBin();
            _component.EntryCamera_ND4(EquipmentSettingType.Camera, string.Empty, Camera(1, "192.168.0.11"), bin,
                ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");
            // With an empty title the camera's own name ("Camera 1") is stored under CAM1_NAME.
            Assert.Equal("Camera 1", bin.BinProperties["CAM1_NAME"]);
        }

        [Fact]
        public void DeletingEmptiesOnlyItsChannelAndNxKeepsChannelsBeyondTheRecorder()
        {
            RecorderBinModel bin = NewBin();
            for (int ch = 1; ch <= 3; ch++)
            {
                _component.EntryCamera_ND4(EquipmentSettingType.Camera, "c" + ch, Camera(ch, "192.168.0.1" + ch), bin,
                    ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");
            }

            _component.DeleteCamera_ND4(1, bin); // index 1 = channel 2
            Assert.False(bin.BinProperties.Contains("CAM2_MODELID"));
            Assert.False(bin.BinProperties.Contains("CAM2_IP"));
            Assert.True(bin.BinProperties.Contains("CAM1_MODELID"));
            Assert.True(bin.BinProperties.Contains("CAM3_MODELID"));
            // The deletion reaches the file on disk as well as the model.
            Assert.False(RecorderBinFile.Read(bin.BinFilePath).BinProperties.Contains("CAM2_IP"));

            _component.DeleteCamera_NX4(2, bin, 2); // channel 3 is beyond a 2-channel recorder: kept
            Assert.True(bin.BinProperties.Contains("CAM3_MODELID"));
            // The last argument is the recorder's channel count; with 4 channels, channel 3 (index
            // 2) lies within it and is removed.
            _component.DeleteCamera_NX4(2, bin, 4);
            Assert.False(bin.BinProperties.Contains("CAM3_MODELID"));
        }

        [Fact]
        public void TheScheduleIsReadBackAsWrittenAndUnsetRangesStayUnset()
        {
            RecorderBinModel bin = NewBin();
            _component.EntryCamera_ND4(EquipmentSettingType.Camera, "a", Camera(1, "192.168.0.11"), bin,
                ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");
            _component.EntryCamera_ND4(EquipmentSettingType.Camera, "b", Camera(2, "192.168.0.12"), bin,
                ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");

            // Range 1 runs 8:30–17:45 and the event range 0:00–24:00, 24:00 being the end of the
            // day; ranges 2 and 3 are not set here.
            var schedule = new ScheduleDataModel
            {
                ScheduleRecordRange1StartHour = 8, ScheduleRecordRange1StartMinute = 30,
                ScheduleRecordRange1EndHour = 17, ScheduleRecordRange1EndMinute = 45,
                EventRecordRange1StartHour = 0, EventRecordRange1StartMinute = 0,
                EventRecordRange1EndHour = 24, EventRecordRange1EndMinute = 0,
                PreRecordingTime = 5, EventRecordingTime = 30, RecOnOff = 1,
            };
            // The camera map lists the channels to write, here channels 1 and 2 with no advanced
            // settings.
            var cameras = new Dictionary<int, AdvancedSettingViewModel> { { 1, null }, { 2, null } };
            var scheduled = new Dictionary<int, bool> { { 1, true } }; // channel 2 not listed: keeps its value
            // The model string selects how the schedule is written; bin and its file are both
            // updated.
            _component.WriteShedule("WJ-ND400", schedule, cameras, scheduled, bin);

            // GetSchedule fills both ref arguments itself, so they start as null.
            ScheduleDataModel back = null;
            Dictionary<int, bool> channels = null;
            // Model code 0 reads the file without the NX series rules.
            _component.GetSchedule(0, ref back, RecorderBinFile.Read(bin.BinFilePath).BinProperties, ref channels);

            Assert.Equal(8, back.ScheduleRecordRange1StartHour);
            Assert.Equal(30, back.ScheduleRecordRange1StartMinute);
            Assert.Equal(17, back.ScheduleRecordRange1EndHour);
            Assert.Equal(45, back.ScheduleRecordRange1EndMinute);
            Assert.Equal(24, back.EventRecordRange1EndHour);
            // Ranges left out of the written model read back as -1, the unset marker, for hours
            // and minutes alike.
            Assert.Equal(-1, back.ScheduleRecordRange2StartHour);
            Assert.Equal(-1, back.ScheduleRecordRange3EndMinute);
            Assert.Equal(-1, back.EventRecordRange3StartHour);
            Assert.Equal(5, back.PreRecordingTime);
            Assert.Equal(30, back.EventRecordingTime);
            Assert.Equal(1, back.RecOnOff);
            Assert.True(channels[1]);
            // Channel 2 was not in the flag map, so it keeps the false it held after the camera
            // was entered.
            Assert.False(channels[2]);
        }

        [Fact]
        public void TimeSyncAndAdministratorAreKept()
        {
            RecorderBinModel bin = NewBin();
            // Mode 2 with automatic synchronisation on and a primary server name.
            _component.setTimeSync_NV(2, true, "ntp.example", "123", ref bin);
            // Stored as the ADMIN_USER and ADMIN_PASS keys, which are asserted below.
            _component.setRecorderAdminuser("admin", "pass1234", "WJ-NX400", ref bin);

            RecProperties read = RecorderBinFile.Read(bin.BinFilePath).BinProperties;
            int mode = 0;
            bool auto = false;
            string primary = null, secondary = null;
            // GetTimeSync overwrites all four ref values from the reread file, so their starting
            // values do not matter.
            _component.GetTimeSync(0, read, ref mode, ref auto, ref primary, ref secondary);
            Assert.Equal(2, mode);
            Assert.True(auto);
            Assert.Equal("ntp.example", primary);
            // The secondary server comes back as an empty string, not null.
            Assert.Equal(string.Empty, secondary);
            Assert.Equal("admin", read["ADMIN_USER"]);
            Assert.Equal("pass1234", read["ADMIN_PASS"]);
        }

        /// <summary>The recorder's settings file as the program downloads it.</summary>
        private RecorderBinModel Download(RecorderDevice recorder)
        {
            // Every call writes to the same downloaded.bin in the test directory, replacing the
            // previous download.
            return RecorderBinFile.Download(new HttpConnection("127.0.0.1", recorder.Port, null, 0, false, recorder.User,
                SecureStringConverter.Encode(recorder.Password), false, HttpConnection.AuthenticationType.Digest), Path.Combine(_dir, "downloaded.bin"));
        }

        [Fact]
        public void TheFileIsUploadedToTheRecorderOnlyWithItsAccount()
        {
            // The using block stops the recorder even when an assertion fails.
            using (var recorder = new RecorderDevice("WJ-NX400", 0, 4))
            {
                recorder.Start();
                RecorderBinModel bin = NewBin("upload.bin");
                _component.EntryCamera_ND4(EquipmentSettingType.Camera, "Gate", Camera(1, "192.168.0.11"), bin,
                    ConstantManager.DestinationType.Domestic, 0, AdvancedSettingViewModel.ImagePatternType.NORMAL, "1.00");

                // A wrong password makes UploadBinFile return null instead of throwing.
                Assert.Null(_component.UploadBinFile("127.0.0.1", recorder.Port, recorder.User, SecureStringConverter.Encode("wrong"), false,
                    null, 0, bin.BinFilePath, 0, false, 21));
                // After the refused upload the recorder's file still lacks the camera, so nothing
                // was stored.
                Assert.False(Download(recorder).BinProperties.Contains("CAM1_NAME"));

                string name = _component.UploadBinFile("127.0.0.1", recorder.Port, recorder.User, SecureStringConverter.Encode(recorder.Password), false,
                    null, 0, bin.BinFilePath, 0, false, 21);
                // On success the result is the file name only, without its directory.
                Assert.Equal("upload.bin", name);
                Assert.Equal("Gate", Download(recorder).BinProperties["CAM1_NAME"]);

                // A local file that does not exist also returns null.
                Assert.Null(_component.UploadBinFile("127.0.0.1", recorder.Port, recorder.User, SecureStringConverter.Encode(recorder.Password), false,
                    null, 0, Path.Combine(_dir, "none.bin"), 0, false, 21));
            }
        }
    }
}
