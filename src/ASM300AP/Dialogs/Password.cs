using System;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The authority the last log-on gave, checked before the settings screen opens.
    /// </summary>
    public static class Password
    {
        /// <summary>The authority of the user who logged on last.</summary>
        public static ConstantManager.AuthorityLevel UserPassed { get; private set; } = ConstantManager.AuthorityLevel.NONE;

        /// <summary>Until when that user may not open the settings (DateTime.MinValue: no limit).</summary>
        public static DateTime NotAvailableUntil { get; private set; } = DateTime.MinValue;

        /// <summary>Takes the authority of the logged-on user: administrators may change settings.</summary>
        public static void Set(LogOnUserInfo user)
        {
            Set(user != null && user.UserSeq != 0 ? (int?)user.AdminFlag : null);
        }

        /// <summary>
        /// Takes the authority of a user the database accepted, from the user's administrator flag
        /// (null: nobody accepted).
        /// </summary>
        public static void Set(int? adminFlag)
        {
            if (adminFlag == null)
            {
                UserPassed = ConstantManager.AuthorityLevel.NONE;
            }
            else
            {
                UserPassed = adminFlag == 1 ? ConstantManager.AuthorityLevel.ADMIN : ConstantManager.AuthorityLevel.USER;
            }
            NotAvailableUntil = DateTime.MinValue;
        }
    }
}
