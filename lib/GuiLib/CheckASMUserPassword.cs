using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a user's password against a password policy.</summary>
    public class CheckASMUserPassword : CheckInputString
    {
        /// <summary>Password policies.</summary>
        public enum PolicyType
        {
            /// <summary>Printable ASCII without spaces, with at least one letter and one digit.</summary>
            TypeA = 0,
        }

        private readonly PolicyType _policy;

        public CheckASMUserPassword(string text, int minLength, int maxLength, PolicyType policy)
            : base(text, minLength, maxLength)
        {
            _policy = policy;
        }

        protected override bool IsValidCharacter(char c)
        {
            return IsPrintableAscii(c);
        }

        protected override bool IsValidText(string text)
        {
            switch (_policy)
            {
                case PolicyType.TypeA:
                    return text.Any(char.IsLetter) && text.Any(char.IsDigit);
                default:
                    return false;
            }
        }
    }
}
