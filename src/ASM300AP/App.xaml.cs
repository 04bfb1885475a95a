using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The program: shows the main window, which starts with the log-on dialog. A log-off closes the main window
    /// with a true dialog result, and a new main window asks for the next log-on; any other close ends the program.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The program's main window.</summary>
        public static MasterWindow MasterWindow { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Start");

            bool? loggedOff;
            do
            {
                MasterWindow = new MasterWindow();
                MainWindow = MasterWindow;
                loggedOff = MasterWindow.ShowDialog();
                APLog.PrintEx("ASM300", APLog.LogLevel.Info, loggedOff == true ? "Logged off" : "Closed");
            }
            while (loggedOff == true);

            Shutdown();
        }
    }
}
