namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The outcome of a password change.
    /// </summary>
    public enum ChangePasswordResult
    {
        /// <summary>The password was changed.</summary>
        OK = 0,
        /// <summary>The user closed the dialog.</summary>
        Cancel,
        /// <summary>The current password was wrong.</summary>
        Fail,
        /// <summary>The database could not be asked.</summary>
        Error,
    }
}
