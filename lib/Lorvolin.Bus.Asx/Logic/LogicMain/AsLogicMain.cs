namespace Lorvolin.Bus.Asx.Logic.LogicMain
{
    /// <summary>
    /// What the image-area controls are told about the program they run in.
    /// </summary>
    public static class AsLogicMain
    {
        /// <summary>
        /// The program an image-area control runs in.
        /// </summary>
        public enum AppType
        {
            /// <summary>The operator's program (ASM300).</summary>
            AsASM300
        }
    }
}
