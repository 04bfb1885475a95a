/*
 * Each test gets a new temp folder holding the CSV tables ReportTypeManager reads, written in
 * Shift_JIS, plus an empty priority subfolder; Dispose deletes the whole folder. Load2 reads the
 * tables. The tests then check which folder was used, that missing or broken tables are listed in
 * ReadErrorFiles and left empty while the others still load, how a log's alarm type name is found,
 * how a type's places map to equipment and cameras, how content choices are filtered by type, and
 * what the two file checks refuse.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Xunit;

namespace ASM300AP.Tests.Search
{
    /// <summary>The reporting tables the reporting window reads: priority over shipped files, alarm types of logs, choices, checks.</summary>
    public class ReportTypeManagerTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix keeps separate test instances from sharing or deleting each other's
        /// tables.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ReportTypeManagerTests_" + Guid.NewGuid().ToString("N"));

        public ReportTypeManagerTests()
        {
            // The priority folder starts empty, so by default the tables come from the main folder
            // and IsDefaultPath is true.
            Directory.CreateDirectory(Path.Combine(_folder, ReportTypeManager.PRIORITY_FOLDER));
            // Type 1 has two place rows for equipment 5 (cameras 51 and 52). Type 2 has one row
            // with equipment 0 and camera 0 that carries the message ALM_FIRE, which lets
            // GetReportTypeName match it for equipment that no row names.
            Write(ReportTypeManager.REPORT_TYPE_FILE, "# type,place,equipment,camera,category,message,kind", "1,Entrance,5,51,1,,0", "1,Hall,5,52,1,,0", "2,Any place,0,0,2,ALM_FIRE,0");
            Write(ReportTypeManager.ALARM_TYPE_FILE, "1,Suspicious person", "2,Fire");
            // The third column decides per type: for Fire (type 2) the rows with 0 and 2 are
            // offered and the row with 1 is not.
            Write(ReportTypeManager.ALARM_CONTENT_FILE, "1,Reported,0", "2,Extinguished,2", "3,Questioned,1");
            Write(ReportTypeManager.SEX_FILE, "1,Male", "2,Female");
            Write(ReportTypeManager.AGE_FILE, "1,Adult");
            Write(ReportTypeManager.GROUP_FILE, "1,Single");
            Write(ReportTypeManager.COUNTRY_FILE, "1,Domestic");
            Write(ReportTypeManager.RESULT_FILE, "1,Resolved");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private void Write(string name, params string[] lines)
        {
            WriteFile(Path.Combine(_folder, name), lines);
        }

        private static void WriteFile(string path, params string[] lines)
        {
            File.WriteAllLines(path, lines, Encoding.GetEncoding("Shift_JIS"));
        }

        private ReportTypeManager Load()
        {
            var manager = new ReportTypeManager(_folder);
            // The constructor only takes the folder; the tables are read by Load2, while CsvFiles
            // can already be listed without it.
            manager.Load2();
            return manager;
        }

        [Fact]
        public void TablesOfTheShippedFolderAreReadAndSaidToBeTheDefaultOnes()
        {
            ReportTypeManager manager = Load();

            Assert.Empty(manager.ReadErrorFiles);
            Assert.True(manager.IsDefaultPath);
            Assert.Equal(2, manager.AlarmTypeList.Count);
            Assert.Equal("Fire", manager.AlarmTypeList[1].Name);
        }

        [Fact]
        public void TablesInThePriorityFolderComeFirst()
        {
            // Every shipped table is copied into the priority folder before one is changed, so the
            // names read show which folder was used.
            foreach (string name in new ReportTypeManager(_folder).CsvFiles)
            {
                File.Copy(Path.Combine(_folder, name), Path.Combine(_folder, ReportTypeManager.PRIORITY_FOLDER, name));
            }
            WriteFile(Path.Combine(_folder, ReportTypeManager.PRIORITY_FOLDER, ReportTypeManager.ALARM_TYPE_FILE), "1,Intruder", "2,Fire");

            ReportTypeManager manager = Load();

            Assert.False(manager.IsDefaultPath);
            Assert.Equal("Intruder", manager.AlarmTypeList[0].Name);
        }

        [Fact]
        public void MissingOrBrokenTablesAreReportedAndLeftEmpty()
        {
            File.Delete(Path.Combine(_folder, ReportTypeManager.SEX_FILE));
            // A non-numeric id breaks the age table while the file still exists.
            Write(ReportTypeManager.AGE_FILE, "one,Adult");

            ReportTypeManager manager = Load();

            Assert.Contains(ReportTypeManager.SEX_FILE, manager.ReadErrorFiles);
            Assert.Contains(ReportTypeManager.AGE_FILE, manager.ReadErrorFiles);
            // A broken table is listed in ReadErrorFiles and left empty, while an intact table
            // such as the country list still loads.
            Assert.Empty(manager.AgeList);
            Assert.NotEmpty(manager.CountryList);
        }

        [Fact]
        public void AlarmTypeOfALogComesFromItsReportIdOrFromTheRuleItMatches()
        {
            ReportTypeManager manager = Load();

            // The report id 2 << 24 | 1 = 33554433 holds type 2 above bit 24 and gives Fire, even
            // though equipment 5 and camera 51 match a type 1 row.
            Assert.Equal("Fire", manager.GetReportTypeName((2 << 24) | 1, " ", 5, 51, 1, string.Empty, 0));
            // With report id 0 the type comes from the rule row: equipment 5, camera 52 and
            // category 1 match type 1.
            Assert.Equal("Suspicious person", manager.GetReportTypeName(0, " ", 5, 52, 1, string.Empty, 0));
            // Equipment 9 is in no row, so only the type 2 rule with equipment 0, camera 0 and
            // message ALM_FIRE matches.
            Assert.Equal("Fire", manager.GetReportTypeName(0, " ", 9, 90, 2, "ALM_FIRE", 3));
            // When nothing matches, the name is SPACE.
            Assert.Equal(ReportTypeManager.SPACE, manager.GetReportTypeName(0, " ", 9, 90, 2, "ALM_OTHER", 3));
        }

        [Fact]
        public void PlacesOfATypeGiveTheEquipmentAndCamerasOfTheLogCondition()
        {
            ReportTypeManager manager = Load();

            Assert.Equal(new[] { "Entrance", "Hall" }, manager.GetReportPlaceList("Suspicious person").Keys);
            var ids = manager.GetIdList("Suspicious person", new Collection<int> { 1, 7 });

            Assert.Single(ids);
            // Given the numbers 1 and 7, only equipment 5 comes back, and only with camera 52 of
            // the type's two cameras.
            Assert.Equal(new[] { 52 }, ids[5]);
        }

        [Fact]
        public void ChoicesOfATypeStartWithTheEmptyOneAndKeepTheCommonOnes()
        {
            ReportTypeManager manager = Load();

            Assert.Equal(new[] { " ", "Reported", "Extinguished" }, manager.GetReportContentList("Fire"));
            Assert.Equal(new[] { " ", "Reported", "Extinguished", "Questioned" }, manager.GetReportContentList());
        }

        [Fact]
        public void TableChecksRefuseIdsOutOfRangeRepeatedIdsLongNamesAndShortRows()
        {
            ReportTypeManager manager = Load();
            string file = Path.Combine(_folder, "check.csv");

            WriteFile(file, "1,Male", "2,Female");
            // The arguments are the lowest id, the highest id and the longest name, so ids 1 and 2
            // with short names pass.
            Assert.True(manager.CheckCsvFileReportId(file, 1, 255, 20));
            WriteFile(file, "0,Male");
            // Id 0 is below the lowest allowed id.
            Assert.False(manager.CheckCsvFileReportId(file, 1, 255, 20));
            WriteFile(file, "1,Male", "1,Female");
            // Id 1 appears twice.
            Assert.False(manager.CheckCsvFileReportId(file, 1, 255, 20));
            WriteFile(file, "1," + new string('x', 21));
            // The name is 21 characters long, one more than the allowed 20.
            Assert.False(manager.CheckCsvFileReportId(file, 1, 255, 20));

            WriteFile(file, "1,Entrance,5,51,1,,0");
            Assert.True(manager.CheckCsvFile(file));
            WriteFile(file, "1,Entrance,5,51");
            // A row with only four columns is refused by CheckCsvFile.
            Assert.False(manager.CheckCsvFile(file));
            WriteFile(file, "20,Entrance,5,51,1,,0");
            // The same row with type 20 instead of 1 is refused.
            Assert.False(manager.CheckCsvFile(file));
        }
    }
}
