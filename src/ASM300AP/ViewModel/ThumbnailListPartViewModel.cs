/*
 * Holds one thumbnail entry in a grid view: time text, an object bound as the thumbnail image
 * control, a check flag marking the entry for deletion, and a View object. ThumbnailTime,
 * ActiveXForThumbNailImage and IsChecked raise PropertyChanged on every set. View is stored
 * silently, so bindings to it do not refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// GridViewに表示するViewModel
    /// </summary>
    public class ThumbnailListPartViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// サムネイル時刻文字列
        /// </summary>
        private string _thumbnailTime;
        public string ThumbnailTime
        {
            get { return _thumbnailTime; }
            set
            {
                _thumbnailTime = value;
                OnPropertyChanged("ThumbnailTime");
            }
        }

        /// <summary>
        /// サムネイル表示用のActiveXをそのままバインドしたもの
        /// </summary>
        private object _axForthumbNailImage;
        /// <summary>
        /// Typed as object, so any control instance can be stored; no type check is made.
        /// </summary>
        public object ActiveXForThumbNailImage
        {
            get { return _axForthumbNailImage; }
            set
            {
                _axForthumbNailImage = value;
                OnPropertyChanged("ActiveXForThumbNailImage");
            }
        }

        /// <summary>
        /// 削除用のチェック状況を保持
        /// </summary>
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 隠しデータ。MediaViewのAxMediaViewをバインドしている
        /// </summary>
        private object _view;
        /// <summary>
        /// Unlike the other properties, setting this raises no PropertyChanged.
        /// </summary>
        public object View
        {
            get { return _view; }
            set
            {
                _view = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Leaves every field at its default: null text and objects, and IsChecked false.
        /// </summary>
        public ThumbnailListPartViewModel()
        {
        }
    }    
}
