namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The state the settings trees share: whether they highlight the items an import changed.
    /// </summary>
    public static class TreeSettingsParts
    {
        /// <summary>Set when settings were imported; the settings trees highlight what changed, then clear it.</summary>
        public static bool OnHighlight { get; set; }
    }
}
