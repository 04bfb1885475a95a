using System.Globalization;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The 5-megapixel fixed cameras of the A series.
    /// </summary>
    public static class Fixed5MCameraCommon
    {
        private static readonly string[] MODELS = { "S1131", "S2131", "S2231", "S1531", "S2531", "S1511", "S2111", "S2211" };

        /// <summary>Version from which the cameras place the camera title by the CAMIDPOSI item.</summary>
        private const double VERSION_110 = 1.10;

        /// <summary>Whether a model is a 5-megapixel fixed camera.</summary>
        public static bool isFixed5MCamera(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, MODELS);
        }

        /// <summary>
        /// Whether a 5-megapixel fixed camera runs software older than 1.10.
        /// An offline camera (not reached) is taken as running the latest software.
        /// </summary>
        public static bool CheckLessThanV110(string dispCatalogName, string version, bool isOffline)
        {
            if (isOffline || !isFixed5MCamera(dispCatalogName))
            {
                return false;
            }
            double value;
            return double.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value < VERSION_110;
        }
    }
}
