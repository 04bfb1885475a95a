namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Tab group ids of the operation and live tabs.
    /// </summary>
    public enum TabIdKind
    {
        /// <summary>The operation tab.</summary>
        TabGrpLive = 0,
        /// <summary>Live tab 1.</summary>
        TabGrpLive1 = 1,
        /// <summary>Live tab 2.</summary>
        TabGrpLive2 = 2,
        /// <summary>Live tab 3.</summary>
        TabGrpLive3 = 3,
        /// <summary>Live tab 4.</summary>
        TabGrpLive4 = 4,
    }
}
