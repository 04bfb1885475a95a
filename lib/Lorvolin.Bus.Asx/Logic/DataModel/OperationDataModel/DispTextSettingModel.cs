using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>How texts (camera titles) are shown over the live images.</summary>
    [Serializable]
    public class DispTextSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>Whether the text is shown.</summary>
        public bool DispTextFlag { get; set; }

        /// <summary>Font size.</summary>
        public int DispTextFontSize { get; set; }

        /// <summary>Position on the image.</summary>
        public int DispTextPosition { get; set; }
    }
}
