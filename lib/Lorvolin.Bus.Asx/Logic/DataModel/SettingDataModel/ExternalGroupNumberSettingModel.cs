using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The number an external system uses to call a group.</summary>
    [Serializable]
    public class ExternalGroupNumberSettingModel
    {
        /// <summary>Number used by the external system.</summary>
        public int GroupNumber { get; set; }

        /// <summary>Group.</summary>
        public int GroupSeq { get; set; }
    }
}
