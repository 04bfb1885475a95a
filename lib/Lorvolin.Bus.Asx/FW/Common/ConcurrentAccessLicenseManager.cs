using System.Collections.Generic;
using System.Globalization;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The settings of concurrent-access licences (CAL): how often the program tells the CAL server it
    /// still holds its licence, how often it retries, and how many CAL servers can be set. Each value is
    /// read from the settings file (key "CAL" + name, e.g. "CALRetryCount"), with a default when it is not set.
    /// </summary>
    public class ConcurrentAccessLicenseManager
    {
        private static readonly ConcurrentAccessLicenseManager _instance = new ConcurrentAccessLicenseManager();

        private static readonly Dictionary<string, int> Defaults = new Dictionary<string, int>
        {
            { "RetryCount", 3 },
            { "RetrySleep", 3000 },
            { "CheckInterval", 60 },
            { "MaxCAL", 10 },
        };

        private ConcurrentAccessLicenseManager()
        {
        }

        public static ConcurrentAccessLicenseManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A CAL setting: RetryCount (retries of a request), RetrySleep (milliseconds between retries while the
        /// server is busy), CheckInterval (seconds between checks of the licence held), MaxCAL (CAL servers that can be set).
        /// </summary>
        /// <exception cref="KeyNotFoundException">name is none of these</exception>
        public int GetValue(string name)
        {
            int fallback;
            if (name == null || !Defaults.TryGetValue(name, out fallback))
            {
                throw new KeyNotFoundException("Unknown CAL setting: " + name);
            }
            string key = "CAL" + name;
            int value;
            if (ConstantManager.Instance.CheckKey(key)
                && int.TryParse(ConstantManager.Instance.GetAsString(key).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                && value >= 0)
            {
                return value;
            }
            return fallback;
        }
    }
}
