using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A check box of the search conditions of the reporting window (place, report, country, age, group, result).
    /// </summary>
    public class ReportingCheckListViewModel : INotifyPropertyChanged
    {
        private string _content;
        private bool _isChecked;

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <param name="content">Text shown.</param>
        /// <param name="isChecked">True when checked.</param>
        public ReportingCheckListViewModel(string content, bool isChecked)
        {
            _content = content;
            _isChecked = isChecked;
        }

        /// <summary>Raised when a property changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Text shown.</summary>
        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
                OnPropertyChanged();
            }
        }

        /// <summary>True when checked.</summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged();
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
