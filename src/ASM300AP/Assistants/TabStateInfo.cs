namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// One tab of a saved window: which tab it is and whether it was the selected one.
    /// </summary>
    public class TabStateInfo
    {
        /// <summary>Full type name of the tab item (e.g. the LiveTabItem type).</summary>
        public string Tab { get; set; }

        /// <summary>Whether the tab was selected in its window.</summary>
        public bool IsSelected { get; set; }

        /// <summary>Number of the monitor the tab shows (1 to 4 for live monitors, 0 otherwise).</summary>
        public int TabId { get; set; }
    }
}
