namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.CameraIFControl
{
    /// <summary>
    /// Page the camera control panel shows (compared as an int with the panel page of the operation data).
    /// </summary>
    public enum CameraControlPanelState
    {
        /// <summary>The camera operation page.</summary>
        Normal = 0,

        /// <summary>The microphone page, on the left.</summary>
        MicLeft = 1
    }
}
