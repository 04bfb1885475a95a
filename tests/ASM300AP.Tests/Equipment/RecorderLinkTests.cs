/*
 * Drives EquipmentManager.QueryCommand against the site's recorder and camera. Each command it
 * returns is cast to a download interface and its results are checked. The tests cover the
 * recorder's file search over a time window, the folder check before a download, and refusals for
 * unknown equipment or commands the equipment does not carry. They also cover the camera's SD-card
 * list and how ToAsDateTime applies the recorder's time zone and summer time. All of them read the
 * records DeviceSite loaded into the shared singleton.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// The commands of registered equipment as the download control asks for them (EquipmentManager.QueryCommand)
    /// against the recorder and camera stand-ins.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class RecorderLinkTests
    {
        private readonly DeviceSite _site;

        public RecorderLinkTests(DeviceSite site)
        {
            _site = site;
        }

        [Fact]
        public void RecorderSearchListsTheRecordedFilesOfTheChannelsAsked()
        {
            // The recorder's local clock: UTC plus the 540-minute offset of its record, so the
            // window below is one hour either side of "now" as the recorder sees it.
            DateTime recorderNow = DateTime.UtcNow.AddMinutes(540);
            AsDateTime from = EquipmentManager.ToAsDateTime(DeviceSite.RecorderId, recorderNow.AddHours(-1));
            AsDateTime to = EquipmentManager.ToAsDateTime(DeviceSite.RecorderId, recorderNow.AddHours(1));

            CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(DeviceSite.RecorderId, "Download");
            Assert.Equal(CommandStatus.SUCCESS, commandInfo.CommandStatus);
            var download = (IFtpDownload)commandInfo.Command;
            // Only channels 2 and 3 are asked for, so the count of 2 below also shows that other
            // channels are left out.
            Collection<string> files = download.GetDownloadFileNames(new[] { 2, 3 }, from, to, false, EXTENSION.N3R);

            // Recording since the site started, in 10-minute segments: one file a channel so far.
            Assert.Equal(2, files.Count);
            Assert.Single(files, f => f.StartsWith("127.0.0.1_CH02_", StringComparison.Ordinal));
            Assert.All(files, f => Assert.EndsWith(".n3r", f));
            // A window that starts an hour ahead of now holds no recordings yet, so the list is
            // empty.
            Assert.Empty(download.GetDownloadFileNames(new[] { 1 }, to, EquipmentManager.ToAsDateTime(DeviceSite.RecorderId, recorderNow.AddHours(2)), false, EXTENSION.N3R));
        }

        [Fact]
        public void DownloadFolderCheckTellsDuplicatesAndUnusableFolders()
        {
            var download = (IFtpDownload)EquipmentManager.Instance.QueryCommand(DeviceSite.RecorderId, "HttpDownload").Command;
            // A fresh folder per run keeps the check from seeing files left by another run; the
            // finally block removes it with its contents.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var files = new Collection<string> { "CH01_a.n3r", "CH01_b.n3r" };
                // None of the listed names exists in the folder yet, so the result is 0.
                Assert.Equal(0, download.CheckFileNameINFolder(files, folder, false));

                File.WriteAllText(Path.Combine(folder, "CH01_b.n3r"), string.Empty);
                // One of the two names now exists there and the result becomes 1; a folder that
                // does not exist gives -1.
                Assert.Equal(1, download.CheckFileNameINFolder(files, folder, false));
                Assert.Equal(-1, download.CheckFileNameINFolder(files, Path.Combine(folder, "missing"), false));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CommandsAnEquipmentDoesNotCarryOutAreRefused()
        {
            // An id never loaded and a camera asked for the recorder's Download both fail, and the
            // failure carries no command object.
            Assert.Equal(CommandStatus.Failure, EquipmentManager.Instance.QueryCommand(99, "Download").CommandStatus);
            Assert.Equal(CommandStatus.Failure, EquipmentManager.Instance.QueryCommand(DeviceSite.CameraId, "Download").CommandStatus);
            Assert.Null(EquipmentManager.Instance.QueryCommand(DeviceSite.CameraId, "Download").Command);
            Assert.False(EquipmentManager.Instance.IsQueryCommand(DeviceSite.RecorderId, "SDMemoryCardOperation"));
        }

        [Fact]
        public void SdMemoryCardRecordingsOfACameraAreListed()
        {
            CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(DeviceSite.CameraId, "SDMemoryCardCgiOperation");
            Assert.Equal(CommandStatus.Success, commandInfo.CommandStatus);
            var camera = (ICameraFtpDownload)commandInfo.Command;

            var list = new GetMp4ListInfoCommon();
            // The camera list takes its bounds as UTC text in yyyyMMddHHmmss form.
            string from = DateTime.UtcNow.AddHours(-1).ToString("yyyyMMddHHmmss");
            Assert.True(camera.getMp4List(from, DateTime.UtcNow.AddHours(1).ToString("yyyyMMddHHmmss"), true, ref list));

            Assert.Equal(0, list.Error);
            Assert.Equal(1, list.StreamNum);
            string fileName = "", dir = "", time = "", dispTime = "", listType = "";
            // Record 0 is read through ref strings.
            list.GetRecord(0, ref fileName, ref dir, ref time, ref dispTime, ref listType);
            // The file name is built from the record's own time, e.g. time "20300701120000" gives
            // "S2_20300701120000.mp4", and the display time is that same moment written as
            // "2030/07/01 12:00:00".
            Assert.Equal("S2_" + time + ".mp4", fileName);
            Assert.Equal(DateTime.ParseExact(time, "yyyyMMddHHmmss", null).ToString("yyyy/MM/dd HH:mm:ss"), dispTime);
            Assert.Equal("MN/SC", listType);
            Assert.Equal(time, list.LatestRecording);
            // The same list object is reused; an unreadable start time leaves a non-zero Error and
            // StreamNum back at 0, so earlier results do not survive a failed call.
            camera.getMp4List("yesterday", from, false, ref list);
            Assert.NotEqual(0, list.Error);
            Assert.Equal(0, list.StreamNum);
        }

        [Fact]
        public void EquipmentTimeIsTakenInItsTimeZoneAndSummerTime()
        {
            // Summer: 12:00 local minus 540 minutes minus the summer hour gives 02:00 GMT. Winter:
            // only the 540 minutes apply, giving 03:00.
            AsDateTime summer = EquipmentManager.ToAsDateTime(DeviceSite.RecorderId, new DateTime(2030, 7, 1, 12, 0, 0));
            AsDateTime winter = EquipmentManager.ToAsDateTime(DeviceSite.RecorderId, new DateTime(2030, 12, 1, 12, 0, 0));

            Assert.True(summer.Summertime);
            Assert.Equal(new DateTime(2030, 7, 1, 2, 0, 0), summer.Gmt);
            Assert.Equal(new DateTime(2030, 7, 1, 12, 0, 0), summer.LocalTime);
            Assert.False(winter.Summertime);
            Assert.Equal(new DateTime(2030, 12, 1, 3, 0, 0), winter.Gmt);
            // For an id with no record the result has the same GMT as a plain AsDateTime built
            // from that DateTime.
            Assert.Equal(new AsDateTime(new DateTime(2030, 12, 1, 12, 0, 0)).Gmt, EquipmentManager.ToAsDateTime(99, new DateTime(2030, 12, 1, 12, 0, 0)).Gmt);
        }
    }
}
