using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// The equipments and cameras a user may see and operate.
    /// A user without a partition (AllEnabled) may see every equipment and camera.
    /// </summary>
    [Serializable]
    public class EnableCameraCollection
    {
        private readonly HashSet<long> _entries = new HashSet<long>();

        /// <summary>Whether every equipment and camera is enabled (the user has no partition).</summary>
        public bool AllEnabled { get; set; }

        /// <summary>Enables an equipment (kind 0) or a camera (kind 1).</summary>
        public void Add(EnumCameraPartitionType kind, int id)
        {
            _entries.Add(Key((int)kind, id));
        }

        /// <summary>Whether the equipment (kind 0) or camera (kind 1) with the id is enabled.</summary>
        public bool Contains(int kind, int id)
        {
            return AllEnabled || _entries.Contains(Key(kind, id));
        }

        /// <summary>Whether the equipment or camera with the id is enabled.</summary>
        public bool Contains(EnumCameraPartitionType kind, int id)
        {
            return Contains((int)kind, id);
        }

        private static long Key(int kind, int id)
        {
            return ((long)kind << 32) | (uint)id;
        }
    }
}
