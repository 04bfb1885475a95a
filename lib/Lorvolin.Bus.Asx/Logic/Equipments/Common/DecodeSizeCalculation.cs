using System;
using System.Linq;
using System.Management;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Whether this PC's graphics can decode in hardware the streams the live monitor is asked to decode.
    /// </summary>
    public static class DecodeSizeCalculation
    {
        /// <summary>Whether an Intel graphics adapter offers Quick Sync Video decoding.</summary>
        public static bool CheckUseActiveXApiEnableQsv()
        {
            return VideoControllers().Any(n => n.IndexOf("Intel", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>Whether a graphics adapter offers H.265 decoding through DXVA.</summary>
        public static bool CheckUseActiveXApiEnableH265Dxva()
        {
            return VideoControllers().Any(n =>
                n.IndexOf("UHD", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Iris", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("NVIDIA", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Radeon", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>Names of the PC's graphics adapters (none when they cannot be read).</summary>
        private static string[] VideoControllers()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_VideoController"))
                {
                    return searcher.Get().Cast<ManagementObject>().Select(o => Convert.ToString(o["Name"])).ToArray();
                }
            }
            catch (Exception ex)
            {
                APLog.Print("DecodeSizeCalculation", APLog.LogLevel.WARN, "VideoControllers() " + ex.Message);
                return new string[0];
            }
        }
    }
}
