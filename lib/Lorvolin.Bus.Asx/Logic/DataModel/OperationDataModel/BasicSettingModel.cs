using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The basic system information kept in the database.</summary>
    [Serializable]
    public class BasicSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>Whether log-on is locked after failed attempts.</summary>
        public bool LogOnAuthenticationFlag { get; set; }

        /// <summary>Failed log-on attempts before the lock.</summary>
        public int LogOnAuthenticationCount { get; set; }
    }
}
