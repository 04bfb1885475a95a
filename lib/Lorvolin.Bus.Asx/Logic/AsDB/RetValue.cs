namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Result of a database service call that registers or changes data (the int the call returns).
    /// </summary>
    public enum RetValue
    {
        /// <summary>Done.</summary>
        OK = 0,

        /// <summary>Failed: the data was not found or could not be written.</summary>
        ERR = 1,

        /// <summary>Refused: the name or address is already registered.</summary>
        DUPLICATE = 2,
    }
}
