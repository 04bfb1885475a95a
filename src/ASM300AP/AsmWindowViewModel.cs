using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The data context of the program's windows: the display scale that their layout and their dialogs follow.
    /// </summary>
    public class AsmWindowViewModel : INotifyPropertyChanged
    {
        private double _scaleX = 1.0;
        private double _scaleY = 1.0;

        /// <summary>Raised when a scale changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Horizontal scale of the window's content (1.0 = 100 %).</summary>
        public double ScaleX
        {
            get { return _scaleX; }
            set { SetValue(ref _scaleX, value); }
        }

        /// <summary>Vertical scale of the window's content (1.0 = 100 %).</summary>
        public double ScaleY
        {
            get { return _scaleY; }
            set { SetValue(ref _scaleY, value); }
        }

        private void SetValue(ref double field, double value, [CallerMemberName] string name = null)
        {
            if (field != value)
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
