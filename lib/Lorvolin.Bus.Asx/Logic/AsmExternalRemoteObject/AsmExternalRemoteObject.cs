using System;

namespace Lorvolin.Bus.Asx.Logic.AsmExternalRemoteObject
{
    /// <summary>
    /// The object the program publishes for the web media server (WebMedia option) while a user is logged on.
    /// </summary>
    public sealed class AsmExternalRemoteObject : MarshalByRefObject
    {
        /// <summary>Name (URI) under which the object is published.</summary>
        public const string OBJECT_NAME = "AsmExternalRemoteObject";

        /// <summary>Lives until it is withdrawn.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
