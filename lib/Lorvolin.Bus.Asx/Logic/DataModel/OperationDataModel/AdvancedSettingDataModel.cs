using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The recording settings of one channel as the database keeps them for equipment registered off line.</summary>
    [Serializable]
    public class AdvancedSettingDataModel
    {
        /// <summary>Resolution of stream 1.</summary>
        public int Resolution { get; set; }

        /// <summary>Frame rate.</summary>
        public int Rate { get; set; }

        /// <summary>Image quality.</summary>
        public int ImageQuality { get; set; }

        /// <summary>Whether audio is recorded.</summary>
        public int AudioRecording { get; set; }

        /// <summary>Smart coding setting.</summary>
        public int SmartCoding { get; set; }

        /// <summary>Compression (JPEG, MPEG-4, H.264...).</summary>
        public int CompressionTechnology { get; set; }
    }
}
