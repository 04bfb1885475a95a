namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// How a folder of a tree is drawn: closed or open, selected or not.
    /// </summary>
    public enum FolderStatus
    {
        Close = 0,
        CloseSelected,
        OpenExpanded,
        OpenSelectedExpanded,
    }
}
