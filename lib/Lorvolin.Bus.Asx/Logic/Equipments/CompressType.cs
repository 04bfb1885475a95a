namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Compression of a camera stream; the settings store it as these numbers.
    /// </summary>
    public enum CompressType
    {
        /// <summary>JPEG (shown as M-JPEG).</summary>
        JPEG = 1,
        MJPEG = JPEG,
        MPEG4 = 2,
        H264 = 3,
        SVC = 4,
        H265 = 5,
        eCompressMpegH265 = H265,
        AUDIO = 6,
    }
}
