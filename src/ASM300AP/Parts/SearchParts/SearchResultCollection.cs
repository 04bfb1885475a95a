using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Results of a search, newest first.
    /// </summary>
    public class SearchResultCollection : ObservableCollection<SearchListViewItemViewModel>
    {
        /// <summary>
        /// Most results a search keeps.
        /// </summary>
        public const int MAX_RESULTS = 1000;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public SearchResultCollection()
        {
        }

        /// <summary>
        /// Creates a collection of the given results, newest first, at most <see cref="MAX_RESULTS"/>.
        /// </summary>
        public SearchResultCollection(IEnumerable<SearchListViewItemViewModel> results)
            : base(results.OrderByDescending(r => r.Gmt).ThenBy(r => r.CameraName).Take(MAX_RESULTS))
        {
        }

        /// <summary>
        /// True when the search found nothing.
        /// </summary>
        public bool IsEmpty
        {
            get { return Count == 0; }
        }
    }
}
