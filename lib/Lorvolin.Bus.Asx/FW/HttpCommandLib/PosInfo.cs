namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// One screen position of an HTTP command and the camera (by its external number) shown there.
    /// </summary>
    public class PosInfo
    {
        /// <summary>Screen position, from 1.</summary>
        public int position;

        /// <summary>External camera number.</summary>
        public int camereNo;
    }
}
