namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// The version information a camera answers before its capability is asked for.
    /// </summary>
    public class GetInfoItem
    {
        /// <summary>Version of the camera's capability list.</summary>
        public string Version { get; set; }

        /// <summary>Catalog (model) name the camera reports.</summary>
        public string CatalogName { get; set; }
    }
}
