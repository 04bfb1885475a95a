namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingsValue
{
    /// <summary>
    /// The state of a setting row kept by the settings parts: a row that the database has not numbered yet
    /// carries NEW_REGIST as its number.
    /// </summary>
    public enum EvenType
    {
        /// <summary>Not registered yet (no number given by the database).</summary>
        NEW_REGIST = 0,
    }
}
