//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx (the embedded resource
// Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.resources).
//------------------------------------------------------------------------------

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties {
    using System;

    /// <summary>
    ///   The strings of Resources.resx, looked up in the current UI culture.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   The ResourceManager of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up "No operation has been made for a while. You will be logged off in {0} seconds.".
        /// </summary>
        internal static string AUTO_LOGOFF_WINDOW_0001 {
            get {
                return ResourceManager.GetString("AUTO_LOGOFF_WINDOW_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Concurrent licence server settings".
        /// </summary>
        internal static string CAL_0001 {
            get {
                return ResourceManager.GetString("CAL_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Connecting to the concurrent licence server...".
        /// </summary>
        internal static string CAL_0002 {
            get {
                return ResourceManager.GetString("CAL_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No network adapter was found. The concurrent licence server cannot be reached.".
        /// </summary>
        internal static string CAL_0003 {
            get {
                return ResourceManager.GetString("CAL_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The concurrent licence server did not answer.".
        /// </summary>
        internal static string CAL_0004 {
            get {
                return ResourceManager.GetString("CAL_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No licence is free on the concurrent licence server.".
        /// </summary>
        internal static string CAL_0005 {
            get {
                return ResourceManager.GetString("CAL_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The concurrent licence server refused the connection.".
        /// </summary>
        internal static string CAL_0006 {
            get {
                return ResourceManager.GetString("CAL_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registered".
        /// </summary>
        internal static string CAL_0007 {
            get {
                return ResourceManager.GetString("CAL_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The concurrent licence could not be confirmed. The program will restart.".
        /// </summary>
        internal static string CAL_0009 {
            get {
                return ResourceManager.GetString("CAL_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string COMMON_0003 {
            get {
                return ResourceManager.GetString("COMMON_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string COMMON_0004 {
            get {
                return ResourceManager.GetString("COMMON_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Confirmation".
        /// </summary>
        internal static string COMMON_0005 {
            get {
                return ResourceManager.GetString("COMMON_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Information".
        /// </summary>
        internal static string COMMON_0006 {
            get {
                return ResourceManager.GetString("COMMON_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Only an administrator can do this.".
        /// </summary>
        internal static string COMMON_0008 {
            get {
                return ResourceManager.GetString("COMMON_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Warning".
        /// </summary>
        internal static string COMMON_0009 {
            get {
                return ResourceManager.GetString("COMMON_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Duplicate".
        /// </summary>
        internal static string COMMON_0010 {
            get {
                return ResourceManager.GetString("COMMON_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Input error".
        /// </summary>
        internal static string COMMON_0011 {
            get {
                return ResourceManager.GetString("COMMON_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Warning".
        /// </summary>
        internal static string COMMON_0012 {
            get {
                return ResourceManager.GetString("COMMON_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The operation failed.".
        /// </summary>
        internal static string COMMON_0013 {
            get {
                return ResourceManager.GetString("COMMON_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Error".
        /// </summary>
        internal static string COMMON_0014 {
            get {
                return ResourceManager.GetString("COMMON_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Another PC is saving the master database. Try again later.".
        /// </summary>
        internal static string COMMON_0015 {
            get {
                return ResourceManager.GetString("COMMON_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The shared folder could not be reached. Check the network.".
        /// </summary>
        internal static string COMMON_0016 {
            get {
                return ResourceManager.GetString("COMMON_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The download queue is full. The download was not queued.".
        /// </summary>
        internal static string DOWNLOAD_0001 {
            get {
                return ResourceManager.GetString("DOWNLOAD_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The trial licence has expired. The program will close.".
        /// </summary>
        internal static string EXPIRATION_0001 {
            get {
                return ResourceManager.GetString("EXPIRATION_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "--".
        /// </summary>
        internal static string EX_DEVICE_DECORDER_REGIST_WINDOW_0013 {
            get {
                return ResourceManager.GetString("EX_DEVICE_DECORDER_REGIST_WINDOW_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registration".
        /// </summary>
        internal static string FACE_DEVICE_REGIST_WINDOW_0017 {
            get {
                return ResourceManager.GetString("FACE_DEVICE_REGIST_WINDOW_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Matching".
        /// </summary>
        internal static string FACE_DEVICE_REGIST_WINDOW_0018 {
            get {
                return ResourceManager.GetString("FACE_DEVICE_REGIST_WINDOW_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Alarm log".
        /// </summary>
        public static string OPERATION_CONTENT_ALARMLOG {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_ALARMLOG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Device".
        /// </summary>
        public static string OPERATION_CONTENT_DEVICE {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_DEVICE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Download".
        /// </summary>
        public static string OPERATION_CONTENT_DOWNLOAD {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_DOWNLOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Group".
        /// </summary>
        public static string OPERATION_CONTENT_GROUP {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hardware error".
        /// </summary>
        public static string OPERATION_CONTENT_HARDWARE_ERROR {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_HARDWARE_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Show the panel".
        /// </summary>
        internal static string OPERATION_CONTENT_MAXIMIZE {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_MAXIMIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hide the panel".
        /// </summary>
        internal static string OPERATION_CONTENT_MINIMIZE {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_MINIMIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Network error".
        /// </summary>
        public static string OPERATION_CONTENT_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_NETWORK_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Quick play".
        /// </summary>
        public static string OPERATION_CONTENT_QUICKPLAY {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_QUICKPLAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Search".
        /// </summary>
        public static string OPERATION_CONTENT_SEARCH {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_SEARCH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sequence".
        /// </summary>
        public static string OPERATION_CONTENT_SEQUENCE {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_SEQUENCE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the data...".
        /// </summary>
        internal static string REPORTING_MESSAGE_0001 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "These reporting tables could not be read:".
        /// </summary>
        internal static string REPORTING_MESSAGE_0002 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The reporting tables of the priority folder were not found; the standard tables are used.".
        /// </summary>
        internal static string REPORTING_MESSAGE_0003 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleting the logs...".
        /// </summary>
        internal static string REPORTING_MESSAGE_0004 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete logs".
        /// </summary>
        internal static string REPORTING_MESSAGE_0005 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bitmap image".
        /// </summary>
        internal static string REPORTING_MESSAGE_0006 {
            get {
                return ResourceManager.GetString("REPORTING_MESSAGE_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The reporting settings of the backup differ from the current ones. Do you wan...".
        /// </summary>
        internal static string REPORTING_SETTING_MESSAGE_0001 {
            get {
                return ResourceManager.GetString("REPORTING_SETTING_MESSAGE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to load the reporting settings as well?".
        /// </summary>
        internal static string REPORTING_SETTING_MESSAGE_0002 {
            get {
                return ResourceManager.GetString("REPORTING_SETTING_MESSAGE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The reporting settings file could not be read:".
        /// </summary>
        internal static string REPORTING_SETTING_MESSAGE_0003 {
            get {
                return ResourceManager.GetString("REPORTING_SETTING_MESSAGE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Live monitor".
        /// </summary>
        internal static string TAB_LIVE_0001 {
            get {
                return ResourceManager.GetString("TAB_LIVE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Search".
        /// </summary>
        public static string TAB_OPE_0002_0005_0002 {
            get {
                return ResourceManager.GetString("TAB_OPE_0002_0005_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The drawing mode takes effect after the program restarts.".
        /// </summary>
        internal static string TAB_SET_0002_0002_001 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The Windows version is too old.".
        /// </summary>
        internal static string TAB_SET_0002_0002_004 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The operating system is not 64-bit.".
        /// </summary>
        internal static string TAB_SET_0002_0002_005 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The PC does not have enough memory.".
        /// </summary>
        internal static string TAB_SET_0002_0002_006 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hardware decoding is not available on this PC.".
        /// </summary>
        internal static string TAB_SET_0002_0002_007 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The enhanced drawing mode can be used on this PC.".
        /// </summary>
        internal static string TAB_SET_0002_0002_008 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Drawing mode".
        /// </summary>
        internal static string TAB_SET_0002_0002_009 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The enhanced drawing mode cannot be used on this PC:".
        /// </summary>
        internal static string TAB_SET_0002_0002_010 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0002_010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter a value.".
        /// </summary>
        internal static string TAB_SET_0002_0005_001 {
            get {
                return ResourceManager.GetString("TAB_SET_0002_0005_001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to get the settings from the device?".
        /// </summary>
        internal static string TAB_SET_0003_0003_0001 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing of the target was stopped.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0002 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stopped".
        /// </summary>
        internal static string TAB_SET_0003_0003_0003 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The device catalog was processed successfully.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0006 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Completed".
        /// </summary>
        internal static string TAB_SET_0003_0003_0007 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Error".
        /// </summary>
        internal static string TAB_SET_0003_0003_0009 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing failed because the versions differ.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0011 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter the user name and password of the device.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0014 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The other system could not be reached.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0016 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Authentication failed.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0017 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The device information could not be obtained.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0018 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The settings could not be obtained from the device.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0019 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0019", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing failed because the settings do not match.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0020 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0020", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This model is not in the device catalog.".
        /// </summary>
        internal static string TAB_SET_0003_0003_0021 {
            get {
                return ResourceManager.GetString("TAB_SET_0003_0003_0021", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The name is already in use.".
        /// </summary>
        internal static string TAB_SET_0005_0001 {
            get {
                return ResourceManager.GetString("TAB_SET_0005_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The group is used by alarm linkage or the system settings. Do you want to del...".
        /// </summary>
        internal static string TAB_SET_0005_0002 {
            get {
                return ResourceManager.GetString("TAB_SET_0005_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the group?".
        /// </summary>
        internal static string TAB_SET_0005_0003 {
            get {
                return ResourceManager.GetString("TAB_SET_0005_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "A newer version of the program ({0}) is on the server. This PC runs version {...".
        /// </summary>
        internal static string UPDATE_CHECK_0001 {
            get {
                return ResourceManager.GetString("UPDATE_CHECK_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wiper high".
        /// </summary>
        public static string OPERATION_CONTENT_WIPER_HIGH {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_WIPER_HIGH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wiper low".
        /// </summary>
        public static string OPERATION_CONTENT_WIPER_LOW {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_WIPER_LOW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wiper interval".
        /// </summary>
        public static string OPERATION_CONTENT_WIPER_INT {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_WIPER_INT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wiper preset".
        /// </summary>
        public static string OPERATION_CONTENT_WIPER_PRESET {
            get {
                return ResourceManager.GetString("OPERATION_CONTENT_WIPER_PRESET", resourceCulture);
            }
        }
    }
}
