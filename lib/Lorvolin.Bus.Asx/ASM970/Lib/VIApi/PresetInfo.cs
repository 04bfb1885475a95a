namespace Lorvolin.Bus.Asx.ASM970.Lib.VIApi
{
    /// <summary>
    /// A camera preset read from a VI server: the id the server knows it by and its name.
    /// </summary>
    public class PresetInfo
    {
        /// <summary>Id of the preset on the VI server.</summary>
        public int PresetID { get; set; }

        /// <summary>Name of the preset.</summary>
        public string PresetName { get; set; }
    }
}
