namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP
{
    /// <summary>
    /// Sizes shared by the program and the live monitor.
    /// </summary>
    public static class AsmConstants
    {
        /// <summary>Number of areas in the image information of the live monitor.</summary>
        public const int _AREA_INFOMATION_LENGTH_64 = 64;
    }
}
