// Stand-in for the database service of the server PC: a row of its sequence table.
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>A sequence with the groups it shows in turn.</summary>
    [Serializable]
    public sealed class SequenceRecord
    {
        public SequenceRecord()
        {
            GroupSeqs = new List<int>();
        }

        public SequenceListModel Sequence { get; set; }

        public List<int> GroupSeqs { get; set; }
    }
}
