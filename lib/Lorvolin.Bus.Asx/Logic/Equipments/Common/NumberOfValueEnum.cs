namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Numbers the setting lists store.
    /// </summary>
    public static class NumberOfValueEnum
    {
        /// <summary>No item chosen.</summary>
        public const int NOT_SELECT = -1;

        /// <summary>Off.</summary>
        public const int ENABLE_OFF = 0;

        /// <summary>On.</summary>
        public const int ENABLE_ON = 1;

        /// <summary>Stream 1.</summary>
        public const int STREAM_TYPE_VALUE1 = 1;

        /// <summary>Stream 2.</summary>
        public const int STREAM_TYPE_VALUE2 = 2;

        /// <summary>Stream 3.</summary>
        public const int STREAM_TYPE_VALUE3 = 3;

        /// <summary>Stream 4.</summary>
        public const int STREAM_TYPE_VALUE4 = 4;

        /// <summary>Stream 5.</summary>
        public const int STREAM_TYPE_VALUE5 = 5;
    }
}
