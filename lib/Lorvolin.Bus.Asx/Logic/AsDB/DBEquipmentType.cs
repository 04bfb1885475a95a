namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Kind of an equipment as the database stores it (EquipmentModel.EquipmentType).
    /// Names of older and newer spelling that mean the same kind share one value.
    /// </summary>
    public enum DBEquipmentType
    {
        /// <summary>Recorder: an equipment with cameras under it.</summary>
        Recorder = 0,
        EquipRecorder = Recorder,
        None = Recorder,
        NONE = Recorder,

        /// <summary>Independent camera.</summary>
        Camera = 1,
        EquipCamera = Camera,
        CAMERA = Camera,

        /// <summary>Video encoder (camera server): an equipment with cameras under it.</summary>
        VideoEncoder = 2,
        CAMERASERVER = VideoEncoder,

        /// <summary>Transcoder.</summary>
        TRANSCODER = 3,

        /// <summary>Universal device.</summary>
        UnivarsalDevice = 5,

        /// <summary>Dummy equipment (placeholder of an equipment not on the network).</summary>
        EquipDummy = 6,

        /// <summary>Monitor output.</summary>
        Monitor = 7,

        /// <summary>External device (alarm input/output unit).</summary>
        EtDevice = 8,

        /// <summary>EZ viewer.</summary>
        EZViewer = 9,

        /// <summary>WVS viewer.</summary>
        WVSView = 10,
    }
}
