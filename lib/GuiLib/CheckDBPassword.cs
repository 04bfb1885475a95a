namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks the password of a device or server: printable ASCII characters without spaces.</summary>
    public class CheckDBPassword : CheckInputString
    {
        public CheckDBPassword(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return IsPrintableAscii(c);
        }
    }
}
