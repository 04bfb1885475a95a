namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// One picture quality of the camera setting table (a &lt;quality&gt; of CameraSetting.xml).
    /// </summary>
    public class quality
    {
        /// <summary>Quality ID.</summary>
        public int id { get; set; }

        /// <summary>Value sent to the devices and stored in the settings.</summary>
        public int value { get; set; }

        /// <summary>Text shown in the lists.</summary>
        public string display { get; set; }
    }
}
