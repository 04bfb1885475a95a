namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Values the camera registration gives the recording settings itself.
    /// </summary>
    public static class ASMConstant
    {
        /// <summary>Recording of the camera's sound (values of AudioRecording).</summary>
        public enum AudioRecordingList
        {
            Off = 0,
            On = 1,
        }

        /// <summary>Stream 1 resolutions (resolution IDs of the camera setting table).</summary>
        public enum ResolutionMpegH264
        {
            R640x480 = 3,
        }

        /// <summary>Image modes of the four-input encoder WV-X4RP (values of FourStreamMode).</summary>
        public enum WV_X4RP_Mode
        {
            Off = 0,
            Multi = 9,
        }
    }
}
