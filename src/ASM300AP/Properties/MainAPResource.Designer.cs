//------------------------------------------------------------------------------
// Strongly typed access to MainAPResource.resx (the embedded resource
// Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.MainAPResource.resources).
//------------------------------------------------------------------------------

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties {
    using System;

    /// <summary>
    ///   The strings of MainAPResource.resx, looked up in the current UI culture.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class MainAPResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainAPResource() {
        }

        /// <summary>
        ///   The ResourceManager of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.MainAPResource", typeof(MainAPResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current UI culture for every lookup through this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up "The file name could not be created. The files were not written.".
        /// </summary>
        internal static string BURN_FAILES {
            get {
                return ResourceManager.GetString("BURN_FAILES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Licence registration".
        /// </summary>
        internal static string CID_MSG_REG_TITLE {
            get {
                return ResourceManager.GetString("CID_MSG_REG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Open in browser".
        /// </summary>
        public static string CMN_BROWSER {
            get {
                return ResourceManager.GetString("CMN_BROWSER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Open the microphone in browser".
        /// </summary>
        public static string CMN_BROWSER_MIC {
            get {
                return ResourceManager.GetString("CMN_BROWSER_MIC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Reset icon".
        /// </summary>
        public static string CMN_RESET_ICON {
            get {
                return ResourceManager.GetString("CMN_RESET_ICON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Input error".
        /// </summary>
        internal static string COM_MSG_CAPTION_INPUTERR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_INPUTERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The value is out of range.".
        /// </summary>
        internal static string COM_MSG_TEXT_OUTOFUSE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_OUTOFUSE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleting this licence key disables the functions it enables.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the licence key?".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This licence key cannot be used for the registered equipment.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Download".
        /// </summary>
        internal static string DL_MSG_TITLE {
            get {
                return ResourceManager.GetString("DL_MSG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Error".
        /// </summary>
        internal static string ERR_MSG_TITLE {
            get {
                return ResourceManager.GetString("ERR_MSG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face monitor".
        /// </summary>
        internal static string FACE_MONITOR_TITLE {
            get {
                return ResourceManager.GetString("FACE_MONITOR_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The port cannot be used. Do you want to continue?".
        /// </summary>
        internal static string FF_MSG_PORTCHACK {
            get {
                return ResourceManager.GetString("FF_MSG_PORTCHACK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Port check".
        /// </summary>
        internal static string FF_MSG_PORTCHACK_TITLE {
            get {
                return ResourceManager.GetString("FF_MSG_PORTCHACK_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This user cannot change the settings.".
        /// </summary>
        internal static string G_INVALID_PASSWORD_7028 {
            get {
                return ResourceManager.GetString("G_INVALID_PASSWORD_7028", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This user cannot log on until %1%.".
        /// </summary>
        internal static string G_INVALID_PASSWORD_7029 {
            get {
                return ResourceManager.GetString("G_INVALID_PASSWORD_7029", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Search again".
        /// </summary>
        internal static string LABEL_RESEARCH_TEXT {
            get {
                return ResourceManager.GetString("LABEL_RESEARCH_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Cancel".
        /// </summary>
        public static string LOF_BTN_CANCEL {
            get {
                return ResourceManager.GetString("LOF_BTN_CANCEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Log on".
        /// </summary>
        public static string LOF_BTN_OK {
            get {
                return ResourceManager.GetString("LOF_BTN_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Licence server".
        /// </summary>
        public static string LOF_ETC_CAL_SERVER {
            get {
                return ResourceManager.GetString("LOF_ETC_CAL_SERVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Password".
        /// </summary>
        public static string LOF_ETC_PASSWORD {
            get {
                return ResourceManager.GetString("LOF_ETC_PASSWORD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Change the password after logging on".
        /// </summary>
        public static string LOF_ETC_PASSWORD_CHANGE {
            get {
                return ResourceManager.GetString("LOF_ETC_PASSWORD_CHANGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "User ID".
        /// </summary>
        public static string LOF_ETC_USER_ID {
            get {
                return ResourceManager.GetString("LOF_ETC_USER_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The directory server could not be reached. Check the network and try again.".
        /// </summary>
        internal static string LOF_MSG_CONNECT_ERROR {
            get {
                return ResourceManager.GetString("LOF_MSG_CONNECT_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The log-on failed too many times. The program will close.".
        /// </summary>
        internal static string LOF_MSG_LOGIN_LIMIT_MISTAKE {
            get {
                return ResourceManager.GetString("LOF_MSG_LOGIN_LIMIT_MISTAKE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The user ID or password is wrong.".
        /// </summary>
        internal static string LOF_MSG_LOGIN_MISTAKE {
            get {
                return ResourceManager.GetString("LOF_MSG_LOGIN_MISTAKE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Log on".
        /// </summary>
        public static string LOF_MSG_LOGIN_TITLE {
            get {
                return ResourceManager.GetString("LOF_MSG_LOGIN_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "AUX external output".
        /// </summary>
        internal static string MAP_CONTENT_AUX_OFF {
            get {
                return ResourceManager.GetString("MAP_CONTENT_AUX_OFF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "AUX on/off".
        /// </summary>
        internal static string MAP_CONTENT_AUX_ON {
            get {
                return ResourceManager.GetString("MAP_CONTENT_AUX_ON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Reset icon".
        /// </summary>
        internal static string MAP_CONTENT_ICON_RESET {
            get {
                return ResourceManager.GetString("MAP_CONTENT_ICON_RESET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Cancel".
        /// </summary>
        public static string MF_ETC_CANCEL {
            get {
                return ResourceManager.GetString("MF_ETC_CANCEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Choose the folder to save the downloaded files in.".
        /// </summary>
        internal static string MF_ETC_DOWNLOAD_FOLDER {
            get {
                return ResourceManager.GetString("MF_ETC_DOWNLOAD_FOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "File name".
        /// </summary>
        public static string MF_ETC_DOWNLOAD_RENAME {
            get {
                return ResourceManager.GetString("MF_ETC_DOWNLOAD_RENAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Choose the folder to save the files downloaded by FTP in.".
        /// </summary>
        internal static string MF_ETC_FTPDOWNLOAD_FOLDER {
            get {
                return ResourceManager.GetString("MF_ETC_FTPDOWNLOAD_FOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the selected alarm log?".
        /// </summary>
        internal static string MF_MSG_ALARMLOG_DELETE {
            get {
                return ResourceManager.GetString("MF_MSG_ALARMLOG_DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Confirmation".
        /// </summary>
        internal static string MF_MSG_CONFIRMATION_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_CONFIRMATION_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The master database has been updated. Do you want to synchronise the settings...".
        /// </summary>
        internal static string MF_MSG_DBSYNC {
            get {
                return ResourceManager.GetString("MF_MSG_DBSYNC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This recorder type cannot be downloaded from. The download was stopped.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_ASR500_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_ASR500_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Audio cannot be downloaded from the network disk.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_AUDIO_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_AUDIO_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Audio cannot be downloaded from an SD card. The download was stopped.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_AUDIO_SD_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_AUDIO_SD_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No camera is selected.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_CAMERA_NONE {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_CAMERA_NONE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Download".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_CAMERA_NONE_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_CAMERA_NONE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter a file name without \ / : * ? " &lt; &gt; |".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_FILENAME_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_FILENAME_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The same download is already queued. Do you want to add it again?".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_REPETITION_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_REPETITION_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The SD card of this camera cannot be downloaded from. The download was stopped.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_SD_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_SD_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The download could not start.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_START_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_START_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Download error".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_START_ERR_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_START_ERR_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Downloading from the video server can take a long time. Do you want to contin...".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_VISERVER_ASERT {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_VISERVER_ASERT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This cannot be downloaded from the video server. The download was stopped.".
        /// </summary>
        internal static string MF_MSG_DOWNLOAD_VISERVER_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_DOWNLOAD_VISERVER_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to close the application?".
        /// </summary>
        internal static string MF_MSG_EXIT {
            get {
                return ResourceManager.GetString("MF_MSG_EXIT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Finished".
        /// </summary>
        internal static string MF_MSG_FINISHED_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_FINISHED_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The image could not be obtained.".
        /// </summary>
        internal static string MF_MSG_IMAGE_GET_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_IMAGE_GET_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The live monitors are restarting with the new settings...".
        /// </summary>
        internal static string MF_MSG_LIVE_RESTART {
            get {
                return ResourceManager.GetString("MF_MSG_LIVE_RESTART", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Restarting the live monitors".
        /// </summary>
        internal static string MF_MSG_LIVE_RESTART_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_LIVE_RESTART_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to log off?".
        /// </summary>
        internal static string MF_MSG_LOGOFF {
            get {
                return ResourceManager.GetString("MF_MSG_LOGOFF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This is not possible while the PC MOR mode is on.".
        /// </summary>
        internal static string MF_MSG_PCMOR_MODE_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_PCMOR_MODE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to register the preset?".
        /// </summary>
        internal static string MF_MSG_PRESET_REGISTRATION {
            get {
                return ResourceManager.GetString("MF_MSG_PRESET_REGISTRATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The process has completed.".
        /// </summary>
        internal static string MF_MSG_PROCESS_COMPLETED {
            get {
                return ResourceManager.GetString("MF_MSG_PROCESS_COMPLETED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file could not be saved.".
        /// </summary>
        internal static string MF_MSG_SAVE_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_SAVE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save".
        /// </summary>
        internal static string MF_MSG_SAVE_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_SAVE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The SD card recording list could not be obtained. Check the connection to the...".
        /// </summary>
        internal static string MF_MSG_SD_RECORD_CONNECT_ERR {
            get {
                return ResourceManager.GetString("MF_MSG_SD_RECORD_CONNECT_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "SD recording list".
        /// </summary>
        internal static string MF_MSG_SD_RECORD_LIST_ERR_TITLE {
            get {
                return ResourceManager.GetString("MF_MSG_SD_RECORD_LIST_ERR_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Control has passed to the control server.".
        /// </summary>
        internal static string MNT_CTL_MNG_CTL_OVER_INFORMATION {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_CTL_OVER_INFORMATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Another user is editing the settings. Try again later.".
        /// </summary>
        internal static string MNT_LOGIN_BUSY {
            get {
                return ResourceManager.GetString("MNT_LOGIN_BUSY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The database could not be accessed.".
        /// </summary>
        internal static string M_DBACCESS_ERROR {
            get {
                return ResourceManager.GetString("M_DBACCESS_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Log on".
        /// </summary>
        internal static string M_DIALOG_LOGIN {
            get {
                return ResourceManager.GetString("M_DIALOG_LOGIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This user is not allowed to change the settings.".
        /// </summary>
        internal static string M_DIALOG_NOAUTHORITY {
            get {
                return ResourceManager.GetString("M_DIALOG_NOAUTHORITY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter the user ID and password of a user who may change the settings.".
        /// </summary>
        internal static string M_DIALOG_PASSWORD {
            get {
                return ResourceManager.GetString("M_DIALOG_PASSWORD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Change".
        /// </summary>
        public static string PWD_BTN_OK {
            get {
                return ResourceManager.GetString("PWD_BTN_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "New password (again)".
        /// </summary>
        public static string PWD_ETC_CONFIRM {
            get {
                return ResourceManager.GetString("PWD_ETC_CONFIRM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Current password".
        /// </summary>
        public static string PWD_ETC_CURRENT {
            get {
                return ResourceManager.GetString("PWD_ETC_CURRENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "New password".
        /// </summary>
        public static string PWD_ETC_NEW {
            get {
                return ResourceManager.GetString("PWD_ETC_NEW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The current password is wrong.".
        /// </summary>
        internal static string PWD_MSG_CURRENT_WRONG {
            get {
                return ResourceManager.GetString("PWD_MSG_CURRENT_WRONG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter the current password and the new password.".
        /// </summary>
        internal static string PWD_MSG_ENTER {
            get {
                return ResourceManager.GetString("PWD_MSG_ENTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The password has expired. Enter a new password.".
        /// </summary>
        internal static string PWD_MSG_EXPIRED {
            get {
                return ResourceManager.GetString("PWD_MSG_EXPIRED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The new password and its repetition differ.".
        /// </summary>
        internal static string PWD_MSG_NEW_DIFFER {
            get {
                return ResourceManager.GetString("PWD_MSG_NEW_DIFFER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter the new password.".
        /// </summary>
        internal static string PWD_MSG_NEW_EMPTY {
            get {
                return ResourceManager.GetString("PWD_MSG_NEW_EMPTY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The new password must differ from the current one.".
        /// </summary>
        internal static string PWD_MSG_NEW_SAME {
            get {
                return ResourceManager.GetString("PWD_MSG_NEW_SAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 1".
        /// </summary>
        internal static string REC_SEARCH_STREAM1 {
            get {
                return ResourceManager.GetString("REC_SEARCH_STREAM1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 2".
        /// </summary>
        internal static string REC_SEARCH_STREAM2 {
            get {
                return ResourceManager.GetString("REC_SEARCH_STREAM2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "CSV file (*.csv)".
        /// </summary>
        internal static string REP_ETC_CSVFILETYPE {
            get {
                return ResourceManager.GetString("REP_ETC_CSVFILETYPE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Age".
        /// </summary>
        internal static string REP_ETC_CSV_AGE {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_AGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Report".
        /// </summary>
        internal static string REP_ETC_CSV_CONTENTS {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_CONTENTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Nationality".
        /// </summary>
        internal static string REP_ETC_CSV_COUNTRY {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_COUNTRY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Date".
        /// </summary>
        internal static string REP_ETC_CSV_DATE {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_DATE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Date and time".
        /// </summary>
        internal static string REP_ETC_CSV_DATESTRING {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_DATESTRING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Group".
        /// </summary>
        internal static string REP_ETC_CSV_GROUP {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hour".
        /// </summary>
        internal static string REP_ETC_CSV_HOUR {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_HOUR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Month".
        /// </summary>
        internal static string REP_ETC_CSV_MONTH {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_MONTH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Note".
        /// </summary>
        internal static string REP_ETC_CSV_NOTE {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_NOTE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera".
        /// </summary>
        internal static string REP_ETC_CSV_PLACE {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_PLACE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Report type".
        /// </summary>
        internal static string REP_ETC_CSV_REPORTTYPE {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_REPORTTYPE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Result".
        /// </summary>
        internal static string REP_ETC_CSV_RESULT {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_RESULT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sex".
        /// </summary>
        internal static string REP_ETC_CSV_SEX {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_SEX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Day of week".
        /// </summary>
        internal static string REP_ETC_CSV_WEEK_DAY {
            get {
                return ResourceManager.GetString("REP_ETC_CSV_WEEK_DAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Friday".
        /// </summary>
        internal static string REP_ETC_FRIDAY {
            get {
                return ResourceManager.GetString("REP_ETC_FRIDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Monday".
        /// </summary>
        internal static string REP_ETC_MONDAY {
            get {
                return ResourceManager.GetString("REP_ETC_MONDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saturday".
        /// </summary>
        internal static string REP_ETC_SATURDAY {
            get {
                return ResourceManager.GetString("REP_ETC_SATURDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sunday".
        /// </summary>
        internal static string REP_ETC_SUNDAY {
            get {
                return ResourceManager.GetString("REP_ETC_SUNDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Thursday".
        /// </summary>
        internal static string REP_ETC_THURSDAY {
            get {
                return ResourceManager.GetString("REP_ETC_THURSDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Tuesday".
        /// </summary>
        internal static string REP_ETC_TUESDAY {
            get {
                return ResourceManager.GetString("REP_ETC_TUESDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wednesday".
        /// </summary>
        internal static string REP_ETC_WEDNESDAY {
            get {
                return ResourceManager.GetString("REP_ETC_WEDNESDAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "CSV output".
        /// </summary>
        internal static string REP_MSG_CSV_TITLE {
            get {
                return ResourceManager.GetString("REP_MSG_CSV_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The start time is after the end time or outside 2005-2034.".
        /// </summary>
        internal static string SEARCH_MSG_BAD_TIME_RANGE {
            get {
                return ResourceManager.GetString("SEARCH_MSG_BAD_TIME_RANGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Choose at least one event.".
        /// </summary>
        internal static string SEARCH_MSG_NO_EVENT {
            get {
                return ResourceManager.GetString("SEARCH_MSG_NO_EVENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No matching events were found.".
        /// </summary>
        internal static string SEARCH_MSG_NO_RESULT {
            get {
                return ResourceManager.GetString("SEARCH_MSG_NO_RESULT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Choose at least one camera.".
        /// </summary>
        internal static string SEARCH_MSG_NO_TARGET {
            get {
                return ResourceManager.GetString("SEARCH_MSG_NO_TARGET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Not searched: the recorder did not answer or refused the search".
        /// </summary>
        internal static string SEARCH_RECORDER_NG {
            get {
                return ResourceManager.GetString("SEARCH_RECORDER_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Searched".
        /// </summary>
        internal static string SEARCH_RECORDER_OK {
            get {
                return ResourceManager.GetString("SEARCH_RECORDER_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Search by recorder".
        /// </summary>
        internal static string SEARCH_RESULT_TITLE {
            get {
                return ResourceManager.GetString("SEARCH_RESULT_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "All streams".
        /// </summary>
        internal static string SEARCH_STREAM_ALL {
            get {
                return ResourceManager.GetString("SEARCH_STREAM_ALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recording event".
        /// </summary>
        public static string SEARCH_TAB_REC_EVENT {
            get {
                return ResourceManager.GetString("SEARCH_TAB_REC_EVENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Thumbnail".
        /// </summary>
        public static string SEARCH_TAB_THUMBNAIL {
            get {
                return ResourceManager.GetString("SEARCH_TAB_THUMBNAIL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "VMD".
        /// </summary>
        public static string SEARCH_TAB_VMD {
            get {
                return ResourceManager.GetString("SEARCH_TAB_VMD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "All text".
        /// </summary>
        internal static string SEARCH_TEXT_ALL {
            get {
                return ResourceManager.GetString("SEARCH_TEXT_ALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "15 minutes".
        /// </summary>
        internal static string VMD_SEARCH_PART_0001 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "30 minutes".
        /// </summary>
        internal static string VMD_SEARCH_PART_0002 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 hour".
        /// </summary>
        internal static string VMD_SEARCH_PART_0003 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "2 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0004 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "4 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0005 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "8 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0006 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "12 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0007 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "24 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0008 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "48 hours".
        /// </summary>
        internal static string VMD_SEARCH_PART_0009 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level".
        /// </summary>
        internal static string VMD_SEARCH_PART_0010 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level 1".
        /// </summary>
        internal static string VMD_SEARCH_PART_0011 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level 2".
        /// </summary>
        internal static string VMD_SEARCH_PART_0012 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level 3".
        /// </summary>
        internal static string VMD_SEARCH_PART_0013 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level 4".
        /// </summary>
        internal static string VMD_SEARCH_PART_0014 {
            get {
                return ResourceManager.GetString("VMD_SEARCH_PART_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This function cannot be used with the current licence.".
        /// </summary>
        internal static string COM_MSG_TEXT_LICENCE_OUTOFUSE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_LICENCE_OUTOFUSE", resourceCulture);
            }
        }
    }
}
