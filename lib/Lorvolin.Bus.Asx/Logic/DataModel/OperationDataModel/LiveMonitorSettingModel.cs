using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The live monitor start-up settings kept in the database.</summary>
    [Serializable]
    public class LiveMonitorSettingModel
    {
        /// <summary>What the monitors show at start-up (group or sequence).</summary>
        public int StartMonitorStatus { get; set; }

        /// <summary>Group of the operation monitor.</summary>
        public int StartGroupSeq { get; set; }

        /// <summary>Group of live monitor 1.</summary>
        public int StartGroupSeq1 { get; set; }

        /// <summary>Group of live monitor 2.</summary>
        public int StartGroupSeq2 { get; set; }

        /// <summary>Group of live monitor 3.</summary>
        public int StartGroupSeq3 { get; set; }

        /// <summary>Sequence of the operation monitor.</summary>
        public int StartSequenceSeq { get; set; }

        /// <summary>Sequence of live monitor 1.</summary>
        public int StartSequenceSeq1 { get; set; }

        /// <summary>Sequence of live monitor 2.</summary>
        public int StartSequenceSeq2 { get; set; }

        /// <summary>Sequence of live monitor 3.</summary>
        public int StartSequenceSeq3 { get; set; }

        /// <summary>Sequence interval in milliseconds.</summary>
        public int SequenceInterval { get; set; }
    }
}
