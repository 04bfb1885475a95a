using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The functions granted to a user level.</summary>
    [Serializable]
    public class LevelSettingModel
    {
        /// <summary>Function categories granted.</summary>
        public Collection<string> CategoryCollection { get; set; } = new Collection<string>();
    }
}
