namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Compressions the camera registration sets itself.
    /// </summary>
    public static class ASMConstant2
    {
        /// <summary>Picture compressions (values of CompressionTechnology, as CompressType).</summary>
        public enum ImageCompressList
        {
            JPEG = 1,
        }
    }
}
