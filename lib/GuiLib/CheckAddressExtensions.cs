namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>CheckAddress.eliminateZero for callers that take the address as an out argument.</summary>
    public static class CheckAddressExtensions
    {
        /// <summary>As CheckAddress.eliminateZero(ref): address is the address without zeros, or the text as it is.</summary>
        public static bool eliminateZero(this CheckAddress check, out string address)
        {
            address = check.Text;
            return check.eliminateZero(ref address);
        }
    }
}
