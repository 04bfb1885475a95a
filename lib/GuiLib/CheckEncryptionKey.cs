namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks the encryption key of a device's video: printable ASCII characters without spaces.</summary>
    public class CheckEncryptionKey : CheckInputString
    {
        public CheckEncryptionKey(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return IsPrintableAscii(c);
        }
    }
}
