namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Values stored with registered cameras.
    /// </summary>
    public static class CommonDataList
    {
        /// <summary>Pan/tilt type of a plain camera.</summary>
        public const int PAN_TILT_TYPE_CAMERA = 0;

        /// <summary>Pan/tilt type that marks a network microphone registered as a camera.</summary>
        public const int PAN_TILT_TYPE_NETWORK_MIC = 90;
    }
}
