namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Kind of user the operation controls are set up for.
    /// </summary>
    public enum AdminType
    {
        /// <summary>An ordinary user.</summary>
        CommonUser = 0,
        /// <summary>An administrator.</summary>
        Administrator = 1,
    }
}
