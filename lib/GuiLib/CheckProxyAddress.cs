using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks the address of an HTTP proxy: an IPv4 address or a host name.</summary>
    public class CheckProxyAddress : CheckAddress
    {
        public CheckProxyAddress(string address, int minLength, int maxLength)
            : base(address, minLength, maxLength)
        {
        }

        protected override bool IsValidCharacter(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '.' || c == '-';
        }

        protected override bool IsValidText(string text)
        {
            if (text.All(c => (c >= '0' && c <= '9') || c == '.'))
            {
                return IsIPv4Address(text);
            }
            // host name: labels of 1 to 63 characters, not starting or ending with a hyphen
            return text.Split('.').All(label => label.Length >= 1 && label.Length <= 63 && label[0] != '-' && label[label.Length - 1] != '-');
        }
    }
}
