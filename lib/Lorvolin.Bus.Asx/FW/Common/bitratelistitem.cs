namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The bit rate (kbps) a camera stream takes for one resolution, quality, rate and smart coding.
    /// </summary>
    public class bitratelistitem
    {
        /// <summary>Bit rate in kbps.</summary>
        public int value { get; set; }
    }
}
