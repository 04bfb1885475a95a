namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a frame rate: digits, within the rates the setting allows.</summary>
    public class CheckFrameRate : CheckNumber
    {
        public CheckFrameRate(string text, int minLength, int maxLength, int minFrameRate, int maxFrameRate)
            : base(text, minLength, maxLength, minFrameRate, maxFrameRate)
        {
        }
    }
}
