using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The program: creates the main window and shows it.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The program's main window.</summary>
        public static MasterWindow MasterWindow { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            MasterWindow = new MasterWindow();
            MainWindow = MasterWindow;
            MasterWindow.Show();
        }
    }
}
