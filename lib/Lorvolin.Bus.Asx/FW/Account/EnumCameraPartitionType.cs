namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// What an entry of a user's camera partition names: a whole equipment or one camera.
    /// </summary>
    public enum EnumCameraPartitionType
    {
        /// <summary>An equipment id (the wide scope: the equipment as a whole).</summary>
        EquipmentOfEquipmentWideScope = 0,

        /// <summary>A camera id (the narrow scope: one camera of an equipment).</summary>
        InEquipmentCameraOfEquipmentNarrowScope = 1,
    }
}
