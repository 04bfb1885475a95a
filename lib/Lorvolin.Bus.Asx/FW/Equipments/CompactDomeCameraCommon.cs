namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The compact dome cameras.
    /// </summary>
    public static class CompactDomeCameraCommon
    {
        private static readonly string[] MODELS = { "S3131", "S3531", "S3111", "S3511", "S35302", "S31302" };

        /// <summary>Whether a model is a compact dome camera.</summary>
        public static bool IsCompactDomeCamera(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, MODELS);
        }
    }
}
