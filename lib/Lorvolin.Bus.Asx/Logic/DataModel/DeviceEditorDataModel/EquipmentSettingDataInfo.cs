namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>A piece of equipment found by the catalog acquisition, with what was read from it.</summary>
    public class EquipmentSettingDataInfo : EquipmentSettingDataModel
    {
    }
}
