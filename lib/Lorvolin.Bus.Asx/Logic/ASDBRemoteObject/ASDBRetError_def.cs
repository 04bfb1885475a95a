namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// Return codes of the database service's checks.
    /// </summary>
    public static class ASDBRetError_def
    {
        /// <summary>Result of a usage check (ConfirmEquipmentInfoUsageFromEnableCamera...).</summary>
        public enum ASDB_DHM_RTN_STATUS
        {
            /// <summary>Not in use: the change may go on.</summary>
            RTN_OK = 0,

            /// <summary>In use by a group, sequence, map or alarm linkage.</summary>
            RTN_USED = 1,
        }
    }
}
