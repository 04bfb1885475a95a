namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// Play state of the image area. The value is what the live monitor is sent as the play state;
    /// 0 is "not playing", the state of a camera shown live (Stop).
    /// </summary>
    public enum PlayStateType
    {
        NOT_PLAYING = 0,
        START = 1,
        PAUSE = 2,
        STOP = 3,
        EXPORT = 4,
        OTHER = 5,
        Live = 6,
        Play = 7,
        Stop = NOT_PLAYING,
        PLAY = Play,
        PLAY_SEQ = 10,
        HDD = 11,
        SD = 12
    }
}
