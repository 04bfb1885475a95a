using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// Writes the operation log (who did what, on which equipment and camera, from which screen)
    /// into the database service, under the logged-on user.
    /// </summary>
    public static class OperationLogWriter
    {
        /// <summary>Writes an operation log entry.</summary>
        public static void Write(string messageId, int equipmentId, int cameraId, string formName)
        {
            Write(messageId, equipmentId, cameraId, formName, string.Empty);
        }

        /// <summary>Writes an operation log entry with a detail (e.g. the name a failed log-on used).</summary>
        public static void Write(string messageId, int equipmentId, int cameraId, string formName, string detail)
        {
            LogOnUserInfo user = PermissionController.Instance.LogOnUserInfo;
            int userSeq = user != null ? user.UserSeq : 0;
            try
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddOperationLog(messageId, equipmentId, cameraId, formName, detail ?? string.Empty, userSeq);
            }
            catch (Exception ex)
            {
                // The operation itself has been done; a log entry the service could not take is kept in the program's log.
                APLog.Print("OperationLogWriter", APLog.LogLevel.ERROR,
                    string.Format("{0} {1}/{2} {3} {4} (user {5}): {6}", messageId, equipmentId, cameraId, formName, detail, userSeq, ex.Message));
            }
        }
    }
}
