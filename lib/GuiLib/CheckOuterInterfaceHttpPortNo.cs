namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a port number (the HTTP port the program opens to other systems): digits, 1 to 65535.</summary>
    public class CheckOuterInterfaceHttpPortNo : CheckNumber
    {
        public CheckOuterInterfaceHttpPortNo(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength, 1, 65535)
        {
        }
    }
}
