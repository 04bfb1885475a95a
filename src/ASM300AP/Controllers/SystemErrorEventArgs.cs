using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// An error of the system (a service or the database), with the log message that tells it.
    /// </summary>
    public class SystemErrorEventArgs : EventArgs
    {
        public SystemErrorEventArgs(string messageId, DateTime occurTime)
        {
            MessageId = messageId;
            OccurTime = occurTime;
        }

        /// <summary>Key of the message in the log resources.</summary>
        public string MessageId { get; }

        public DateTime OccurTime { get; }
    }
}
