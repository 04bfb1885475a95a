using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The kinds of alarm that can start a linkage, read from AlarmLinkage.xml beside the program:
    /// &lt;Alarm ID="1" Name="..."&gt;&lt;Equipment Type="1" DispChild="true" Catalog=""/&gt;&lt;/Alarm&gt; under the root element.
    /// </summary>
    public class AlarmLinkageManager
    {
        public const string FILE_NAME = "AlarmLinkage.xml";

        /// <summary>Mode of GetFaceAlarmName: the message is an alarm ID to be named.</summary>
        public const int MODE_ALARM_ID = 1;

        private static readonly Lazy<AlarmLinkageManager> _instance =
            new Lazy<AlarmLinkageManager>(() => new AlarmLinkageManager(Path.Combine(ConstantManager.GetAssemblyPath(), FILE_NAME)));

        internal AlarmLinkageManager(string path)
        {
            if (!File.Exists(path))
            {
                APLog.Print("AlarmLinkageManager", APLog.LogLevel.WARN, "no alarm kinds: " + path + " not found");
                return;
            }
            foreach (XElement alarm in XDocument.Load(path).Root.Elements("Alarm"))
            {
                var info = new AlarmInfo
                {
                    AlarmID = (int)alarm.Attribute("ID"),
                    AlarmName = (string)alarm.Attribute("Name") ?? string.Empty,
                };
                foreach (XElement equipment in alarm.Elements("Equipment"))
                {
                    info.EquipmentTypeList.Add(new AlarmEquipmentInfo
                    {
                        EquipmentType = (int)equipment.Attribute("Type"),
                        DispChild = (bool?)equipment.Attribute("DispChild") ?? false,
                        Catalog = (string)equipment.Attribute("Catalog") ?? string.Empty,
                    });
                }
                AlrarmLinkageInfoList[info.AlarmID] = info;
            }
        }

        public static AlarmLinkageManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The alarm kinds by ID, in ID order.</summary>
        public SortedDictionary<int, AlarmInfo> AlrarmLinkageInfoList { get; } = new SortedDictionary<int, AlarmInfo>();

        /// <summary>
        /// The text an alarm is announced with: with MODE_ALARM_ID the message is an alarm ID and the name
        /// of that alarm kind is given (the message itself when the ID is unknown); otherwise the message as it is.
        /// </summary>
        public string GetFaceAlarmName(string message, int mode)
        {
            int id;
            AlarmInfo info;
            if (mode == MODE_ALARM_ID
                && int.TryParse(message, NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
                && AlrarmLinkageInfoList.TryGetValue(id, out info))
            {
                return info.AlarmName;
            }
            return message;
        }
    }
}
