namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Result of asking a camera for its capability list.
    /// </summary>
    public enum CapabilityCgiResult
    {
        OK = 0,
        /// <summary>The camera gave no answer or refused the user.</summary>
        NoResponse = 1,
        /// <summary>The answer held no capability list.</summary>
        InvalidData = 2,
    }
}
