namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Format of files downloaded from a recorder.
    /// </summary>
    public enum EXTENSION
    {
        /// <summary>The recorder's own format.</summary>
        N3R = 0,
        MP4 = 1,
        JPG = 2,
    }
}
