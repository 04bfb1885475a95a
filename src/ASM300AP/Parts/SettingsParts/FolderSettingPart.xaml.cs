using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The folder page of the settings: the camera groups of the database as the operation screen's group
    /// tree arranges them, each with its cameras.
    /// </summary>
    public partial class FolderSettingPart : Grid
    {
        /// <summary>Reads the groups.</summary>
        public FolderSettingPart()
        {
            InitializeComponent();
            GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupCameraTreeViewItems(0, ResourceAssistant.GetMiddleFontSize(), null, true);
        }
    }
}
