namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// A row of the SD memory card log list: the time of a recording and whether it is chosen for download.
    /// </summary>
    public class sdlogfile
    {
        /// <summary>Whether the recording is chosen.</summary>
        public bool check { get; set; }

        /// <summary>Time of the recording as shown (yyyy/MM/dd HH:mm:ss).</summary>
        public string TimeDate { get; set; }
    }
}
