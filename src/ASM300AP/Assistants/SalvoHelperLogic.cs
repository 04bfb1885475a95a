using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Brings a program window back in front of the user before a message that must be seen (a log-on
    /// refused for a user who may not use this program): restored when minimised, activated, and its own
    /// child windows put behind it for the moment.
    /// </summary>
    public static class SalvoHelperLogic
    {
        /// <summary>The programs that ask for the help.</summary>
        public enum SalvoASMType
        {
            /// <summary>This program (the main monitoring client).</summary>
            ASM300AP = 0,
        }

        /// <summary>Restores and activates the window so that the message that follows shows over it.</summary>
        public static void SalvoHelper(Window window, SalvoASMType type)
        {
            if (window == null)
            {
                return;
            }
            if (!window.Dispatcher.CheckAccess())
            {
                window.Dispatcher.Invoke(() => SalvoHelper(window, type));
                return;
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Window brought to front for " + type);
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            foreach (Window owned in window.OwnedWindows)
            {
                owned.Topmost = false;
            }
            window.Show();
            window.Activate();
        }
    }
}
