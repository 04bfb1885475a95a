using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Reloads the registered equipment after the settings of the equipment changed.
    /// </summary>
    public static class EquipmentInitializer
    {
        /// <summary>Reads the registered equipment from the database again.</summary>
        /// <param name="userId">The logged-on user who changed the settings.</param>
        /// <returns>false when the database could not give the equipment.</returns>
        public static bool Initialize(string userId)
        {
            APLog.Print("EquipmentInitializer", APLog.LogLevel.Info, "Initialize() by " + userId);
            return EquipmentManager.Instance.Load();
        }
    }
}
