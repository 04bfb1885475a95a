namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Equipment type numbers as the database stores them, for the equipment kinds asked for by type.
    /// </summary>
    public static class EqupmentType
    {
        /// <summary>Face-matching servers.</summary>
        public const int FMSERVER_BOX = 4;
    }
}
