namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>
    /// Checks a name or description (of equipment, groups, folders, maps): no control characters and none of
    /// \ / : * ? " &lt; &gt; | , which names can't hold where they are saved and exported.
    /// </summary>
    public class CheckStringName : CheckInputString
    {
        private const string FORBIDDEN = "\\/:*?\"<>|,";

        public CheckStringName(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return base.IsValidCharacter(c) && FORBIDDEN.IndexOf(c) < 0;
        }
    }
}
