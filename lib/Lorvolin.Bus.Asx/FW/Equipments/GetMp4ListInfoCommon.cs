using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The recordings of a camera's SD memory card between two times.
    /// </summary>
    public class GetMp4ListInfoCommon
    {
        private readonly List<string[]> _records = new List<string[]>();

        /// <summary>Start of the last recording listed, or of the listed period when none was (yyyyMMddHHmmss).</summary>
        public string LatestRecording { get; set; }

        /// <summary>Number of recordings listed.</summary>
        public int StreamNum
        {
            get { return this._records.Count; }
        }

        /// <summary>Error the camera answered (0: none).</summary>
        public int Error { get; set; }

        /// <summary>Adds a recording to the list.</summary>
        public void AddRecord(string fileName, string dir, string time, string dispTime, string listType)
        {
            this._records.Add(new[] { fileName, dir, time, dispTime, listType });
        }

        /// <summary>Empties the list.</summary>
        public void Clear()
        {
            this._records.Clear();
            this.Error = 0;
        }

        /// <summary>One recording of the list.</summary>
        /// <param name="index">Its place, from 0.</param>
        /// <param name="fileName">Its file name.</param>
        /// <param name="dir">Its folder on the card.</param>
        /// <param name="time">Its start (yyyyMMddHHmmss).</param>
        /// <param name="dispTime">Its start as shown (yyyy/MM/dd HH:mm:ss).</param>
        /// <param name="listType">Its kind: "MN/SC" for manual and schedule recordings, "AL" for alarm recordings.</param>
        public void GetRecord(int index, ref string fileName, ref string dir, ref string time, ref string dispTime, ref string listType)
        {
            string[] record = this._records[index];
            fileName = record[0];
            dir = record[1];
            time = record[2];
            dispTime = record[3];
            listType = record[4];
        }
    }
}
