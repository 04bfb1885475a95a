using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Logic.LogicMain.LiveMonitorIP.FromMain.CameraIFControl
{
    /// <summary>
    /// Compression of a camera's stream as the camera interface sees it (compared as an int with
    /// CameraModel.CompressType).
    /// </summary>
    public enum AsmCompressType
    {
        /// <summary>An audio-only channel, which has no image to show.</summary>
        _ISASMEX_COMPRESS_TYPE_AUDIO = CompressType.AUDIO
    }
}
