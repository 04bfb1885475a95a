namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The standard 4K fixed cameras.
    /// </summary>
    public static class Camera4kStdCommon
    {
        private static readonly string[] MODELS = { "X1551", "X1571", "S1531", "S2531", "X2551", "X2571", "S1551", "S2551" };

        /// <summary>Whether a model is a standard 4K camera.</summary>
        public static bool IsCamera4kStdCommon(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, MODELS);
        }
    }
}
