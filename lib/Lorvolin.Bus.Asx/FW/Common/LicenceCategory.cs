namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Categories of the registered main licence that change how the program logs on.</summary>
    public enum LicenceCategory
    {
        /// <summary>Concurrent-access (CAL) licence: users log on through a CAL server.</summary>
        AddOn = LicenceKeyManage.RegistKeyModelCategory.AddOn,
    }
}
