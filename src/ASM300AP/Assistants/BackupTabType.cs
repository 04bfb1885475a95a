namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The tabs whose window state is kept when they close.
    /// </summary>
    public enum BackupTabType
    {
        LiveMonitor1 = 0,
        LiveMonitor2,
        LiveMonitor3,
        LiveMonitor4,
        MapMonitor,
        SearchScreen,
        /// <summary>Number of kinds; not a tab.</summary>
        BackupTabTypeMax,
    }
}
