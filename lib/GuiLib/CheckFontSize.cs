namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks the size of the text drawn on images: digits, 8 to 72 points.</summary>
    public class CheckFontSize : CheckNumber
    {
        private const int MIN_FONT_SIZE = 8;
        private const int MAX_FONT_SIZE = 72;

        public CheckFontSize(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength, MIN_FONT_SIZE, MAX_FONT_SIZE)
        {
        }
    }
}
