namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The PTZ cameras with infrared lighting.
    /// </summary>
    public static class IrPtzCameraCommon
    {
        private static readonly string[] MODELS = { "X6533", "X6531N", "S6532", "X6563", "S6562" };

        /// <summary>Whether a model is an infrared PTZ camera.</summary>
        public static bool IsIrPtzCameraCommon(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, MODELS);
        }
    }
}
