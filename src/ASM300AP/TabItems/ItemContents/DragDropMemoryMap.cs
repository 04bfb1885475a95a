using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Windows.Forms;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Hands the camera dragged from the device tree to the live-monitor process it is dropped on,
    /// through a named shared memory: equipment id, camera id and drag effect as 32-bit values.
    /// </summary>
    public static class DragDropMemoryMap
    {
        /// <summary>
        /// Name of the shared memory.
        /// </summary>
        public const string MAP_NAME = "ASM300AP_DragDrop";

        private const int MAP_SIZE = 12;

        private static readonly object _lock = new object();
        private static MemoryMappedFile _file;

        /// <summary>
        /// Writes the dragged equipment and its first camera.
        /// </summary>
        /// <param name="equipment">The dragged equipment with the dragged camera in its camera list.</param>
        /// <param name="effect">The drag effect.</param>
        public static void WriteMemoryMap(EquipmentModel equipment, DragDropEffects effect)
        {
            int equipmentId = 0;
            int cameraId = 0;
            if (equipment != null)
            {
                equipmentId = equipment.EquipmentId;
                if (equipment.CameraList != null && equipment.CameraList.Count > 0)
                {
                    cameraId = equipment.CameraList.Values.First().CameraId;
                }
            }
            Write(equipmentId, cameraId, (int)effect);
        }

        /// <summary>
        /// Clears the dragged camera (nothing is being dragged).
        /// </summary>
        public static void ClearMemoryMap()
        {
            Write(0, 0, (int)DragDropEffects.None);
        }

        private static void Write(int equipmentId, int cameraId, int effect)
        {
            lock (_lock)
            {
                using (MemoryMappedViewAccessor view = GetFile().CreateViewAccessor(0, MAP_SIZE))
                {
                    view.Write(0, equipmentId);
                    view.Write(4, cameraId);
                    view.Write(8, effect);
                }
            }
        }

        private static MemoryMappedFile GetFile()
        {
            if (_file == null)
            {
                _file = MemoryMappedFile.CreateOrOpen(MAP_NAME, MAP_SIZE);
            }
            return _file;
        }
    }
}
