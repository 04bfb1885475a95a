/*
 * Provides a WPF panel of checkboxes that edits which feature categories a user level grants,
 * converting between the checkboxes and the string keys in a LevelSettingModel's
 * CategoryCollection. The constructor builds the XAML tree, collapses rows that the licence
 * options, configuration values or product lineup do not allow, and then stripes the rows that are
 * still visible. SetUserLevel and SetUserLevelZero change checkboxes in code while
 * _levelInitSettingFlag is raised, so the change handler leaves prerequisite and dependent boxes
 * alone. When the user clicks a box directly, LevelSetting_CheckChanged checks the features it
 * requires or clears the features that depend on it. GetUserLevel reads the final state back into
 * a new model, which always starts with the default category.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Equipments = Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// UserLevelControl.xaml の相互作用ロジック
    /// </summary>
    public partial class UserLevelControl : Grid
    {

        #region Consts

        /// <summary>
        /// These keys are the vocabulary shared by GetUserLevel, which writes them, and
        /// SetUserLevel, which matches them in its switch, so a value changed here must stay the
        /// same on both sides. CATEGORY_TYPE_DEFAULT has no checkbox: GetUserLevel always adds it,
        /// and SetUserLevel has no case for it and ignores it.
        /// </summary>
        public const string CATEGORY_TYPE_DEFAULT="default";                    //標準機能
        public const string CATEGORY_TYPE_SETTING_REF = "referSetting";          //設定項目閲覧機能
        public const string CATEGORY_TYPE_CONTROL = "control";                   //カメラ制御機能
        public const string CATEGORY_TYPE_DOWNLOAD = "download";                 //ダウンロード/アップロード機能
        public const string CATEGORY_TYPE_PLAY = "play";                         //再生機能
        public const string CATEGORY_TYPE_FILE_CONV = "fileconversion";          //ファイル変換機能
        public const string CATEGORY_TYPE_ALARMLOG = "alarmLog";                 //アラームログ閲覧機能
        public const string CATEGORY_TYPE_ALARMLOG_DEL = "alarmLogDelete";       //アラームログ削除機能
        public const string CATEGORY_TYPE_HARDWAREERRORLOG = "hardwareErrorLog"; //機器異常ログ閲覧機能
        public const string CATEGORY_TYPE_NETWORKERRORLOG = "networkErrorLog";   //ネットワークエラーログ閲覧機能
        public const string CATEGORY_TYPE_ALARMRESET = "alarmReset";             //アラームリセット機能
        public const string CATEGORY_TYPE_MANUALRECORDING = "manualRecording";   //録画手動開始/停止機能
        public const string CATEGORY_TYPE_PRINT = "print";                       //印刷機能
        public const string CATEGORY_TYPE_PRESET = "preset";                     //プリセット登録機能
        public const string CATEGORY_TYPE_AUDIO = "audio";                       //音声再生機能
        public const string CATEGORY_TYPE_SD = "sdMemoryCardOperation";          //SD/メモリカード操作機能
        public const string CATEGORY_TYPE_FACEOPERATION = "faceOperation";       //顔アラーム/顔検索機能
        public const string CATEGORY_TYPE_FACE_REG = "faceRegistration";         //顔情報登録機能
        public const string CATEGORY_TYPE_FACE_ALARM_DEL = "faceAlarmDelete";            //顔アラーム削除機能
        public const string CATEGORY_TYPE_FACE_ALARM_OUTPUT = "faceAlarmFileOutput";     //顔アラーム書き出し機能
        public const string CATEGORY_TYPE_FACE_ALARM_MAIL = "faceAlarmSendMail";         //顔アラームメール自動通報機能
        public const string CATEGORY_TYPE_EXTRACTIONAUDIO = "extractionAudio";           //録音付個人情報変更&抽出設定機能
        public const string CATEGORY_TYPE_VISIBILITY_ENHANCEMENT = "visibilityEnhancement";     //KazeSenseの見え補正
        public const string CATEGORY_TYPE_POS = "posSearch";                                   //POS検索機能
        public const string CATEGORY_TYPE_PC_MOR = "pcMor";                                  // PC出力設定機能 (MOR)
        public const string CATEGORY_TYPE_KNOWWHO = "particularPersonSearch";               // 特定人物検索機能
        public const string CATEGORY_TYPE_KNOWWHO_HTML = "particularPersonOutputHTML";      // 特定人物検索結果出力機能
        public const string CATEGORY_TYPE_SET_PRESET_NAME = "setPresetName";                // プリセット名設定機能
        public const string CATEGORY_TYPE_SET_AUX_NAME = "setAuxName";                      // AUX名設定機能
        public const string CATEGORY_TYPE_FACE_AREA = "faceAreaRegistration";               // 顔認識エリア確認／編集機能

        #endregion

        #region Fields
        /// <summary>
        /// True only while SetUserLevel or SetUserLevelZero is assigning IsChecked in code.
        /// LevelSetting_CheckChanged returns at once while it is set, so a loaded or reset level is
        /// shown exactly as given, with no automatic checking or clearing of related boxes.
        /// </summary>
        private bool _levelInitSettingFlag;
        #endregion

        #region DependencyProperty
        /// <summary>
        /// レベル設定値
        /// </summary>
        public Level Level
        {
            get { return (Level)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }

        /// <summary>
        /// Stored in the WPF property system like Level and SettingReferenceVisibility, so it can
        /// be set by binding or style. No code in this class reads it.
        /// </summary>
        public GridLength TextColumnWidth
        {
            get { return (GridLength)GetValue(TextColumnWidthProperty); }
            set { SetValue(TextColumnWidthProperty, value); }
        }

        /// <summary>
        /// 設定項目閲覧のコントロールの表示
        /// </summary>
        public Visibility SettingReferenceVisibility
        {
            get { return (Visibility)GetValue(SettingReferenceVisibilityProperty); }
            set { SetValue(SettingReferenceVisibilityProperty, value); }
        }
        /// <summary>
        /// The level defaults to LV0 until something assigns it. The code-behind only stores the
        /// value; none of the methods here read it.
        /// </summary>
        public static readonly DependencyProperty LevelProperty =
            DependencyProperty.Register("Level", typeof(Level), typeof(UserLevelControl), new PropertyMetadata(Level.LV0));

        /// <summary>
        /// Registered with empty metadata, so its default is the GridLength type's default rather
        /// than a chosen width.
        /// </summary>
        public static readonly DependencyProperty TextColumnWidthProperty =
            DependencyProperty.Register("TextColumnWidth", typeof(GridLength), typeof(UserLevelControl), new PropertyMetadata());

        /// <summary>
        /// Defaults to Visible. The code-behind never changes it, and SetLicenceState does not
        /// touch it.
        /// </summary>
        public static readonly DependencyProperty SettingReferenceVisibilityProperty=
            DependencyProperty.Register("SettingReferenceVisibility", typeof(Visibility), typeof(UserLevelControl), new PropertyMetadata(Visibility.Visible));
        #endregion

        public UserLevelControl()
        {
            // Must run first, because every named checkbox and area used below exists only after
            // the XAML tree is built.
            InitializeComponent();
            // Collapses rows before striping, because SetBackground counts only visible rows.
            // Running these two calls in the other order would leave gaps in the alternating
            // pattern. This call also queries the remote database through
            // CheckParticularPersonServer while the control is being constructed.
            SetLicenceState();
            // Striping is computed once here. A row that is shown or hidden later does not cause
            // the stripes to be recalculated.
            SetBackground();
        }

        #region Event Handler

        /// <summary>
        /// Keeps prerequisite pairs consistent when the user clicks a box. Checking a feature also
        /// checks what it needs, and clearing a feature also clears what depends on it. The two
        /// directions mirror each other. For example, POS needs RecorderControl, Download and
        /// PrintAndOneShot, and clearing any one of those three clears POS. Likewise,
        /// ExtractionAudioSetting needs both RecorderControl and CameraControl and is cleared when
        /// either of them is cleared.
        /// </summary>
        private void LevelSetting_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Programmatic loads and resets are applied exactly as given, with no cascading to
            // related boxes.
            if (_levelInitSettingFlag) return;

            // Any sender that is not a CheckBox falls through the null test, and nothing happens.
            CheckBox chk = sender as CheckBox;

            //直接変えられた場合は依存関係のあるチェックボックスも自動で変更する
            if (chk != null)
            {
                // IsChecked is a nullable bool. The true and false branches are tested separately,
                // so an indeterminate (null) state triggers neither rule.
                if (chk.IsChecked == true)
                {                    
                    //録画手動開始/停止機能 
                    if (chk == this.ManualRec)
                    {
                        // 再生機能必須
                        this.RecorderControl.IsChecked = true;
                    }
                    //ファイル変換機能
                    else if (chk == this.FileConversion)
                    {
                        // ダウンロード/アップロード機能必須
                        this.Download.IsChecked = true;
                    }
                    //プリセット登録機能
                    else if (chk == this.PresetRegist)
                    {
                        // カメラ制御機能必須
                        this.CameraControl.IsChecked = true;
                    }
                    //SD/メモリカード操作機能
                    else if (chk == this.SDMemoryControl)
                    {
                        // カメラ制御機能必須
                        this.CameraControl.IsChecked = true;
                    }
                    // 録音付個人情報変更&抽出設定機能
                    else if (chk == this.ExtractionAudioSetting)
                    {
                        // 再生機能必須
                        this.RecorderControl.IsChecked = true;
                        // カメラ制御機能必須
                        this.CameraControl.IsChecked = true;
                    }
                    //アラームログ削除機能
                    else if (chk == this.AlarmLogDelete)
                    {
                        // アラームログ閲覧機能必須
                        this.AlarmLogRefernce.IsChecked = true;
                    }
                    // 顔情報登録機能
                    else if (chk == this.FaceInformationRegist)
                    {
                        // 顔アラーム/顔検索機能必須
                        this.FaceAlarmAndFaceSearch.IsChecked = true;
                    }
                    else if (chk == this.FaceAlarmResultOutput)
                    {
                        // 顔アラーム/顔検索機能必須
                        this.FaceAlarmAndFaceSearch.IsChecked = true;
                    }
                    // POS設定
                    else if (chk == this.POS)
                    {
                        // 再生機能必須
                        this.RecorderControl.IsChecked = true;
                        // ダウンロード/アップロード機能必須
                        this.Download.IsChecked = true;
                        // 印刷機能必須
                        this.PrintAndOneShot.IsChecked = true;
                    }
                }
                else if (chk.IsChecked == false)
                {
                    // 再生機能
                    if (chk == this.RecorderControl)
                    {
                        // 録画手動開始/停止機能
                        this.ManualRec.IsChecked = false;
                        // 録音付個人情報変更&抽出設定機能
                        this.ExtractionAudioSetting.IsChecked = false;
                        // POS設定
                        this.POS.IsChecked = false;
                    }
                    //ダウンロード/アップロード機能
                    else if (chk == this.Download)
                    {
                        //ファイル変換機能
                        this.FileConversion.IsChecked = false;
                        // POS設定
                        this.POS.IsChecked = false;
                    }
                    //カメラ制御機能
                    else if (chk == this.CameraControl)
                    {
                        //プリセット登録機能
                        this.PresetRegist.IsChecked = false;
                        //SD/メモリカード操作機能
                        this.SDMemoryControl.IsChecked = false;
                        // 録音付個人情報変更&抽出設定機能
                        this.ExtractionAudioSetting.IsChecked = false;
                    }
                    //アラームログ閲覧機能
                    else if (chk == this.AlarmLogRefernce)
                    {
                        //アラームログ削除機能
                        this.AlarmLogDelete.IsChecked = false;
                    }
                    // 顔アラーム/顔検索機能
                    else if (chk == this.FaceAlarmAndFaceSearch)
                    {
                        //顔情報登録機能
                        this.FaceInformationRegist.IsChecked = false;
                        //顔アラーム書き出し機能
                        this.FaceAlarmResultOutput.IsChecked = false;
                    }
                    // POS設定
                    else if (chk == this.PrintAndOneShot)
                    {
                        // Clearing printing also clears POS, because checking POS forces
                        // PrintAndOneShot on.
                        this.POS.IsChecked = false;
                    }
                }

            }

        }
        #endregion
        /// <summary>
        /// 入力値からユーザレベルオブジェクトを取得
        /// </summary>
        /// <returns></returns>
        public LevelSettingModel GetUserLevel()
        {
            // Builds a new model from the current checkbox state. It does not consult row
            // visibility, so a box in a collapsed row still adds its category if it is checked,
            // for example after SetUserLevelZero has checked every box. A null IsChecked value is
            // treated the same as unchecked.
            LevelSettingModel userLevel = new LevelSettingModel();
            //標準機能は固定でON
            userLevel.CategoryCollection.Add(CATEGORY_TYPE_DEFAULT);

            //設定項目閲覧機能
            if (this.ReferenceSetting.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_SETTING_REF);
            }
            //カメラ制御機能
            if (this.CameraControl.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_CONTROL);
            }
            //ダウンロード／アップロード機能
            if (this.Download.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_DOWNLOAD);
            }
            //再生機能
            if (this.RecorderControl.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_PLAY);
            }
            //ファイル変換機能
            if (this.FileConversion.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FILE_CONV);
            }
            //アラームログ閲覧機能
            if (this.AlarmLogRefernce.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_ALARMLOG);
            }
            //アラームログ削除機能
            if (this.AlarmLogDelete.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_ALARMLOG_DEL);
            }
            //機器異常ログ閲覧機能
            if (this.HardwareErrorLogRefernce.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_HARDWAREERRORLOG);
            }
            //ネットワークエラーログ閲覧機能
            if (this.NetwokErrorLogReference.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_NETWORKERRORLOG);
            }
            //アラームリセット機能
            if (this.AlarmReset.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_ALARMRESET);
            }
            //録画手動開始/停止機能
            if (this.ManualRec.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_MANUALRECORDING);
            }
            //印刷機能
            if (this.PrintAndOneShot.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_PRINT);
            }
            //プリセット登録機能
            if (this.PresetRegist.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_PRESET);
            }
            //音声再生機能
            if (this.Audio.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_AUDIO);
            }
            //SD/メモリカード操作機能
            if (this.SDMemoryControl.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_SD);
            }
            //顔アラーム/顔検索機能
            if (this.FaceAlarmAndFaceSearch.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACEOPERATION);
            }
            //顔情報登録機能
            if (this.FaceInformationRegist.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACE_REG);
            }
            //顔アラーム削除機能
            if (this.FaceAlarmDelete.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACE_ALARM_DEL);
            }
            //顔アラーム書き出し機能
            if (this.FaceAlarmResultOutput.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACE_ALARM_OUTPUT);
            }
            //顔アラームメール自動通報機能
            if (this.FaceAlarmMail.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACE_ALARM_MAIL);
            }
            // 録音付個人情報変更&抽出設定機能
            if (this.ExtractionAudioSetting.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_EXTRACTIONAUDIO);
            }
            // KazeSenseの見え補正
            if (this.VisibilityEnhancementSetting.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_VISIBILITY_ENHANCEMENT);
            }
            // POS検索機能
            if (this.POS.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_POS);
            }
            // PC出力設定機能 (MOR)
            if (this.MOR.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_PC_MOR);
            }
            //特定人物検索機能
            if (this.KnowWhoSearch.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_KNOWWHO);
            }
            //特定人物結果出力機能
            if (this.KnowWhoSearchOutput.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_KNOWWHO_HTML);
            }
            // プリセット名設定機能
            if (this.PresetNameControl.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_SET_PRESET_NAME);
            }
            // AUX名設定機能
            if (this.AuxNameControl.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_SET_AUX_NAME);
            }
            // 顔認識エリア確認／編集機能
            if (this.FaceArea.IsChecked == true)
            {
                userLevel.CategoryCollection.Add(CATEGORY_TYPE_FACE_AREA);
            }
            // Keys appear in the fixed order of the checks above, not in click order. For example,
            // with only Download and CameraControl checked, the result is default, control,
            // download.
            return userLevel;
        }

        /// <summary>
        /// ユーザレベル表示反映
        /// </summary>
        /// <param name="levelInfo"></param>
        public void SetUserLevel(LevelSettingModel levelInfo)
        {
            // Raising the flag before the loop stops each assignment below from cascading into
            // prerequisite or dependent boxes.
            _levelInitSettingFlag = true;
            // The update only adds checks. Boxes whose keys are absent keep whatever state they
            // already had, so a caller that wants an exact view must start from a known state.
            // Unknown keys, the default key and duplicates are ignored or harmless, because a
            // duplicate simply sets true twice. A null levelInfo throws before the loop starts.
            foreach (var cate in levelInfo.CategoryCollection)
            {
                switch (cate)
                {
                    //設定項目閲覧機能
                    case CATEGORY_TYPE_SETTING_REF:
                        this.ReferenceSetting.IsChecked = true;
                        break;
                    //カメラ制御機能
                    case CATEGORY_TYPE_CONTROL:
                        this.CameraControl.IsChecked = true;
                        break;
                    //ダウンロード／アップロード機能
                    case CATEGORY_TYPE_DOWNLOAD:
                        this.Download.IsChecked = true;
                        break;
                    //再生機能
                    case CATEGORY_TYPE_PLAY:
                        this.RecorderControl.IsChecked = true;
                        break;
                    //ファイル変換機能
                    case CATEGORY_TYPE_FILE_CONV:
                        this.FileConversion.IsChecked = true;
                        break;
                    //アラームログ閲覧機能
                    case CATEGORY_TYPE_ALARMLOG:
                        this.AlarmLogRefernce.IsChecked = true;
                        break;
                    //アラームログ削除機能
                    case CATEGORY_TYPE_ALARMLOG_DEL:
                        this.AlarmLogDelete.IsChecked = true;
                        break;
                    //機器異常ログ閲覧機能
                    case CATEGORY_TYPE_HARDWAREERRORLOG:
                        this.HardwareErrorLogRefernce.IsChecked = true;
                        break;
                    //ネットワークエラーログ閲覧機能
                    case CATEGORY_TYPE_NETWORKERRORLOG:
                        this.NetwokErrorLogReference.IsChecked = true;
                        break;
                    //アラームリセット機能
                    case CATEGORY_TYPE_ALARMRESET:
                        this.AlarmReset.IsChecked = true;
                        break;
                    //録画手動開始/停止機能
                    case CATEGORY_TYPE_MANUALRECORDING:
                        this.ManualRec.IsChecked = true;
                        break;
                    //印刷機能
                    case CATEGORY_TYPE_PRINT:
                        this.PrintAndOneShot.IsChecked = true;
                        break;
                    //プリセット登録機能
                    case CATEGORY_TYPE_PRESET:
                        this.PresetRegist.IsChecked = true;
                        break;
                    //音声再生機能
                    case CATEGORY_TYPE_AUDIO:
                        this.Audio.IsChecked = true;
                        break;
                    //SD/メモリカード操作機能
                    case CATEGORY_TYPE_SD:
                        this.SDMemoryControl.IsChecked = true;
                        break;
                    //顔アラーム/顔検索機能
                    case CATEGORY_TYPE_FACEOPERATION:
                        this.FaceAlarmAndFaceSearch.IsChecked = true;
                        break;
                    //顔情報登録機能
                    case CATEGORY_TYPE_FACE_REG:
                        this.FaceInformationRegist.IsChecked = true;
                        break;
                    //顔アラーム削除機能
                    case CATEGORY_TYPE_FACE_ALARM_DEL:
                        this.FaceAlarmDelete.IsChecked = true;
                        break;
                    //顔アラーム書き出し機能
                    case CATEGORY_TYPE_FACE_ALARM_OUTPUT:
                        this.FaceAlarmResultOutput.IsChecked = true;
                        break;
                    //顔アラームメール自動通報機能
                    case CATEGORY_TYPE_FACE_ALARM_MAIL:
                        this.FaceAlarmMail.IsChecked = true;
                        break;
                    // 録音付個人情報変更&抽出設定機能
                    case CATEGORY_TYPE_EXTRACTIONAUDIO:
                        this.ExtractionAudioSetting.IsChecked = true;
                        break;
                    // KazeSenseの見え補正
                    case CATEGORY_TYPE_VISIBILITY_ENHANCEMENT:
                        this.VisibilityEnhancementSetting.IsChecked = true;
                        break;
                    // POS検索機能
                    case CATEGORY_TYPE_POS:
                        this.POS.IsChecked = true;
                        break;
                    // PC出力設定機能 (MOR)
                    case CATEGORY_TYPE_PC_MOR:
                        this.MOR.IsChecked = true;
                        break;
                    //特定人物検索機能
                    case CATEGORY_TYPE_KNOWWHO:
                        this.KnowWhoSearch.IsChecked = true;
                        break;
                    //特定人物結果出力機能
                    case CATEGORY_TYPE_KNOWWHO_HTML:
                        this.KnowWhoSearchOutput.IsChecked = true;
                        break;
                    // プリセット名設定機能
                    case CATEGORY_TYPE_SET_PRESET_NAME:
                        this.PresetNameControl.IsChecked = true;
                        break;
                    // AUX名設定機能
                    case CATEGORY_TYPE_SET_AUX_NAME:
                        this.AuxNameControl.IsChecked = true;
                        break;
                    // 顔認識エリア確認／編集機能
                    case CATEGORY_TYPE_FACE_AREA:
                        this.FaceArea.IsChecked = true;
                        break;

                }
            }
            // Re-enables the cascading rules for later clicks by the user.
            _levelInitSettingFlag = false;
        }

        /// <summary>
        /// ユーザレベルチェックボックスの初期化
        /// </summary>
        public void SetUserLevelZero()
        {
            // Checks every box in the panel, including boxes in rows that SetLicenceState
            // collapsed. A GetUserLevel call made right after this method returns every category
            // key. The flag keeps the handler from running its rules during these assignments.
            _levelInitSettingFlag = true;
            this.ReferenceSetting.IsChecked = true;
            this.CameraControl.IsChecked = true;
            this.Download.IsChecked = true;
            this.RecorderControl.IsChecked = true;
            this.FileConversion.IsChecked = true;
            this.AlarmLogRefernce.IsChecked = true;
            this.AlarmLogDelete.IsChecked = true;
            this.HardwareErrorLogRefernce.IsChecked = true;
            this.NetwokErrorLogReference.IsChecked = true;
            this.AlarmReset.IsChecked = true;
            this.ManualRec.IsChecked = true;
            this.PrintAndOneShot.IsChecked = true;
            this.PresetRegist.IsChecked = true;
            this.Audio.IsChecked = true;
            this.SDMemoryControl.IsChecked = true;
            this.FaceAlarmAndFaceSearch.IsChecked = true;
            this.FaceInformationRegist.IsChecked = true;
            this.FaceAlarmDelete.IsChecked = true;
            this.FaceAlarmResultOutput.IsChecked = true;
            this.FaceAlarmMail.IsChecked = true;
            this.ExtractionAudioSetting.IsChecked = true;
            this.VisibilityEnhancementSetting.IsChecked = true;
            this.POS.IsChecked = true;
            this.MOR.IsChecked = true;
            this.KnowWhoSearch.IsChecked = true;
            this.KnowWhoSearchOutput.IsChecked = true;
            this.PresetNameControl.IsChecked = true;
            this.AuxNameControl.IsChecked = true;
            this.FaceArea.IsChecked = true;
            // Cleared only after the last assignment, so none of the changes above triggered the
            // dependency rules.
            _levelInitSettingFlag = false;
        }

        //ライセンスの状態に応じた表示設定
        private void SetLicenceState()
        {
            // アラームログ削除機能
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASMViewer2) &&
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASMStreamer) &&
                ConstantManager.Instance.GetAsInt("Reporting") != 1)
            {
                // The alarm-log deletion row stays visible if either viewer option is licensed or
                // the Reporting value is 1. It is hidden only when all three of these conditions
                // fail.
                AlarmLogDeleteArea.Visibility = Visibility.Collapsed;
            }
            // 顔情報登録機能ライセンスがない時
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.FaceMatching))
            {
                // Without the face-matching option, every face-related row is hidden together.
                // Face alarm mail is handled separately below because it also depends on a
                // configuration value.
                FaceInformationRegistArea.Visibility = Visibility.Collapsed;
                FaceAlarmAndFaceSearchArea.Visibility = Visibility.Collapsed;
                FaceAlarmDeleteArea.Visibility = Visibility.Collapsed;
                FaceAlarmResultOutputArea.Visibility = Visibility.Collapsed;
                FaceAreaSetArea.Visibility = Visibility.Collapsed;
            }
            // メール自動通報ライセンスがない時
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.FaceMatching)
                || ConstantManager.Instance.GetAsInt("FaceAlarmSendMail") == 0)
            {
                // Hidden when face matching is unlicensed or when the FaceAlarmSendMail value is
                // 0. Either condition alone is enough.
                FaceAlarmMailArea.Visibility = Visibility.Collapsed;
            }
            // 見え改善ライセンスがない時
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.VisibilityEnhancement))
            {
                VisibilityEnhancementSettingArea.Visibility = Visibility.Collapsed;
            }
            // POS連携ライセンスがない時
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.POSLinkage))
            {
                POSArea.Visibility = Visibility.Collapsed;
            }
            // 特定人物検索ライセンスがない時
            if (!CheckParticularPersonServer() ||
                !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.FaceMatching))
            {
                // The search row and its output row are shown or hidden together.
                KnowWhoSearchArea.Visibility = Visibility.Collapsed;
                KnowWhoSearchOutputArea.Visibility = Visibility.Collapsed;
            }
            //ソフトウェアがAIRLiveのときは音声設定を除外する
            if (ConstantManager.Lineup == ConstantManager.Lineups.ASM290)
            {
                // The ASM290 lineup hides the audio extraction row whatever options are licensed.
                ExtractionAudioSettingArea.Visibility = Visibility.Collapsed;
            }
            //MOR用PC出力設定
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MOR_Link) || ConstantManager.Lineup == ConstantManager.Lineups.ASM290)
            {
                // MOR output needs its option, and it is also hidden on the ASM290 lineup even
                // when that option is present.
                MORArea.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// グリッドの背景を市松模様にする
        /// </summary>
        private void SetBackground()
        {
            // Counts only the rows that get striped, so the parity of this counter decides each
            // row's background.
            int cellsCount = 0;

            // Walks the direct children in their order in the panel. Children that are not Grids
            // are not counted.
            foreach (var childObj in this.Children)
            {
                Grid cell = childObj as Grid;
                // The text column grid and any collapsed row are skipped without being counted.
                // For example, with visible rows A and C and a collapsed row B between them, A
                // gets count 0 and is transparent, and C gets count 1 and is shaded.
                if (cell != null && this.LevelTextArea != cell && cell.Visibility == Visibility.Visible)
                {
                    // Rows with an even count get a transparent background, and rows with an odd
                    // count get the area brush.
                    if (cellsCount % 2 == 0)
                    {
                        //色無し
                        cell.Background = Brushes.Transparent;
                    }
                    else
                    {
                        //薄い背景
                        cell.Background = ResourceAssistant.GetResources("ASMAreaBackgroundBrush") as Brush;
                    }
                    cellsCount++;
                }
            }
        }

        // 特定人物サーバがあるかどうかを確認する
        private bool CheckParticularPersonServer()
        {
            // Stays false when there are no FM servers or when no server has an assignment other
            // than Null.
            bool isParticularPerson = false;

            // Filled by reference by GetEquipmentInfoList, which receives the FM server box type
            // as a filter.
            var eqpmentList = new Collection<EquipmentModel>();
            // A single variable is reused for every server. Each GetFMServerCameraInfo call is
            // passed it by reference to fill in that server's node information.
            ServerNodeInfoData serverNodeInfo = null;

            // FMサーバ情報リスト取得
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(Equipments.EqupmentType.FMSERVER_BOX, ref eqpmentList);

            if (eqpmentList.Count > 0)
            {
                foreach (var eq in eqpmentList)
                {
                    // The foreach iteration variable cannot be passed by ref, so it is copied into
                    // a local before the call.
                    var targetEquipment = eq;
                    ASDBRemoteObjectManager.Instance.ASDB.GetFMServerCameraInfo(ref targetEquipment, ref serverNodeInfo);

                    // Any ChannelAssignment value other than Null counts as a configured
                    // person-search server.
                    if (serverNodeInfo.ParticularPersonServerInfo.ChannelAssignment != Equipments.ChannelAssignment.Null)
                    {
                        isParticularPerson = true;
                        // The first matching server settles the result, so any remaining servers
                        // are not queried.
                        break;
                    }
                }
            }

            // Used only by SetLicenceState to decide whether the person-search rows are shown.
            return isParticularPerson;

        }
    }
}
