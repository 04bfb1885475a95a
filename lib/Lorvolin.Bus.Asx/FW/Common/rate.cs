namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// One frame rate of the camera setting table (a &lt;rate&gt; of CameraSetting.xml).
    /// </summary>
    public class rate
    {
        /// <summary>Rate ID.</summary>
        public int id { get; set; }

        /// <summary>Value sent to the devices and stored in the settings.</summary>
        public int value { get; set; }

        /// <summary>Text shown in the lists.</summary>
        public string display { get; set; }
    }
}
