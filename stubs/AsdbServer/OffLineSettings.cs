// Stand-in for the database service of the server PC: the settings kept with an off-line equipment.
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>The settings stored with an off-line equipment.</summary>
    [Serializable]
    public sealed class OffLineSettings
    {
        public ScheduleDataModel Schedule { get; set; }

        public TimeSyncSettingDataModel TimeSync { get; set; }

        public Dictionary<int, AdvancedSettingDataModel> AdvancedSettings { get; set; }
    }
}
