/*
 * Bindable entry for one controller sequence. SequenceID, DispSequenceNum, SequenceName and
 * IsNotEdit raise PropertyChanged when set. SequenceNum and SequenceData are plain auto-properties
 * that notify nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// コントローラーシーケンスリストのビューモデル
    /// </summary>
    public class ControllerSequenceListViewModel : INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// コントローラーのシーケンスID
        /// </summary>
        private int _sequenceID;

        /// <summary>
        /// コントローラーのシーケンスID
        /// </summary>
        public int SequenceID
        {
            get
            {
                return _sequenceID;
            }
            // Raises PropertyChanged on every set, even when the ID is unchanged.
            set 
            { 
                _sequenceID = value;
                OnPropertyChanged("SequenceID"); 
            }
        }
        /// <summary>
        /// コントローラーのシーケンス番号
        /// </summary>
        public int SequenceNum { get; set; }
        /// <summary>
        /// 表示用シーケンス番号
        /// </summary>
        private string _dispSequenceNum = string.Empty;
        /// <summary>
        /// 表示用シーケンス番号
        /// </summary>
        public string DispSequenceNum 
        {
            get
            {
                return _dispSequenceNum;
            }
            // DispSequenceNum is a separate string from SequenceNum. Nothing here keeps the two in
            // step, so a caller changing one must also set the other.
            set
            {
                _dispSequenceNum = value;
                OnPropertyChanged("DispSequenceNum");
            }
        }
        /// <summary>
        /// シーケンス名
        /// </summary>
        private string _sequenceName = string.Empty;
        /// <summary>
        /// シーケンス名
        /// </summary>
        public string SequenceName 
        {
            get
            {
                return _sequenceName;
            }
            set
            {
                _sequenceName = value;
                OnPropertyChanged("SequenceName");
            }
        }
        /// <summary>
        /// シーケンスデータ
        /// </summary>
        public ControllerSequenceNumberSettingModel SequenceData { get; set; }
        /// <summary>
        /// 編集可否フラグ
        /// </summary>
        private bool _isNotEdit;
        /// <summary>
        /// 編集可否フラグ
        /// </summary>
        public bool IsNotEdit
        {
            get
            {
                return _isNotEdit;
            }
            // Raises PropertyChanged on every set. The constructor leaves it false.
            set
            {
                _isNotEdit = value;
                OnPropertyChanged("IsNotEdit");
            }
        }
        #endregion

        #region コンストラクタ
        public ControllerSequenceListViewModel()
        {
            // Sets the flag through the field, so construction raises no PropertyChanged; false is
            // also the bool default.
            _isNotEdit = false;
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
            // Raising with no subscribers does nothing. Setters pass their names explicitly, so
            // the CallerMemberName default is not used by them.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
