namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Kind of hardware of a device whose catalog information is asked for.
    /// </summary>
    public enum EquipmentHardwareType
    {
        /// <summary>External device (decoder, alarm unit).</summary>
        EXDEVICE = 1,
        /// <summary>POS terminal.</summary>
        POS = 2,
        /// <summary>Face-matching server.</summary>
        ASF900 = 3,
    }
}
