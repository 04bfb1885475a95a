using System;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// One matching node (camera channel) of a face-matching server.
    /// </summary>
    [Serializable]
    public class ServerNodeInfoItem
    {
        /// <summary>GUID of the node.</summary>
        public string Guid { get; set; }

        /// <summary>Name of the node.</summary>
        public string Name { get; set; }
    }
}
