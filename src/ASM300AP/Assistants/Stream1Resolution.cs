namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Stream 1 resolution of a device without pictures (a network microphone).
    /// </summary>
    public enum Stream1Resolution
    {
        Default = 0,
    }
}
