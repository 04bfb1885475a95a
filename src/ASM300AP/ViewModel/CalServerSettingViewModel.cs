/*
 * View model for one CAL server entry. It adds a checkbox flag and a display password to the
 * inherited settings model, can be built from a plain model, and can copy itself. In this class
 * only IsChecked raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// CALサーバー設定のビューモデル
    /// </summary>
    public class CalServerSettingViewModel : CalServerSettingModel, INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// チェックフラグ
        /// </summary>
        private bool _isChecked = false;
        /// <summary>
        /// Every assignment raises PropertyChanged, even when the value is unchanged.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        /// <summary>
        /// 表示用のパスワードプロパティ
        /// </summary>
        public string ViewPassword { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Leaves every field at its default. GetCopy uses it together with an object initializer.
        /// </summary>
        public CalServerSettingViewModel()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="source"></param>
        public CalServerSettingViewModel(CalServerSettingModel source)
        {
                // Copies the ten model fields one by one. IsChecked stays false and ViewPassword
                // stays null, so a caller that needs them must set them afterwards.
                this.CalServerID = source.CalServerID;
                this.CalServerName = source.CalServerName;
                this.DispCatalogName = source.DispCatalogName;
                this.IpAddress = source.IpAddress;
                this.IsProxy = source.IsProxy;
                this.MacAddress = source.MacAddress;
                this.Password = source.Password;
                this.PortNo = source.PortNo;
                this.UserName = source.UserName;
                this.VersionNo = source.VersionNo;
        }
        /// <summary>
        /// ビューモデルのコピーを取得
        /// </summary>
        /// <returns></returns>
        public CalServerSettingViewModel GetCopy()
        {
            // Unlike the model constructor, the copy also carries IsChecked and ViewPassword.
            // Setting IsChecked in the initializer raises PropertyChanged on the new object before
            // any handler can be attached, so nobody is notified.
            return new CalServerSettingViewModel()
            {
                CalServerID = this.CalServerID,
                CalServerName = this.CalServerName,
                DispCatalogName = this.DispCatalogName,
                IpAddress = this.IpAddress,
                IsChecked = this.IsChecked,
                IsProxy = this.IsProxy,
                MacAddress = this.MacAddress,
                Password = this.Password,
                PortNo = this.PortNo,
                UserName = this.UserName,
                VersionNo = this.VersionNo,
                ViewPassword = this.ViewPassword
            };
        }
        #endregion

        #region プロパティ変更イベント

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Raising with no subscribers does nothing. propertyName defaults to the caller's
            // member name, though IsChecked passes its name explicitly.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
