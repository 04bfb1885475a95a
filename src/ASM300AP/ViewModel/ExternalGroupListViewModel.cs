/*
 * Holds one row of a group list table: a display number and name, the numeric group ID and number,
 * the group's setting model, and an IsNotEdit flag that the view can use to lock the row. The
 * display properties, GroupID and IsNotEdit raise PropertyChanged on every assignment, even when
 * the value is the same. GroupNum and GroupData are plain auto-properties that notify nothing.
 */
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// グループ一覧表が行を操作する要素
    /// </summary>
    public class ExternalGroupListViewModel : INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// グループ番号
        /// </summary>
        private string _dispGroupNum = string.Empty;
        /// <summary>
        /// Text for display only. GroupNum holds the numeric value separately, and nothing here
        /// keeps the two in step.
        /// </summary>
        public string DispGroupNum
        {
            get { return _dispGroupNum; }
            set
            {
                _dispGroupNum = value;
                OnPropertyChanged("DispGroupNum");
            }
        }

        /// <summary>
        /// グループ名
        /// </summary>
        private string _groupName = string.Empty;
        public string GroupName
        {
            get { return _groupName; }
            set
            {
                _groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// グループDateID
        /// </summary>
        private int _groupID;
        public int GroupID
        {
            get { return _groupID; }
            set
            {
                _groupID = value;
                OnPropertyChanged("GroupID");
            }
        }

        /// <summary>
        /// グループ番号（値）
        /// </summary>
        public int GroupNum { get; set; }

        /// <summary>
        /// グループ情報
        /// </summary>
        public ExternalGroupNumberSettingModel GroupData { get; set; }
        #endregion

        #region 編集ロック機能

        /// <summary>
        /// 編集OK/NG機能
        /// </summary>
        private bool _isNotEdit;

        public bool IsNotEdit
        {
            get { return _isNotEdit; }
            set
            {
                _isNotEdit = value;
                OnPropertyChanged("IsNotEdit");
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Rows start editable. The field is set directly, so no notification is raised during
        /// construction.
        /// </summary>
        public ExternalGroupListViewModel()
        {
            this._isNotEdit = false;
        }
        #endregion

        #region イベント
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ更新
        /// </summary>
        /// <param name="propertyName">名前</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Does nothing until a binding subscribes to PropertyChanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
