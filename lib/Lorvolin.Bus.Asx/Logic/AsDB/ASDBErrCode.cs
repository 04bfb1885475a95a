namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Result of a database service call that reads data (the int the call returns).
    /// </summary>
    public enum ASDBErrCode
    {
        /// <summary>The data was read.</summary>
        NO_ERR = RetValue.OK,

        /// <summary>The data was not found.</summary>
        ERR = RetValue.ERR,
    }
}
