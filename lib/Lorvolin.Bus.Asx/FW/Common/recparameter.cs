namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// A recording resolution of a recorder model: the recorder's own resolution number and the
    /// resolution ID of the camera setting table it stands for.
    /// </summary>
    public class recparameter
    {
        /// <summary>The recorder's resolution number.</summary>
        public int id { get; set; }

        /// <summary>Resolution ID of the camera setting table.</summary>
        public int resolutionid { get; set; }
    }
}
