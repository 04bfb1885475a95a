using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A face-matching server as the database keeps it.</summary>
    [Serializable]
    public class FMServerInfoModel
    {
        /// <summary>Equipment ID of the server.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Operation mode (0: stand-alone).</summary>
        public int OperationMode { get; set; }
    }
}
