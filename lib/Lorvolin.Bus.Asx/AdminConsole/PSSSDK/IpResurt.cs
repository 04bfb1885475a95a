namespace Lorvolin.Bus.AdminConsole.PSSSDK
{
    /// <summary>
    /// Text shown for a device after its network settings were sent (the failed one is followed by the device's result code).
    /// </summary>
    public static class IpResurt
    {
        /// <summary>The device took its settings.</summary>
        public const string sucsess = "Success";

        /// <summary>The device did not take its settings.</summary>
        public const string failed = "Failed";
    }
}
