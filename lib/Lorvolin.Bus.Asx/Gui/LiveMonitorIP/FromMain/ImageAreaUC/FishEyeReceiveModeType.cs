namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// Fisheye distortion correction mode the live monitor decodes a fisheye camera in
    /// (sent as an int in SvClearFisheyeDecNtyData.decodeMode); 0 is the initial, uncorrected view.
    /// </summary>
    public enum FishEyeReceiveModeType
    {
        INITIAL_VIEW = 0,
        FULLVIEW_MODE_ALLVIEW = 1,
        FULLVIEW_MODE_OVERLOOK_1 = 2,
        FULLVIEW_MODE_WALLVIEW = 3,
        OVERLOOK_ASSIST = 4,
        RECT_CORRECTION_MODE = 5
    }
}
