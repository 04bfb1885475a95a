namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// Configuration of a camera model in the camera setting table.
    /// </summary>
    public class configration
    {
        /// <summary>Model name as written in the table.</summary>
        public string model { get; set; }
    }
}
