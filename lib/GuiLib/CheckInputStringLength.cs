namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks only the length of a text (titles of cameras and streams).</summary>
    public class CheckInputStringLength : CheckInputString
    {
        public CheckInputStringLength(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return true;
        }
    }
}
