using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Keeps, in shared memory, the processing state of each piece of equipment a live-monitor process shows.
    /// The memory holds pairs of (equipment id, state) of 32-bit values; an id of 0 marks a free pair.
    /// </summary>
    public static class SharedMemoryComponent
    {
        /// <summary>
        /// Size of each state memory in bytes.
        /// </summary>
        public const int STATE_MEMORY_SIZE = 768;

        private const int PAIR_SIZE = 8;

        private static readonly Dictionary<SharedMemoryName, SharedMemoryManager> _memories = new Dictionary<SharedMemoryName, SharedMemoryManager>();

        /// <summary>
        /// Sets the processing state of a piece of equipment.
        /// </summary>
        /// <param name="sharedMemoryName">Which process's memory.</param>
        /// <param name="equipmentId">Equipment id.</param>
        /// <param name="state">0: no wait, 1: processing, 2: waiting, 3: closed.</param>
        public static void EquipmentIDProcWaitFlgSetInfoShare(SharedMemoryName sharedMemoryName, int equipmentId, int state)
        {
            SharedMemoryManager memory = GetMemory(sharedMemoryName);
            int free = -1;
            for (int offset = 0; offset + PAIR_SIZE <= memory.Size; offset += PAIR_SIZE)
            {
                int id = memory.ReadInt32(offset);
                if (id == equipmentId)
                {
                    memory.WriteInt32(offset + 4, state);
                    return;
                }
                if (id == 0 && free < 0)
                {
                    free = offset;
                }
            }
            if (free >= 0)
            {
                memory.WriteInt32(free, equipmentId);
                memory.WriteInt32(free + 4, state);
            }
        }

        private static SharedMemoryManager GetMemory(SharedMemoryName name)
        {
            lock (_memories)
            {
                SharedMemoryManager memory;
                if (!_memories.TryGetValue(name, out memory))
                {
                    memory = new SharedMemoryManager(name, STATE_MEMORY_SIZE);
                    _memories.Add(name, memory);
                }
                return memory;
            }
        }
    }
}
