namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Pan/tilt types (the stored PanTiltType numbers) of cameras that move by themselves.
    /// </summary>
    public enum EnumPanTiltType
    {
        /// <summary>A camera that tracks moving objects by itself.</summary>
        AUTO_TRACKING = 40,

        /// <summary>A camera that patrols its presets (an auto-tracking camera registered on a recorder that cannot track).</summary>
        PATROL = 41,
    }
}
