namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// Result of a database service call as an equipment list query returns it.
    /// </summary>
    public enum DBResult
    {
        /// <summary>The data was read.</summary>
        NORMAL = 0,

        /// <summary>The data was not found.</summary>
        ERROR = 1,
    }
}
