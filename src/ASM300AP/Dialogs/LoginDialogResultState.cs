namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// What the log-on dialog of the settings screen hands its DialogClosed listeners.
    /// </summary>
    public class LoginDialogResultState
    {
        public LoginDialogResultState(LoginResult result)
        {
            Result = result;
        }

        public LoginResult Result { get; }
    }
}
