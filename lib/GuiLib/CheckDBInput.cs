namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a log-on ID of a device or server: printable ASCII characters without spaces.</summary>
    public class CheckDBInput : CheckInputString
    {
        public CheckDBInput(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return IsPrintableAscii(c);
        }
    }
}
