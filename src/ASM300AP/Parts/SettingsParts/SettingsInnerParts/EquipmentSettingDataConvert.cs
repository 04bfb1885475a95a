using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Turns what the equipment catalogue says of a model into the device editor's kinds.
    /// </summary>
    public class EquipmentSettingDataConvert
    {
        /// <summary>
        /// Kind of a device by its catalogue type: recorder, camera, encoder, decoder or network
        /// microphone; a model the catalogue does not know is a camera. The version does not
        /// change the kind.
        /// </summary>
        public EquipmentSettingType GetEquipmentHardwareType(string catalogName, string version)
        {
            return EquipmentSettingDataModel.AnalyzeEquipmentTypeFromCatalogName(catalogName);
        }
    }
}
