using System;
using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The NX series recorders.
    /// </summary>
    public static class NxSeriesCommon
    {
        private static readonly string[] MODELS = { "NX100", "NX200", "NX300", "NX400", "NX500", "NXL204", "NXL208", "NXL304", "NXL308" };

        /// <summary>Recorders with two network ports (the second port's MAC address is the first one's plus one).</summary>
        private static readonly string[] TWO_PORT_MODELS = { "NX400", "NX500", "NX300" };

        /// <summary>Two-port recorders found on the network by their second (camera-side) port.</summary>
        private static readonly string[] TWO_PORT_NV_MODELS = { "NX400", "NX500" };

        /// <summary>Whether a model is an NX series recorder.</summary>
        public static bool IsNxSeries(string catalogName)
        {
            return Contains(catalogName, MODELS);
        }

        /// <summary>Whether a recorder has two network ports.</summary>
        public static bool IsTwoPortRecoder(string catalogName)
        {
            return Contains(catalogName, TWO_PORT_MODELS);
        }

        /// <summary>Whether a two-port recorder answers the detection from its camera-side port.</summary>
        public static bool IsTwoPortRecoderNV(string catalogName)
        {
            return Contains(catalogName, TWO_PORT_NV_MODELS);
        }

        private static bool Contains(string catalogName, string[] models)
        {
            return !string.IsNullOrEmpty(catalogName)
                && models.Any(m => catalogName.IndexOf(m, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
