namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// One file of an older camera's SD memory card list: the time of its alarm and its path on the card.
    /// </summary>
    public class FoFtpFileListInfoDisp
    {
        /// <summary>Time of the alarm (yyyy/MM/dd HH:mm:ss).</summary>
        public string cAlarmDate { get; set; }

        /// <summary>Path of the file on the card.</summary>
        public string cFilePath { get; set; }
    }
}
