namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// What is shown with the image of an area besides the camera.
    /// </summary>
    public struct AdditionImageInfo
    {
        /// <summary>Alarm message shown with the image.</summary>
        public string alarmMessage;
    }
}
