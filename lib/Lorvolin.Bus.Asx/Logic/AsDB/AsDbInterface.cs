namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Values stored in the database service's tables.
    /// </summary>
    public static class AsDbInterface
    {
        /// <summary>Enumerations of table columns.</summary>
        public static class Enum
        {
            /// <summary>UserDataModel.AdminFlag: whether the user may change the settings.</summary>
            public enum AdminFlagType
            {
                /// <summary>Operator: may not change the settings.</summary>
                GENERAL = 0,

                /// <summary>Administrator.</summary>
                ADMIN = 1,
            }
        }
    }
}
