/*
 * Groups a server's IP address with the FaceCameraSettingViewModel items for its cameras. Children
 * returns the list created with the object, so callers add cameras to it directly. Neither
 * property raises PropertyChanged, and a List does not announce additions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// FACE聚合設定のサーバー画面VM
    /// </summary>
    public class FaceServerViewModel : INotifyPropertyChanged
    {
        public string ServerIpAddress { get; set; }

        /// <summary>
        /// Created once and never replaced, so every read of Children returns the same list.
        /// </summary>
        private List<FaceCameraSettingViewModel> _children = new List<FaceCameraSettingViewModel>();

        public List<FaceCameraSettingViewModel> Children
        {
            get { return _children; }
        }

        #region イベント
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ更新
        /// </summary>
        /// <param name="propertyName">名前</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
