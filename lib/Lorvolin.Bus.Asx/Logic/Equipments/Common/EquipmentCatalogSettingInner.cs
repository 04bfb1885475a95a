namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Names used when a device's settings are read.
    /// </summary>
    public static class EquipmentCatalogSettingInner
    {
        /// <summary>Whose settings are read: the recorder's for a camera under it, the camera's own, or an encoder channel's.</summary>
        public enum RecordCamType
        {
            Recorder,
            Camera,
            Encoder,
        }
    }
}
