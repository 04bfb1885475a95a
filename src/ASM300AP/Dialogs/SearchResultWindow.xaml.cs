using System.Collections.Generic;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// What each recorder of a search answered: searched with its number of events, or not searched. The search parts
    /// show it when a recorder could not be searched.
    /// </summary>
    public partial class SearchResultWindow : Window
    {
        internal SearchResultWindow(IEnumerable<SearchResultDataGridViewModel> results)
        {
            InitializeComponent();
            Title = MainAPResource.SEARCH_RESULT_TITLE;
            ResultDataGrid.ItemsSource = results;
        }
    }
}
