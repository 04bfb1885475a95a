using System;
using System.Globalization;
using System.IO;
using System.Management;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// Checks of the PC the program runs on, and files that ship beside the program.
    /// </summary>
    public partial class ConstantManager
    {
        /// <summary>Settings key of the folder of the reporting tables and the database backup.</summary>
        private const string BACKUP_FOLDER_KEY = "CSVFilePath";

        /// <summary>Folder, beside the program, of the icons drawn on maps.</summary>
        private const string MAP_ICON_FOLDER = "MapIcon";

        /// <summary>
        /// The folder of the database backup (settings key "CSVFilePath", beside the program when relative),
        /// without a trailing separator.
        /// </summary>
        public static string GetBackupPath()
        {
            string folder = Instance.CheckKey(BACKUP_FOLDER_KEY) ? Instance.GetAsString(BACKUP_FOLDER_KEY) : string.Empty;
            if (!Path.IsPathRooted(folder))
            {
                folder = Path.Combine(GetAssemblyPath(), folder);
            }
            return folder.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Compares the version of the operating system with a required one ("6.2").
        /// </summary>
        /// <returns>1 when the system is that version or newer, 0 when it is older, -1 when the required version is not a version.</returns>
        public int CheckOSVersion(string requiredVersion)
        {
            Version required;
            if (!Version.TryParse((requiredVersion ?? string.Empty).Trim(), out required))
            {
                return -1;
            }
            return CompareAtLeast(GetOSVersion(), required);
        }

        /// <summary>
        /// Compares the memory the system can use with a required size in megabytes ("4096").
        /// </summary>
        /// <returns>1 when there is at least that much, 0 when there is less, -1 when either size can't be read.</returns>
        public int CheckTotalVisibleMemorySize(string requiredMegabytes)
        {
            long required;
            if (!long.TryParse((requiredMegabytes ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out required))
            {
                return -1;
            }
            long kilobytes = ReadTotalVisibleMemoryKilobytes();
            if (kilobytes < 0)
            {
                return -1;
            }
            return kilobytes / 1024 >= required ? 1 : 0;
        }

        /// <summary>The icon of a map placed on another map.</summary>
        public string GetFileNameOfMapIconOnMap()
        {
            return Path.Combine(GetAssemblyPath(), MAP_ICON_FOLDER, "Map.png");
        }

        /// <summary>
        /// The icon of a camera on a map: one for fixed cameras and one for pan-tilt cameras, in each state.
        /// </summary>
        /// <param name="pantiltType">the camera's pan-tilt type (0: fixed)</param>
        /// <param name="state">the state the icon shows</param>
        public string GetFileNameOfCameraIconOnMapNew(int pantiltType, int state)
        {
            string kind = pantiltType == 0 ? "Fixed" : "PanTilt";
            return Path.Combine(GetAssemblyPath(), MAP_ICON_FOLDER, string.Format(CultureInfo.InvariantCulture, "Camera{0}_{1}.png", kind, state));
        }

        private static int CompareAtLeast(Version actual, Version required)
        {
            var a = new Version(actual.Major, actual.Minor);
            var r = new Version(required.Major, Math.Max(required.Minor, 0));
            return a >= r ? 1 : 0;
        }

        private static Version GetOSVersion()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Version FROM Win32_OperatingSystem"))
                {
                    foreach (ManagementBaseObject os in searcher.Get())
                    {
                        Version version;
                        if (Version.TryParse(Convert.ToString(os["Version"], CultureInfo.InvariantCulture), out version))
                        {
                            return version;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // no management service: the version the runtime reports
            }
            return Environment.OSVersion.Version;
        }

        private static long ReadTotalVisibleMemoryKilobytes()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT TotalVisibleMemorySize FROM Win32_OperatingSystem"))
                {
                    foreach (ManagementBaseObject os in searcher.Get())
                    {
                        return Convert.ToInt64(os["TotalVisibleMemorySize"], CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (Exception)
            {
                // no management service
            }
            return -1;
        }
    }
}
