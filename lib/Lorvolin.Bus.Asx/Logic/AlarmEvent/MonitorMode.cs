namespace Lorvolin.Bus.Asx.Logic.AlarmEvent
{
    /// <summary>
    /// What a live monitor shows: what the user chose, or the cameras of an alarm that took it over.
    /// </summary>
    public enum MonitorMode
    {
        /// <summary>The cameras, group or sequence the user chose.</summary>
        Normal = 0,
        /// <summary>The cameras of an alarm, until the user cancels the alarm mode.</summary>
        Alarm = 1,
    }
}
