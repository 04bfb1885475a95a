namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// A camera model a recorder records from.
    /// </summary>
    public class CameraData
    {
        /// <summary>Model name.</summary>
        public string ModelName { get; set; }

        /// <summary>Compression the recorder records with ("M-JPEG", "MPEG4", "H.264", "H.265").</summary>
        public string Compression { get; set; }
    }
}
