namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Stream 1 resolutions the device editor sets itself (resolution IDs of the camera setting table).
    /// </summary>
    public enum Stream1ResolutionValue
    {
        VGA_4_3 = 3,
    }
}
