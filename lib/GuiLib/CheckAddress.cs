using System.Globalization;
using System.Linq;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>
    /// Checks the IPv4 address of a device: four numbers of 0 to 255 joined by dots, the first 1 to 223
    /// (no "this network", multicast or broadcast address).
    /// </summary>
    public class CheckAddress : CheckInputString
    {
        public CheckAddress(string address)
            : this(address, 1, 255)
        {
        }

        public CheckAddress(string address, int minLength, int maxLength)
            : base(address, minLength, maxLength)
        {
        }

        /// <summary>
        /// Drops leading zeros from the numbers of a dotted address ("192.168.000.010" becomes "192.168.0.10").
        /// </summary>
        /// <param name="address">the address without the zeros, when there were any; left as it is otherwise</param>
        /// <returns>true when zeros were dropped</returns>
        public bool eliminateZero(ref string address)
        {
            string[] parts = Text.Split('.');
            if (parts.Length != 4 || parts.Any(p => p.Length == 0 || !p.All(c => c >= '0' && c <= '9')))
            {
                return false;
            }
            string trimmed = string.Join(".", parts.Select(p => p.TrimStart('0').Length == 0 ? "0" : p.TrimStart('0')));
            if (trimmed == Text)
            {
                return false;
            }
            Text = trimmed;
            address = trimmed;
            return true;
        }

        protected override bool IsValidCharacter(char c)
        {
            return (c >= '0' && c <= '9') || c == '.';
        }

        protected override bool IsValidText(string text)
        {
            return IsIPv4Address(text);
        }

        /// <summary>Whether a text is a device's IPv4 address.</summary>
        protected static bool IsIPv4Address(string text)
        {
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            var numbers = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (parts[i].Length == 0 || parts[i].Length > 3
                    || !int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]) || numbers[i] > 255)
                {
                    return false;
                }
            }
            return numbers[0] >= 1 && numbers[0] <= 223;
        }
    }
}
