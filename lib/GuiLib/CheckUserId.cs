/*
 * User names pass the inherited length check, then each character must be in the allowed set;
 * there is no whole-text rule.
 */
namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a user name: letters, digits and - _ . @ only.</summary>
    public class CheckUserId : CheckInputString
    {
        public CheckUserId(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            // The explicit ASCII ranges refuse non-ASCII letters and digits, which
            // char.IsLetterOrDigit would accept.
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '-' || c == '_' || c == '.' || c == '@';
        }
    }
}
