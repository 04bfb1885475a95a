using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The number a controller uses to call a sequence.</summary>
    [Serializable]
    public class ControllerSequenceNumberSettingModel
    {
        /// <summary>Number on the controller.</summary>
        public int SequenceNumber { get; set; }

        /// <summary>Sequence.</summary>
        public int SequenceSeq { get; set; }
    }
}
