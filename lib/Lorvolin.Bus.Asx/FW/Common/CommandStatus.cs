namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Result of a command asked of the permissions or of a device.</summary>
    public enum CommandStatus
    {
        Success = 0,
        SUCCESS = Success,
        Successful = Success,
        Failure = 1,
    }
}
