namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// The states a camera icon on a map is drawn in.
    /// </summary>
    public enum CameraIconState
    {
        /// <summary>The camera works.</summary>
        NORMAL = 0,
        /// <summary>The camera's recorder is almost full.</summary>
        ALMOST_FULL = 1,
        /// <summary>The camera cannot be reached.</summary>
        ERROR = 2,
    }
}
