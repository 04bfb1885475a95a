namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// A device's answer to the information request: the result and, when it is OK, the information.
    /// </summary>
    public class GetInfoData
    {
        /// <summary>Creates the answer.</summary>
        public GetInfoData(CatalogInfoCallCgiResult result, GetInfoItem item)
        {
            this.Result = result;
            this.Item = item;
        }

        /// <summary>Result of the request.</summary>
        public CatalogInfoCallCgiResult Result { get; private set; }

        /// <summary>The information (empty unless the result is OK).</summary>
        public GetInfoItem Item { get; private set; }
    }
}
