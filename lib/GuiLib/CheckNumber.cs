/*
 * Number checkers run in order: length first (an empty text allowed by a minimum of 0 passes
 * there), then every character as a digit, then the parsed value against the inclusive range from
 * the subclass.
 */
using System.Globalization;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a number entered in digits that must lie in a range.</summary>
    public abstract class CheckNumber : CheckInputString
    {
        protected CheckNumber(string text, int minLength, int maxLength, int minValue, int maxValue)
            : base(text, minLength, maxLength)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        private int MinValue { get; }

        private int MaxValue { get; }

        protected override bool IsValidCharacter(char c)
        {
            return c >= '0' && c <= '9';
        }

        protected override bool IsValidText(string text)
        {
            int value;
            // NumberStyles.None rejects signs and spaces. Digits past int.MaxValue fail TryParse,
            // so "99999999999" is refused even when the length allows it.
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value) && value >= MinValue && value <= MaxValue;
        }
    }
}
