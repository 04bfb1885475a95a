namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>What the database service reports when it saves or restores the settings data.</summary>
    public static class Asdb50050DataModel
    {
        /// <summary>
        /// Results of saving or restoring the settings data, numbered as the service manager's results
        /// (StatusCheck.ResultValue), with which they share one result.
        /// </summary>
        public enum Asdb50050ResultValue
        {
            /// <summary>Done.</summary>
            OK = 0,

            /// <summary>The data could not be saved or restored.</summary>
            ERR = 1,

            /// <summary>The logs could not be restored.</summary>
            LOGERR = 4,
        }
    }
}
