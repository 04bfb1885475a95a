namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Model IDs of the recorders (as the recorder setting manager gives them).
    /// </summary>
    public static class RecorderModelIDManager
    {
        /// <summary>Recorder model IDs; 0 is no known recorder.</summary>
        public enum RecorderModelID
        {
            Unknown = 0,
            WJNX400 = 20001,
            WJNX300 = 20002,
            WJNX200 = 20003,
            WJNX100 = 20004,
            WJNXL204 = 20011,
            WJNXL208 = 20012,
            WJNXL304 = 20013,
            WJNXL308 = 20014,
            WJNXPFullHD = 20015,
        }
    }
}
