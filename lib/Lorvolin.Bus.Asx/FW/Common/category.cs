namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// Category of a camera model in the camera setting table.
    /// </summary>
    public class category
    {
        /// <summary>Category number.</summary>
        public int id { get; set; }
    }
}
