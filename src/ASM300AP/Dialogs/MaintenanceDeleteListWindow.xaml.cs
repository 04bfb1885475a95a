using System;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Lists what a restore or a master database synchronization deleted from the settings (recorders,
    /// cameras, groups, maps, a login ID), one entry for each line of the text it is given.
    /// </summary>
    public partial class MaintenanceDeleteListWindow : Window
    {
        /// <summary>Shows each non-empty line of the list.</summary>
        public MaintenanceDeleteListWindow(string list)
        {
            InitializeComponent();
            foreach (string line in (list ?? string.Empty).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                DeleteList.Items.Add(line);
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
