using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Shows the panels of the operation tab that the user's level allows, as the user left them.
    /// </summary>
    public class UserLevelResourceControl
    {
        private readonly OperationContent _owner;

        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public UserLevelResourceControl(OperationContent owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Opens the panels of the operation tab as they were when the program ended.
        /// </summary>
        public void SetOpeInitDisplay()
        {
            _owner.SetControlPanelState(RegistryAssistant.Instance.OpeData.OperationPanelCloseFlag);
            _owner.SetMenuPanelState(RegistryAssistant.Instance.OpeData.ControlPanelCloseFlag, false);
        }

        /// <summary>
        /// Hides the panels whose operations the logged-on user may not use.
        /// </summary>
        public void SetGuiSetting()
        {
            SetVisible(_owner.QuickPlayExpanader, PermissionController.Instance.QueryCommandCategory("play"));
            SetVisible(_owner.SearchExpander, PermissionController.Instance.QueryCommandCategory("play"));
            SetVisible(_owner.DownloadExpander, PermissionController.Instance.QueryCommandCategory("download"));
            SetVisible(_owner.AlarmLogExpander, PermissionController.Instance.QueryCommandCategory("alarmLog"));
        }

        /// <summary>
        /// Shows (or hides) the panels of the side area again, as after the full screen ends;
        /// SetGuiSetting then hides those the user may not use.
        /// </summary>
        /// <param name="expand">True to show the panels.</param>
        public void ExpandtlpControl(bool expand)
        {
            SetVisible(_owner.QuickPlayExpanader, expand);
            SetVisible(_owner.SearchExpander, expand);
            SetVisible(_owner.DownloadExpander, expand);
            SetVisible(_owner.AlarmLogExpander, expand);
        }

        private static void SetVisible(Expander expander, bool visible)
        {
            expander.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
