/*
 * Carries one camera's data for a settings view: channel, name, catalog text, pan-tilt type,
 * target table and list, selected target value, address and channel ID. Every member is a plain
 * auto-property and OnPropertyChanged is never called, so changes made after binding are not
 * announced to the view.
 */
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// FACE聚合設定のカメラ画面VM
    /// </summary>
    public class FaceCameraSettingViewModel : INotifyPropertyChanged
    {
        public int CH { get; set; }
        public string CameraName { get; set; }
        public string DispCatalogName { get; set; }
        public int PanTiltType { get; set; }
        /// <summary>
        /// 重複検知ターゲット
        /// </summary>
        public DataTable PantiltCmb { get; set; }
        /// <summary>
        /// 重複検知対象リスト
        /// </summary>
        public IList GetTarget { get; set; }
        /// <summary>
        /// 選択値
        /// </summary>
        public int SelectedTargetValue { get; set; }
        public string IpAddress { get; set; }
        public int ChannelId { get; set; }
        /// <summary>
        /// Leaves every property at its default: zero for the numbers and null for the references.
        /// </summary>
        public FaceCameraSettingViewModel()
        {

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
