using System;
using System.IO.MemoryMappedFiles;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// A named shared memory the program shares with its live-monitor processes.
    /// </summary>
    public class SharedMemoryManager : IDisposable
    {
        /// <summary>
        /// Prefix of the shared memory names.
        /// </summary>
        public const string NAME_PREFIX = "ASM300AP_";

        private MemoryMappedFile _file;
        private MemoryMappedViewAccessor _view;

        /// <summary>
        /// Opens (or creates) the shared memory.
        /// </summary>
        /// <param name="name">Which shared memory.</param>
        /// <param name="size">Its size in bytes.</param>
        public SharedMemoryManager(SharedMemoryName name, int size)
        {
            Size = size;
            _file = MemoryMappedFile.CreateOrOpen(NAME_PREFIX + name, size);
            _view = _file.CreateViewAccessor(0, size);
        }

        /// <summary>
        /// Size in bytes.
        /// </summary>
        public int Size { get; private set; }

        /// <summary>
        /// Reads a 32-bit value.
        /// </summary>
        /// <param name="offset">Byte offset.</param>
        /// <returns>The value.</returns>
        public int ReadInt32(int offset)
        {
            return _view.ReadInt32(offset);
        }

        /// <summary>
        /// Writes a 32-bit value.
        /// </summary>
        /// <param name="offset">Byte offset.</param>
        /// <param name="value">The value.</param>
        public void WriteInt32(int offset, int value)
        {
            _view.Write(offset, value);
        }

        /// <summary>
        /// Closes the view of the shared memory.
        /// </summary>
        public void Dispose()
        {
            if (_view != null)
            {
                _view.Dispose();
                _view = null;
            }
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
