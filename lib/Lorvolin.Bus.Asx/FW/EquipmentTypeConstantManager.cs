namespace Lorvolin.Bus.Asx.FW
{
    /// <summary>
    /// Equipment types (as the database stores them) of the devices of another system that the program links with.
    /// </summary>
    public static class EquipmentTypeConstantManager
    {
        /// <summary>External device (alarm unit, decoder).</summary>
        public const short EQUIP_TYPE_EX_DEVICE = (short)Logic.AsDB.DBEquipmentType.EtDevice;

        /// <summary>POS terminal.</summary>
        public const short EQUIP_TYPE_POS = 6;
    }
}
