using System;
using System.Linq;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Tells whether a catalog name belongs to a list of model names (a catalog name belongs when it holds one of them,
    /// so WV-S4150 and WV-S4150L both belong to S4150).
    /// </summary>
    internal static class CameraModelList
    {
        /// <summary>Whether the catalog name holds one of the model names.</summary>
        public static bool Contains(string catalogName, params string[] models)
        {
            return !string.IsNullOrEmpty(catalogName)
                && models.Any(m => catalogName.IndexOf(m, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
