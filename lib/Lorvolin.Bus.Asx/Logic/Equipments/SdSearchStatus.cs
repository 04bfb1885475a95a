namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Which recording a search playback plays.
    /// </summary>
    public enum SdSearchStatus
    {
        /// <summary>Recorder playback.</summary>
        NONE = 0,
        Null = NONE,
        /// <summary>Playback of a normal search.</summary>
        Normal = 1,
        NormalSearch = Normal,
        /// <summary>Playback from a time on the camera's SD memory card.</summary>
        TIME = 2,
        /// <summary>Playback from the camera's SD memory card.</summary>
        SD = 3,
        /// <summary>Back to live.</summary>
        Live = 4,
        /// <summary>Search from live.</summary>
        LiveSearch = 5,
        /// <summary>Playback resumed.</summary>
        Resume = 6,
    }
}
