using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.FW.WPFUtilities.MVVM
{
    /// <summary>A view model that tells bindings when one of its properties changes.</summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the bindings that a property changed.</summary>
        /// <param name="propertyName">the property; the calling property when left out</param>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
