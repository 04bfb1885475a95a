using System;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Ends the helper programs the program started (file conversion, heat map).
    /// </summary>
    public static class LimitedProcess
    {
        /// <summary>
        /// Asks every process of the name to close and waits for it up to waitTime milliseconds; one still running
        /// then is killed when directlyTerminate is set. Returns how many processes are still running.
        /// </summary>
        public static int Stop(string processName, int waitTime, bool directlyTerminate)
        {
            int running = 0;
            if (string.IsNullOrEmpty(processName))
            {
                return running;
            }
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                using (process)
                {
                    try
                    {
                        if (process.HasExited)
                        {
                            continue;
                        }
                        process.CloseMainWindow();
                        if (!process.WaitForExit(Math.Max(0, waitTime)) && directlyTerminate)
                        {
                            process.Kill();
                            process.WaitForExit(Math.Max(0, waitTime));
                        }
                        if (!process.HasExited)
                        {
                            running++;
                        }
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, processName + " not stopped: " + ex.Message);
                        running++;
                    }
                }
            }
            return running;
        }
    }
}
