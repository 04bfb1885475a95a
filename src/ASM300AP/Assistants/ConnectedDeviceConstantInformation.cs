namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Devices a camera can be connected to, besides the recorders of the setting table.
    /// </summary>
    public static class ConnectedDeviceConstantInformation
    {
        /// <summary>Model IDs of the devices a camera records to (0: none, the camera alone).</summary>
        public enum ModelTypeCode
        {
            NONE = 0,
            PC = 1,
            NVS = 2,
            NK = 3,
            LH = 4,
            V4000 = 5,
            V4200 = 6,
            V6000 = 7,
        }
    }
}
