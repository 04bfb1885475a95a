using System.ComponentModel;

namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// How far the network setting of devices has come (the share of the devices answered).
    /// </summary>
    public class IPAddressSetupProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>Creates the event data.</summary>
        public IPAddressSetupProgressChangedEventArgs(int progressPercentage)
            : base(progressPercentage, null)
        {
        }
    }
}
