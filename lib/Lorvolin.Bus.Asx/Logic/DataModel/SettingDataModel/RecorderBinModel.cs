using System;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The setting file of a recorder, read into its properties.</summary>
    [Serializable]
    public class RecorderBinModel
    {
        /// <summary>Local path of the setting file.</summary>
        public string BinFilePath { get; set; } = string.Empty;

        /// <summary>Properties read from the file.</summary>
        public RecProperties BinProperties { get; set; } = new RecProperties();
    }
}
