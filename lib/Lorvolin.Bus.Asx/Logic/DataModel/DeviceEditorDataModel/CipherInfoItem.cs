using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>How the streams of a piece of equipment are encrypted.</summary>
    [Serializable]
    public class CipherInfoItem
    {
        /// <summary>Key of the encrypted streams.</summary>
        public string CipherKey { get; set; } = string.Empty;
    }
}
