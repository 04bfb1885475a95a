using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The number an external system uses to call a sequence.</summary>
    [Serializable]
    public class ExternalSequenceNumberSettingModel
    {
        /// <summary>Number used by the external system.</summary>
        public int SequenceNumber { get; set; }

        /// <summary>Sequence.</summary>
        public int SequenceSeq { get; set; }
    }
}
