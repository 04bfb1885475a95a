namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Stream types of a camera (AdvancedSettingViewModel.StreamType; the stream type choices are 1 to 5).
    /// </summary>
    public enum StreamModeType
    {
        NaturalStream = 1,
        FourStream1 = 2,
    }
}
