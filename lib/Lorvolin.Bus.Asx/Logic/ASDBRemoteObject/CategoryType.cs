namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// Category of equipments for IASDB.GetEquipmentInfoList: the value is the EquipmentModel.EquipmentType listed.
    /// </summary>
    public enum CategoryType : short
    {
        /// <summary>Independent cameras (equipment type 1: an equipment that is itself one camera).</summary>
        EQUIPMENT = 1,
    }
}
