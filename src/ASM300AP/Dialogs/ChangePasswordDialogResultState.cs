namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// What the password change dialog hands its DialogClosed listeners.
    /// </summary>
    public class ChangePasswordDialogResultState
    {
        public ChangePasswordDialogResultState(ChangePasswordResult result)
        {
            Result = result;
        }

        public ChangePasswordResult Result { get; }
    }
}
