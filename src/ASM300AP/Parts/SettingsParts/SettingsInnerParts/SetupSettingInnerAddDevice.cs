using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The device-adding page of the setup settings. TimeLineRebootProgress takes it as the owner of its
    /// progress window (the window the page stands in) when the timeline service restarts after devices were added.
    /// </summary>
    public class SetupSettingInnerAddDevice : UserControl
    {
    }
}
