using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>How the streams of a piece of equipment are encrypted.</summary>
    [Serializable]
    public class CipherInfoItem
    {
        /// <summary>Whether the streams are encrypted.</summary>
        public bool CipherEnable { get; set; }

        /// <summary>Key of the encrypted streams.</summary>
        public string CipherKey { get; set; } = string.Empty;
    }
}
