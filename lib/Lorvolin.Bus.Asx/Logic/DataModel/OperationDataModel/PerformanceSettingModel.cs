using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The live-view performance limits of the system.</summary>
    [Serializable]
    public class PerformanceSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>Frame rate received for live images.</summary>
        public int ReceptionFrameRate { get; set; }
    }
}
