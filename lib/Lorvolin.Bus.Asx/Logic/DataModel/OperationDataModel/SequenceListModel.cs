using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A sequence: the groups shown one after another.</summary>
    [Serializable]
    public class SequenceListModel
    {
        /// <summary>Sequence number given by the database.</summary>
        public int SequenceSeq { get; set; }

        /// <summary>Sequence name.</summary>
        public string SequenceName { get; set; } = string.Empty;

        /// <summary>The groups of the sequence in the order they are shown.</summary>
        public Collection<CameraGroupModel> SeqCameraGroupData { get; set; } = new Collection<CameraGroupModel>();
    }
}
