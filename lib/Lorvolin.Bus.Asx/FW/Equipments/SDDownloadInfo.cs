namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// One recording of a camera's SD memory card to download: its alarm kind, its start and its slot.
    /// </summary>
    public struct SDDownloadInfo
    {
        /// <summary>Kind of the alarm as the camera's CGI names it.</summary>
        public string type;

        /// <summary>Start of the recording (yyyyMMddHHmmss).</summary>
        public string sDate;

        /// <summary>SD slot of the recording.</summary>
        public int sdslot;
    }
}
