using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The download settings.</summary>
    [Serializable]
    public class DownLoadSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>How recordings of NX recorders are downloaded.</summary>
        public int N3rDlMethodNx { get; set; }
    }
}
