namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Names the program's parts use when they write to the log.
    /// </summary>
    public static class ASMConst
    {
        /// <summary>Log layer of the program's screens (the user interface layer).</summary>
        public const string APLOG_LAYER_ID_ASM300_USERINTERFACELAYER = "ASM300";
    }
}
