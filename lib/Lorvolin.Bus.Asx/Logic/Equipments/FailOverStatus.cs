namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Fail-over state of a recorder (compared with the stored FailoverMode value).
    /// </summary>
    public enum FailOverStatus
    {
        Normal = 0,
        FailOver = 1,
        FailBack = 2,
        NowChanging = 4,
        Error = 5,
    }
}
