namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// What a change in the settings was about; each tab reacts to the kinds in its SettingsTypeList.
    /// </summary>
    public enum SettingsType
    {
        /// <summary>System settings.</summary>
        System = 0,
        /// <summary>Users and their permissions.</summary>
        User,
        /// <summary>Recorders, cameras and other devices.</summary>
        Device,
        /// <summary>Camera groups.</summary>
        Group,
        /// <summary>Folders of the group tree.</summary>
        Folder,
        /// <summary>Sequences.</summary>
        Sequence,
        /// <summary>Maps.</summary>
        Map,
        /// <summary>Events and alarm linkage.</summary>
        Event,
        /// <summary>Decoders.</summary>
        Decoder,
        /// <summary>POS terminals.</summary>
        Pos,
        /// <summary>Controllers.</summary>
        Controller,
        /// <summary>Face search.</summary>
        FaceSearch,
        /// <summary>Database maintenance.</summary>
        Maintenance,
        /// <summary>The settings file of the program.</summary>
        INI,
        /// <summary>Asks the tabs to check whether their settings are up to date.</summary>
        SystemUpdateCheck,
        /// <summary>Asks the tabs to stop their child processes (live monitors).</summary>
        TerminateChild,
        /// <summary>Asks the tabs to start their child processes again.</summary>
        RebootChild,
    }
}
