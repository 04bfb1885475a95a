using System;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// Reads the account of a user who has just passed the log-on check from the database service,
    /// for PermissionController.LoadUserInfo.
    /// </summary>
    public sealed class LogOnUserInfoProvider : IDisposable
    {
        private bool _disposed;

        /// <summary>Log-on name of the user to read.</summary>
        public string UserId { get; set; }

        /// <summary>Reads the user's account, rights and camera partition.</summary>
        /// <exception cref="InvalidOperationException">no user has the log-on name</exception>
        public LogOnUserInfo GetLogOnUserInfo()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            LogOnUserInfo info = null;
            int ret = ASDBRemoteObjectManager.Instance.ASDB.GetLogOnUserInfo(UserId, ref info);
            if (ret != (int)RetValue.OK || info == null)
            {
                throw new InvalidOperationException("No user with the log-on name " + UserId);
            }
            return info;
        }

        public void Dispose()
        {
            _disposed = true;
            UserId = null;
        }
    }
}
