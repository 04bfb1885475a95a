namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Model IDs of the recorders (as the recorder setting manager gives them), in the numbering of the
    /// recorder settings files (DeviceSettingAssistant.GetRecorderModelIDForSetBin).
    /// </summary>
    public static class RecorderModelIDManager
    {
        /// <summary>Recorder model IDs; 0 is no known recorder.</summary>
        public enum RecorderModelID
        {
            Unknown = 0,
            WJNX400 = 20011,
            WJNX300 = 20012,
            WJNX200 = 20006,
            WJNX100 = 20005,
            WJNXL204 = 20016,
            WJNXL208 = 20017,
            WJNXL304 = 20018,
            WJNXL308 = 20019,
            WJNXPFullHD = 20015,
        }
    }
}
