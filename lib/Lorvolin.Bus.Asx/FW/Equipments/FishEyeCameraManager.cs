namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The fish-eye (omnidirectional) camera models.
    /// </summary>
    public class FishEyeCameraManager
    {
        private static readonly FishEyeCameraManager _instance = new FishEyeCameraManager();

        private static readonly string[] FIVE_M_MODELS = { "SF438", "SW458", "SFN480", "SFV481", "SW598" };
        private static readonly string[] NINE_M_X_MODELS = { "X4170", "X4171", "X4571", "X4573", "S4150", "S4550", "S4151", "S4551", "S4156", "S4556" };

        /// <summary>Fish-eye models with an audio input a network microphone may be linked to.</summary>
        private static readonly string[] MIC_LINKABLE_MODELS = { "X4171", "X4571", "X4573", "S4150", "S4550", "S4151", "S4551" };

        /// <summary>The one manager.</summary>
        public static FishEyeCameraManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether a model is a 5-megapixel fish-eye camera.</summary>
        public bool Is5mFisheyeCamera(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, FIVE_M_MODELS);
        }

        /// <summary>Whether a model is a 9-megapixel X series fish-eye camera.</summary>
        public bool Is9mXSeriesFisheyeCamera(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, NINE_M_X_MODELS);
        }

        /// <summary>Whether a network microphone may be linked to a fish-eye model.</summary>
        public bool IsMicLinkableCamera(string dispCatalogName)
        {
            return CameraModelList.Contains(dispCatalogName, MIC_LINKABLE_MODELS);
        }
    }
}
