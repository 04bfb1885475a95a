using System;
using System.IO;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// Checks the program makes on its own state before recording what the user does.
    /// </summary>
    public static class MainWindow
    {
        /// <summary>
        /// Whether the operation log can be written: its folder beside the program exists (made again when it
        /// was removed) and takes files.
        /// </summary>
        public static bool CheckAndRecoveryApLogStatus()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            try
            {
                Directory.CreateDirectory(folder);
                string probe = Path.Combine(folder, ".write");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception ex)
            {
                APLog.Print("ASM300", APLog.LogLevel.Error, "Log folder not writable: " + ex.Message);
                return false;
            }
        }
    }
}
