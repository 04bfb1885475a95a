using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Logic.SMRemoteObject
{
    /// <summary>
    /// What a restore of saved data (IDBMaintenance.LoadDBData) could not take over as it was.
    /// </summary>
    [Serializable]
    public class RestoreReport
    {
        public RestoreReport()
        {
            TargetList = new List<SqlApplyOldDatabaseSetting.RecorderCameraInfo>();
            OtherEquipmentList = new List<SqlApplyOldDatabaseSetting.RecorderCameraInfo>();
            OtherEquipmentGroupList = new List<SqlApplyOldDatabaseSetting.RecorderCameraInfo>();
            OtherEquipmentMapList = new List<SqlApplyOldDatabaseSetting.RecorderCameraInfo>();
            ErrorDataList = new List<string>();
            EquipmentLoginId = string.Empty;
        }

        /// <summary>Equipments taken over without a log-on ID: they were given EquipmentLoginId.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> TargetList { get; set; }

        /// <summary>Equipments of a kind this version does not know: left out.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentList { get; set; }

        /// <summary>Group entries that showed a left-out equipment's camera: removed.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentGroupList { get; set; }

        /// <summary>Map entries that placed a left-out equipment's camera: removed.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentMapList { get; set; }

        /// <summary>The log-on ID given to the equipments of TargetList.</summary>
        public string EquipmentLoginId { get; set; }

        /// <summary>Whether some equipment was taken over without a usable log-on ID.</summary>
        public bool EquipmentLoginIdDisableFlag { get; set; }

        /// <summary>Tables of the saved data that could not be read.</summary>
        public List<string> ErrorDataList { get; set; }
    }
}
