namespace Lorvolin.Bus.Asx.Logic.RegistryRemoteObject
{
    /// <summary>
    /// The registry of the server PC's services, reached over .NET Remoting as
    /// RegistryRemoteObjectManager.Instance.ASDB: values under a section (e.g. "ASM300_Setting") by name.
    /// </summary>
    public interface IRegistryRemoteObject
    {
        /// <summary>The number stored under the section and name; 0 when none is stored.</summary>
        int GetIntRegistry(string section, string name);

        /// <summary>Stores a number under the section and name (kept in memory until SaveRegistry).</summary>
        void SetIntRegistry(string section, string name, int value);

        /// <summary>The text stored under the section and name; an empty text when none is stored.</summary>
        string GetStringRegistry(string section, string name);

        /// <summary>Writes the section's values to the registry's store.</summary>
        void SaveRegistry(string section);
    }
}
