namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Fail-over role of a recorder (the stored FailoverMode value).
    /// </summary>
    public enum FailoverMode
    {
        /// <summary>Stand-by recorder of a fail-over pair.</summary>
        Standby = 3,
    }
}
