namespace Lorvolin.Bus.Asx.FW.SystemManagementLib
{
    /// <summary>What follows when the program ends.</summary>
    public enum ClosedOperationType
    {
        /// <summary>Nothing: the program just ends.</summary>
        None = 0,

        /// <summary>The program was asked to end.</summary>
        APOLICATION_CLOSED = 1,

        /// <summary>The PC shuts down after the program has ended.</summary>
        SYSTEM_SHUTDOWN = 2,

        /// <summary>The PC restarts after the program has ended.</summary>
        SYSTEM_RESTART = 3,
    }
}
