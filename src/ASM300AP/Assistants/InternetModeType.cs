namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// How a camera is reached (CameraModel.InternetModeType and the internet mode choices).
    /// </summary>
    public enum InternetModeType
    {
        Intranet = 0,
        Internet = 1,
        Client = 3,
        PAWithPort = 4,
    }
}
