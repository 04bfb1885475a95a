namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// Constants of the device registration.
    /// </summary>
    public static class Constant
    {
        /// <summary>Log name of the program.</summary>
        public const string LOG_ID = "ASM300";

        /// <summary>Name shown for a device whose model is not known.</summary>
        public const string UNKNOWN_DEVICE = "Unknown";

        /// <summary>Recorder model IDs the camera registration tells apart.</summary>
        public enum RecorderModelID
        {
            /// <summary>A recorder whose cameras' sound is not recorded.</summary>
            GeneralRecorder = 10,
        }
    }
}
