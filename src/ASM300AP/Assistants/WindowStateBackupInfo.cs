namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The state of a window that held a tab which was closed, kept so that the tab can be opened again
    /// in the same window and place.
    /// </summary>
    public class WindowStateBackupInfo : WindowStateInfo
    {
        /// <summary>The window's Tag (the number that tells the program's windows apart).</summary>
        public uint Tag { get; set; }
    }
}
