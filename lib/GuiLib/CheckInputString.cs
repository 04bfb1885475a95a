using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>
    /// Checks a text entered in a setting: its length, each of its characters, and what the text must be as a whole.
    /// A minimum length of 0 lets the text be empty.
    /// </summary>
    public class CheckInputString
    {
        public CheckInputString(string text, int minLength, int maxLength)
        {
            Text = text ?? string.Empty;
            MinLength = minLength;
            MaxLength = maxLength;
        }

        /// <summary>The text checked.</summary>
        public string Text { get; protected set; }

        private int MinLength { get; }

        private int MaxLength { get; }

        /// <summary>True when the text may be kept.</summary>
        public bool CheckInputData()
        {
            if (Text.Length < MinLength || Text.Length > MaxLength)
            {
                return false;
            }
            if (Text.Length == 0)
            {
                return true;
            }
            return Text.All(IsValidCharacter) && IsValidText(Text);
        }

        /// <summary>Whether a character may stand in the text (any but control characters).</summary>
        protected virtual bool IsValidCharacter(char c)
        {
            return !char.IsControl(c);
        }

        /// <summary>Whether the whole (non-empty) text is right.</summary>
        protected virtual bool IsValidText(string text)
        {
            return true;
        }

        /// <summary>Printable ASCII other than the space.</summary>
        protected static bool IsPrintableAscii(char c)
        {
            return c > ' ' && c <= '~';
        }
    }
}
