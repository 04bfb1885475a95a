// Stand-in for the database service of the server PC: an entry of its system and operation logs.
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>An entry of the system log or the operation log.</summary>
    [Serializable]
    public sealed class LogRecord
    {
        /// <summary>True for the operation log, false for the system log.</summary>
        public bool Operation { get; set; }
        public DateTime Time { get; set; }
        public string MessageId { get; set; }
        public int EquipmentId { get; set; }
        public int CameraId { get; set; }
        public string FormName { get; set; }
        public string Detail { get; set; }
        public int UserSeq { get; set; }
    }
}
