namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Names of the shared memories between the program and its live-monitor processes.
    /// </summary>
    public enum SharedMemoryName
    {
        /// <summary>State of the equipment shown by the operation tab.</summary>
        LiveMain,
        /// <summary>State of the equipment shown by live tab 1.</summary>
        Live1,
        /// <summary>State of the equipment shown by live tab 2.</summary>
        Live2,
        /// <summary>State of the equipment shown by live tab 3.</summary>
        Live3,
        /// <summary>State of the equipment shown by live tab 4.</summary>
        Live4,
        /// <summary>Data area of live tab 1.</summary>
        share1,
        /// <summary>Data area of live tab 2.</summary>
        share2,
        /// <summary>Data area of live tab 3.</summary>
        share3,
        /// <summary>Data area of live tab 4.</summary>
        share4,
    }
}
