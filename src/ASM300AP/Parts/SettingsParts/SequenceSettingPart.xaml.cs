using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The sequence page of the settings: the sequences of the database and, for the one selected, the
    /// groups it shows in their order.
    /// </summary>
    public partial class SequenceSettingPart : Grid
    {
        static SequenceSettingPart()
        {
            // the selection of the group list stays inside the part
            EventManager.RegisterClassHandler(typeof(SequenceSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Reads the sequences.</summary>
        public SequenceSettingPart()
        {
            InitializeComponent();
            SequenceTreeView.ItemsSource = TreeViewItemAssistant.GetSequenceTreeViewItems(ResourceAssistant.GetMiddleFontSize(), null);
        }

        private void SequenceTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            AsmTreeViewModel item = e.NewValue as AsmTreeViewModel;
            SequenceGroupList.ItemsSource = item != null && item.SequenceInfo != null ? item.SequenceInfo.SeqCameraGroupData : null;
        }
    }
}
