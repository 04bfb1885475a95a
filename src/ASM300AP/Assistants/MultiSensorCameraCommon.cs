using System;
using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The multi-sensor cameras (several sensors in one body, each a channel).
    /// </summary>
    public static class MultiSensorCameraCommon
    {
        private static readonly string[] MODELS = { "X8570", "X8571", "S8530", "S8531", "X8572", "S8532", "MULTISENSOR_CAMERA" };

        /// <summary>Multi-sensor cameras whose image pattern (sensor layout) is set from the program.</summary>
        private static readonly string[] IMAGE_PATTERN_MODELS = { "X8570", "X8571", "X8572" };

        /// <summary>Whether a model is a multi-sensor camera.</summary>
        public static bool IsMultiSensorCamera(string dispCatalogName)
        {
            return Contains(dispCatalogName, MODELS);
        }

        /// <summary>Whether a multi-sensor camera takes its image pattern from the program.</summary>
        public static bool IsSetImagePatternCamera(string dispCatalogName)
        {
            return Contains(dispCatalogName, IMAGE_PATTERN_MODELS);
        }

        private static bool Contains(string catalogName, string[] models)
        {
            return !string.IsNullOrEmpty(catalogName)
                && models.Any(m => catalogName.IndexOf(m, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
