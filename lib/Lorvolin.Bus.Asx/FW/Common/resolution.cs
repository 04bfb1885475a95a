namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// One picture size of the camera setting table (a &lt;resolution&gt; of CameraSetting.xml).
    /// </summary>
    public class resolution
    {
        /// <summary>Resolution ID used by the program and the recorders.</summary>
        public int id { get; set; }

        /// <summary>Short name (QVGA, VGA, 1080P...).</summary>
        public string name { get; set; }

        /// <summary>Text shown in the lists.</summary>
        public string display { get; set; }

        /// <summary>Width in pixels.</summary>
        public int width { get; set; }

        /// <summary>Height in pixels.</summary>
        public int height { get; set; }

        /// <summary>Aspect ratio as written in the table (4:3, 16:9...).</summary>
        public string ratio { get; set; }
    }
}
