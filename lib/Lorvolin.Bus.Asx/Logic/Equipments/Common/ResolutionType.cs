namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// JPEG resolutions, by the numbers the settings store and the program shows as EQP_CTL_RESOLUTIONTYPE_n.
    /// </summary>
    public enum ResolutionType
    {
        /// <summary>The camera's own (default) resolution.</summary>
        Full = 1,
        R2048x1536 = 5,
        R800x600 = 6,
        /// <summary>320x240.</summary>
        QVGA = 8,
        /// <summary>640x480.</summary>
        VGA = 10,
        R1280x960 = 15,
        R1920x1080 = 16,
        R160x120 = 19,
        R400x300 = 20,
        R1600x1200 = 21,
    }
}
