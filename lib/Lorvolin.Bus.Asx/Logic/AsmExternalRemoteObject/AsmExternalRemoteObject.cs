using System;
using Lorvolin.Bus.Asx.FW.Account;

namespace Lorvolin.Bus.Asx.Logic.AsmExternalRemoteObject
{
    /// <summary>
    /// The object the program publishes for the web media server (WebMedia option) while a user is logged on.
    /// </summary>
    public sealed class AsmExternalRemoteObject : MarshalByRefObject
    {
        /// <summary>Name (URI) under which the object is published.</summary>
        public const string OBJECT_NAME = "AsmExternalRemoteObject";

        /// <summary>The log-on name of the user logged on at this operator PC; empty when none is.</summary>
        public string GetLogOnUserId()
        {
            LogOnUserInfo user = PermissionController.Instance.LogOnUserInfo;
            return user != null && user.UserSeq != 0 ? user.UserId : string.Empty;
        }

        /// <summary>Lives until it is withdrawn.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
