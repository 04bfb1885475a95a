namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The outcome of the log-on that opens the settings screen.
    /// </summary>
    public enum LoginResult
    {
        /// <summary>The user and password were accepted.</summary>
        OK = 0,
        /// <summary>The user closed the dialog.</summary>
        Cancel,
        /// <summary>The user or password was wrong.</summary>
        Fail,
        /// <summary>The database could not be asked.</summary>
        Error,
    }
}
