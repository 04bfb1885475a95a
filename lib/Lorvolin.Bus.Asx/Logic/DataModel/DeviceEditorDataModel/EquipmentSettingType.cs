using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>The kind of a node of the device editor.</summary>
    /// <remarks>
    /// The screens of each version spell the main kinds their own way (Recorder, Recoder, RECORDER...); such names
    /// share a value. A camera or encoder registered on its own (Independence...) is of the same kind as one behind a recorder.
    /// The main kinds are in the order the device editor sorts them: recorder, camera, encoder, decoder, microphone.
    /// Their values are those of the database's equipment type (EquipmentModel.EquipmentType: recorder 0, camera 1,
    /// encoder 2, microphone 4), so a stored type is cast to a kind; a node of no kind is <see cref="Unknown"/>.
    /// </remarks>
    [Serializable]
    public enum EquipmentSettingType
    {
        NONE = -1,
        Unknown = NONE,
        Recorder = 0,
        Recoder = Recorder,
        RECORDER = Recorder,
        Camera = 1,
        CAMERA = Camera,
        Encoder = 2,
        Encorder = Encoder,
        ENCODER = Encoder,
        Decoder = 3,
        DECODER = Decoder,
        NetworkMic = 4,
        Mic = NetworkMic,
        MIC = NetworkMic,
        NetworkMicrophone = NetworkMic,
        SLAVE = 6,
        Master = 7,
        MainSVR = 8,
        EQUIPMENT = 9,
        ChildDevice = 10,
        OffLine = 11,
        Real = 12,
        Other = 13,
        Single = 15,
        Doubling = 16,
        MultiSensorCamera = 17,
        FourSeriesCamera = 18,
        IndependenceCamera = Camera,
        IndependenceEncoder = Encoder,
        CPCamera = 21,
        SubChSaveDstRec = 22,
        DigitalMulti = 23,
        Njcm = 24,
        Njr = 25,
        RecorderFixVbrCamera = 26,
        StorageArchiever = 27,
        ENVIRONMENT_CAMERA = 28,
        TEMPORARY_CAMERA = 29,
        DT77 = 30,
        DT78 = 31,
        VZoomCoax = 32,
        WV_V = 33,
    }
}
