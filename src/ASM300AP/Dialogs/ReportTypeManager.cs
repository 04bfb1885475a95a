using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The reporting tables: alarm types and the logs that belong to them (ReportType.csv), and the choices of each entry
    /// field (ReportId*.csv). The tables are read from the priority folder when it holds them, otherwise from the
    /// folder the CSVFilePath setting names beside the program.
    /// Rows: ReportType.csv "alarm type id,place,equipment id,camera id,category,message id,alarm kind";
    /// ReportId*.csv "id,name[,alarm type id]". Blank lines and lines starting with '#' are skipped. Shift_JIS.
    /// </summary>
    public class ReportTypeManager
    {
        /// <summary>The alarm types and the logs that belong to them.</summary>
        public const string REPORT_TYPE_FILE = "ReportType.csv";

        /// <summary>Alarm types.</summary>
        public const string ALARM_TYPE_FILE = "ReportIdAlarmType.csv";

        /// <summary>Report contents.</summary>
        public const string ALARM_CONTENT_FILE = "ReportIdAlarmContent.csv";

        /// <summary>Sexes.</summary>
        public const string SEX_FILE = "ReportIdSex.csv";

        /// <summary>Ages.</summary>
        public const string AGE_FILE = "ReportIdAge.csv";

        /// <summary>Groups.</summary>
        public const string GROUP_FILE = "ReportIdGroup.csv";

        /// <summary>Nationalities.</summary>
        public const string COUNTRY_FILE = "ReportIdCountry.csv";

        /// <summary>Results.</summary>
        public const string RESULT_FILE = "ReportIdResult.csv";

        /// <summary>Sub-folder of the CSV folder holding the tables the maintenance wrote (they come first).</summary>
        public const string PRIORITY_FOLDER = "Priority";

        /// <summary>Text shown for an empty choice.</summary>
        public const string SPACE = " ";

        private const string ENCODING = "Shift_JIS";

        private static readonly ReportTypeManager _instance = new ReportTypeManager();

        private readonly List<ReportTypeRule> _rules = new List<ReportTypeRule>();

        /// <summary>
        /// Creates a manager reading the tables of the folder the CSVFilePath setting names.
        /// </summary>
        public ReportTypeManager()
            : this(ResolveCsvFolder())
        {
        }

        /// <summary>
        /// Creates a manager reading the tables of a folder.
        /// </summary>
        /// <param name="csvFolder">The folder of the shipped tables.</param>
        public ReportTypeManager(string csvFolder)
        {
            DefaultPath = csvFolder.TrimEnd('\\', '/');
            PriorityPath = Path.Combine(DefaultPath, PRIORITY_FOLDER);
            CsvFiles = new List<string> { REPORT_TYPE_FILE, ALARM_TYPE_FILE, ALARM_CONTENT_FILE, SEX_FILE, AGE_FILE, GROUP_FILE, COUNTRY_FILE, RESULT_FILE };
            ReadErrorFiles = new List<string>();
            AlarmTypeList = new List<ReportTypeItem>();
            AlarmContentList = new List<ReportTypeItem>();
            SexList = new List<ReportTypeItem>();
            AgeList = new List<ReportTypeItem>();
            GroupList = new List<ReportTypeItem>();
            CountryList = new List<ReportTypeItem>();
            ResultList = new List<ReportTypeItem>();
        }

        /// <summary>The manager of the program.</summary>
        public static ReportTypeManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Names of the table files.</summary>
        public List<string> CsvFiles { get; private set; }

        /// <summary>Folder of the tables the maintenance wrote (read first).</summary>
        public string PriorityPath { get; private set; }

        /// <summary>Folder of the shipped tables.</summary>
        public string DefaultPath { get; private set; }

        /// <summary>True when a table was read from the shipped folder because the priority folder lacks it.</summary>
        public bool IsDefaultPath { get; private set; }

        /// <summary>Tables that could not be read at the last load.</summary>
        public List<string> ReadErrorFiles { get; private set; }

        /// <summary>Alarm types.</summary>
        public List<ReportTypeItem> AlarmTypeList { get; private set; }

        /// <summary>Report contents.</summary>
        public List<ReportTypeItem> AlarmContentList { get; private set; }

        /// <summary>Sexes.</summary>
        public List<ReportTypeItem> SexList { get; private set; }

        /// <summary>Ages.</summary>
        public List<ReportTypeItem> AgeList { get; private set; }

        /// <summary>Groups.</summary>
        public List<ReportTypeItem> GroupList { get; private set; }

        /// <summary>Nationalities.</summary>
        public List<ReportTypeItem> CountryList { get; private set; }

        /// <summary>Results.</summary>
        public List<ReportTypeItem> ResultList { get; private set; }

        /// <summary>
        /// Reads all the tables again.
        /// </summary>
        public void Load2()
        {
            ReadErrorFiles.Clear();
            IsDefaultPath = false;
            _rules.Clear();
            _rules.AddRange(ReadRules(Locate(REPORT_TYPE_FILE)));
            Fill(AlarmTypeList, ALARM_TYPE_FILE);
            Fill(AlarmContentList, ALARM_CONTENT_FILE);
            Fill(SexList, SEX_FILE);
            Fill(AgeList, AGE_FILE);
            Fill(GroupList, GROUP_FILE);
            Fill(CountryList, COUNTRY_FILE);
            Fill(ResultList, RESULT_FILE);
        }

        /// <summary>
        /// Name of the alarm type of a log: the type registered with the report (the upper byte of the report id),
        /// otherwise the type of the first ReportType.csv row the log matches; " " when none.
        /// </summary>
        public string GetReportTypeName(int reportId, string dispReportId, int equipmentId, int cameraId, int categoryDiv, string messageId, int alarmType)
        {
            int typeId = (reportId >> 24) & 0xFF;
            if (typeId == 0)
            {
                ReportTypeRule rule = _rules.FirstOrDefault(r => r.Matches(equipmentId, cameraId, categoryDiv, messageId, alarmType));
                if (rule == null)
                {
                    return SPACE;
                }
                typeId = rule.AlarmTypeId;
            }
            ReportTypeItem type = AlarmTypeList.FirstOrDefault(t => t.Id == typeId);
            return type == null ? SPACE : type.Name;
        }

        /// <summary>
        /// Places of an alarm type with the cameras of each.
        /// </summary>
        public Dictionary<string, Collection<int>> GetReportPlaceList(string typeName)
        {
            var places = new Dictionary<string, Collection<int>>();
            foreach (ReportTypeRule rule in RulesOf(typeName))
            {
                Collection<int> cameras;
                if (!places.TryGetValue(rule.PlaceName, out cameras))
                {
                    cameras = new Collection<int>();
                    places.Add(rule.PlaceName, cameras);
                }
                if (!cameras.Contains(rule.CameraId))
                {
                    cameras.Add(rule.CameraId);
                }
            }
            return places;
        }

        /// <summary>
        /// Log condition of the chosen places of an alarm type: equipment id to the camera ids of its logs.
        /// </summary>
        /// <param name="typeName">Name of the alarm type.</param>
        /// <param name="placeIndexes">Indexes of the chosen places in <see cref="GetReportPlaceList"/>.</param>
        public Dictionary<int, Collection<int>> GetIdList(string typeName, Collection<int> placeIndexes)
        {
            var ids = new Dictionary<int, Collection<int>>();
            List<string> places = GetReportPlaceList(typeName).Keys.ToList();
            foreach (int index in placeIndexes)
            {
                if (index < 0 || index >= places.Count)
                {
                    continue;
                }
                foreach (ReportTypeRule rule in RulesOf(typeName).Where(r => r.PlaceName == places[index]))
                {
                    Collection<int> cameras;
                    if (!ids.TryGetValue(rule.EquipmentId, out cameras))
                    {
                        cameras = new Collection<int>();
                        ids.Add(rule.EquipmentId, cameras);
                    }
                    if (!cameras.Contains(rule.CameraId))
                    {
                        cameras.Add(rule.CameraId);
                    }
                }
            }
            return ids;
        }

        /// <summary>Report contents offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportContentList(string typeName = null)
        {
            return NamesOf(AlarmContentList, typeName);
        }

        /// <summary>Sexes offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportSexList(string typeName = null)
        {
            return NamesOf(SexList, typeName);
        }

        /// <summary>Ages offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportAgeList(string typeName = null)
        {
            return NamesOf(AgeList, typeName);
        }

        /// <summary>Groups offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportGroupList(string typeName = null)
        {
            return NamesOf(GroupList, typeName);
        }

        /// <summary>Nationalities offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportCountryList(string typeName = null)
        {
            return NamesOf(CountryList, typeName);
        }

        /// <summary>Results offered (for an alarm type); the first is the empty choice.</summary>
        public Collection<string> GetReportResultList(string typeName = null)
        {
            return NamesOf(ResultList, typeName);
        }

        /// <summary>
        /// True when a ReportType.csv can be read: every row has seven fields of the right kinds and a known alarm type id (0-19).
        /// </summary>
        public bool CheckCsvFile(string path)
        {
            try
            {
                foreach (string[] fields in ReadRows(path))
                {
                    ReportTypeRule rule = ToRule(fields);
                    if (rule == null || rule.AlarmTypeId < 0 || rule.AlarmTypeId > 19 || string.IsNullOrEmpty(rule.PlaceName))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when a ReportId*.csv can be read: ids in the range, each once, names not empty and not too long.
        /// </summary>
        /// <param name="path">The file.</param>
        /// <param name="minId">Lowest id.</param>
        /// <param name="maxId">Highest id.</param>
        /// <param name="maxLength">Longest name.</param>
        public bool CheckCsvFileReportId(string path, int minId, int maxId, int maxLength)
        {
            try
            {
                var seen = new HashSet<int>();
                foreach (string[] fields in ReadRows(path))
                {
                    ReportTypeItem item = ToItem(fields);
                    if (item == null || item.Id < minId || item.Id > maxId || !seen.Add(item.Id)
                        || string.IsNullOrWhiteSpace(item.Name) || item.Name.Length > maxLength)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private IEnumerable<ReportTypeRule> RulesOf(string typeName)
        {
            ReportTypeItem type = AlarmTypeList.FirstOrDefault(t => t.Name == typeName);
            return type == null ? Enumerable.Empty<ReportTypeRule>() : _rules.Where(r => r.AlarmTypeId == type.Id);
        }

        private Collection<string> NamesOf(List<ReportTypeItem> items, string typeName)
        {
            int typeId = -1;
            if (typeName != null)
            {
                ReportTypeItem type = AlarmTypeList.FirstOrDefault(t => t.Name == typeName);
                typeId = type == null ? int.MinValue : type.Id;
            }
            var names = new Collection<string> { SPACE };
            foreach (ReportTypeItem item in items)
            {
                if ((typeId == -1 || item.AlarmTypeId == 0 || item.AlarmTypeId == typeId) && !names.Contains(item.Name))
                {
                    names.Add(item.Name);
                }
            }
            return names;
        }

        private void Fill(List<ReportTypeItem> list, string fileName)
        {
            list.Clear();
            string path = Locate(fileName);
            if (path == null)
            {
                return;
            }
            foreach (string[] fields in ReadRows(path, fileName))
            {
                ReportTypeItem item = ToItem(fields);
                if (item == null)
                {
                    ReadErrorFiles.Add(fileName);
                    list.Clear();
                    return;
                }
                list.Add(item);
            }
        }

        private IEnumerable<ReportTypeRule> ReadRules(string path)
        {
            var rules = new List<ReportTypeRule>();
            if (path == null)
            {
                return rules;
            }
            foreach (string[] fields in ReadRows(path, REPORT_TYPE_FILE))
            {
                ReportTypeRule rule = ToRule(fields);
                if (rule == null)
                {
                    ReadErrorFiles.Add(REPORT_TYPE_FILE);
                    return new List<ReportTypeRule>();
                }
                rules.Add(rule);
            }
            return rules;
        }

        private string Locate(string fileName)
        {
            string priority = Path.Combine(PriorityPath, fileName);
            if (File.Exists(priority))
            {
                return priority;
            }
            string shipped = Path.Combine(DefaultPath, fileName);
            if (File.Exists(shipped))
            {
                IsDefaultPath = true;
                return shipped;
            }
            APLog.Print("ReportTypeManager", APLog.LogLevel.Error, "file not found: " + fileName);
            ReadErrorFiles.Add(fileName);
            return null;
        }

        private IEnumerable<string[]> ReadRows(string path, string fileName)
        {
            try
            {
                return ReadRows(path);
            }
            catch (IOException ex)
            {
                APLog.Print("ReportTypeManager", APLog.LogLevel.Error, "read failed: " + path + " " + ex.Message);
                ReadErrorFiles.Add(fileName);
                return new List<string[]>();
            }
        }

        private static List<string[]> ReadRows(string path)
        {
            var rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(path, Encoding.GetEncoding(ENCODING)))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                rows.Add(text.Split(',').Select(f => f.Trim()).ToArray());
            }
            return rows;
        }

        private static ReportTypeItem ToItem(string[] fields)
        {
            int id;
            int typeId = 0;
            if (fields.Length < 2 || fields.Length > 3 || !int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
                || (fields.Length == 3 && !int.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out typeId)))
            {
                return null;
            }
            return new ReportTypeItem { Id = id, Name = fields[1], AlarmTypeId = typeId };
        }

        private static ReportTypeRule ToRule(string[] fields)
        {
            int[] numbers = new int[5];
            int[] columns = { 0, 2, 3, 4, 6 };
            if (fields.Length != 7)
            {
                return null;
            }
            for (int i = 0; i < columns.Length; i++)
            {
                if (!int.TryParse(fields[columns[i]], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return null;
                }
            }
            return new ReportTypeRule
            {
                AlarmTypeId = numbers[0],
                PlaceName = fields[1],
                EquipmentId = numbers[1],
                CameraId = numbers[2],
                CategoryDiv = numbers[3],
                MessageId = fields[5],
                AlarmType = numbers[4],
            };
        }

        private static string ResolveCsvFolder()
        {
            string folder = ConstantManager.Instance.CheckKey("CSVFilePath") ? ConstantManager.Instance.GetAsString("CSVFilePath") : "CSV";
            return Path.IsPathRooted(folder) ? folder : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }
    }
}
