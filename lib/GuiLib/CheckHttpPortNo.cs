namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a port number (the port of the HTTP proxy): digits, 1 to 65535.</summary>
    public class CheckHttpPortNo : CheckNumber
    {
        public CheckHttpPortNo(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength, 1, 65535)
        {
        }
    }
}
