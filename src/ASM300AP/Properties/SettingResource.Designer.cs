//------------------------------------------------------------------------------
// Strongly typed access to SettingResource.resx (the embedded resource
// Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingResource.resources).
//------------------------------------------------------------------------------

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties {
    using System;

    /// <summary>
    ///   The strings of SettingResource.resx, looked up in the current UI culture.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SettingResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SettingResource() {
        }

        /// <summary>
        ///   The ResourceManager of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingResource", typeof(SettingResource).Assembly);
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
        ///   Looks up "Devices that can be registered".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recorders".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Cameras".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Time only".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0015 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "24 hours".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 hour".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "6 hours".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 week".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling: fisheye + panorama + downward + wall panorama".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling: fisheye + (panorama + downward + wall panorama)".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling: fisheye + wall panorama + wall downward + wall fisheye".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling: fisheye + (wall panorama + wall downward + wall fisheye)".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling fisheye (upper) + ceiling fisheye (lower) + ceiling ring (upper) + ce...".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0005 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall fisheye (upper) + wall fisheye (lower) + ceiling + wall downward".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0006 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling fisheye (upper) + ceiling fisheye (lower) + ceiling + wall downward".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0007 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall fisheye (upper) + wall fisheye (lower) + area zoom".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0008 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling fisheye + wall fisheye + ceiling + wall + wall downward".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0009 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Target mode".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0010 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1-channel mode".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0011 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0045 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0045", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0046 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0046", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0048 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0048", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0049 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0049", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Low".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0051 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0051", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Middle".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0052 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0052", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "High".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0053 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0053", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Same as the stream".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0054 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0054", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The recording settings have been changed.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0056 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0056", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recording settings".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SETUP_RECORDING_0057 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SETUP_RECORDING_0057", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sort in ascending order".
        /// </summary>
        internal static string ASCENDING_ORDER_TOOLTIP {
            get {
                return ResourceManager.GetString("ASCENDING_ORDER_TOOLTIP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sort in descending order".
        /// </summary>
        internal static string DESCENDING_ORDER_TOOLTIP {
            get {
                return ResourceManager.GetString("DESCENDING_ORDER_TOOLTIP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to open the device manager? Unsaved settings are discarded.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0001_0001 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0001_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Easy setup".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0004 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Finds the devices on the network and registers them with standard settings.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0005 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Use this when setting up the system for the first time.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0006 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The registered devices are replaced.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0007 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Advanced setup".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0008 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "External devices".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0009 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registers decoders, POS terminals and other external devices.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0010 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Setup".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0012 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registers recorders and cameras one by one.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0013 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Each setting of each device can be changed.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0014 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The registered devices are kept.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0015 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Device settings".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0016 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "External devices".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0017 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registers the devices of other systems.".
        /// </summary>
        internal static string DEVICE_MANAGER_POPUP_0018 {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER_POPUP_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera".
        /// </summary>
        internal static string EQUIPMENT_DIV_CAMERA {
            get {
                return ResourceManager.GetString("EQUIPMENT_DIV_CAMERA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Decoder".
        /// </summary>
        internal static string EQUIPMENT_DIV_DECODER {
            get {
                return ResourceManager.GetString("EQUIPMENT_DIV_DECODER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Encoder".
        /// </summary>
        internal static string EQUIPMENT_DIV_ENCODER {
            get {
                return ResourceManager.GetString("EQUIPMENT_DIV_ENCODER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Microphone".
        /// </summary>
        internal static string EQUIPMENT_DIV_MIC {
            get {
                return ResourceManager.GetString("EQUIPMENT_DIV_MIC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recorder".
        /// </summary>
        internal static string EQUIPMENT_DIV_RECORDER {
            get {
                return ResourceManager.GetString("EQUIPMENT_DIV_RECORDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sending completed.".
        /// </summary>
        internal static string EQUIPMENT_PROGRESS_VIEW_0002 {
            get {
                return ResourceManager.GetString("EQUIPMENT_PROGRESS_VIEW_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "External connection".
        /// </summary>
        internal static string EXTERNAL_SETTING_PART_0002 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_PART_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera".
        /// </summary>
        internal static string GROUP_SETTING_PART_0010 {
            get {
                return ResourceManager.GetString("GROUP_SETTING_PART_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No camera".
        /// </summary>
        internal static string GROUP_SETTING_PART_0019 {
            get {
                return ResourceManager.GetString("GROUP_SETTING_PART_0019", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "New map".
        /// </summary>
        internal static string MAP_SETTING_PART_0018 {
            get {
                return ResourceManager.GetString("MAP_SETTING_PART_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 1".
        /// </summary>
        internal static string SETUP_SETTING_0012 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 2".
        /// </summary>
        internal static string SETUP_SETTING_0013 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 3".
        /// </summary>
        internal static string SETUP_SETTING_0014 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 4".
        /// </summary>
        internal static string SETUP_SETTING_0015 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Settings".
        /// </summary>
        internal static string USER_SETTING_PART_0005 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The settings have been saved.".
        /// </summary>
        internal static string USER_SETTING_PART_0006 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Confirmation".
        /// </summary>
        internal static string USER_SETTING_PART_0007 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Some settings have not been saved. Do you want to discard them?".
        /// </summary>
        internal static string USER_SETTING_PART_0008 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The master database has been changed. Do you want to save it now?".
        /// </summary>
        internal static string USER_SETTING_PART_0009 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The master database has been changed. What do you want to do?".
        /// </summary>
        internal static string USER_SETTING_PART_0010 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save the database and close the settings".
        /// </summary>
        internal static string USER_SETTING_PART_0011 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Close the settings without saving the database".
        /// </summary>
        internal static string USER_SETTING_PART_0012 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do not close".
        /// </summary>
        internal static string USER_SETTING_PART_0013 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The master database has been changed but not saved. What do you want to do be...".
        /// </summary>
        internal static string USER_SETTING_PART_0014 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save the database and close".
        /// </summary>
        internal static string USER_SETTING_PART_0015 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Close without saving the database".
        /// </summary>
        internal static string USER_SETTING_PART_0016 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The master database has been changed but not saved. What do you want to do be...".
        /// </summary>
        internal static string USER_SETTING_PART_0017 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save the database and log off".
        /// </summary>
        internal static string USER_SETTING_PART_0018 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Log off without saving the database".
        /// </summary>
        internal static string USER_SETTING_PART_0019 {
            get {
                return ResourceManager.GetString("USER_SETTING_PART_0019", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Level".
        /// </summary>
        public static string USER_INNER_LEVEL_0001 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "View settings".
        /// </summary>
        public static string USER_INNER_LEVEL_0002 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Alarm reset".
        /// </summary>
        public static string USER_INNER_LEVEL_0003 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Print and still picture".
        /// </summary>
        public static string USER_INNER_LEVEL_0004 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "File conversion".
        /// </summary>
        public static string USER_INNER_LEVEL_0005 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Download / upload".
        /// </summary>
        public static string USER_INNER_LEVEL_0006 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Manual recording start / stop".
        /// </summary>
        public static string USER_INNER_LEVEL_0007 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Playback".
        /// </summary>
        public static string USER_INNER_LEVEL_0008 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Preset registration".
        /// </summary>
        public static string USER_INNER_LEVEL_0009 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "SD / memory card operation".
        /// </summary>
        public static string USER_INNER_LEVEL_0010 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera control".
        /// </summary>
        public static string USER_INNER_LEVEL_0011 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Preset names".
        /// </summary>
        public static string USER_INNER_LEVEL_0012 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "AUX names".
        /// </summary>
        public static string USER_INNER_LEVEL_0013 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Personal data with audio: change and extraction".
        /// </summary>
        public static string USER_INNER_LEVEL_0014 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Audio playback".
        /// </summary>
        public static string USER_INNER_LEVEL_0015 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "View alarm log".
        /// </summary>
        public static string USER_INNER_LEVEL_0016 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete alarm log".
        /// </summary>
        public static string USER_INNER_LEVEL_0017 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "View equipment error log".
        /// </summary>
        public static string USER_INNER_LEVEL_0018 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0018", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "View network error log".
        /// </summary>
        public static string USER_INNER_LEVEL_0019 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0019", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face registration".
        /// </summary>
        public static string USER_INNER_LEVEL_0020 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0020", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face alarm / face search".
        /// </summary>
        public static string USER_INNER_LEVEL_0021 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0021", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete face alarms".
        /// </summary>
        public static string USER_INNER_LEVEL_0022 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0022", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Export face alarms".
        /// </summary>
        public static string USER_INNER_LEVEL_0023 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0023", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face recognition area".
        /// </summary>
        public static string USER_INNER_LEVEL_0024 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0024", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Particular person search".
        /// </summary>
        public static string USER_INNER_LEVEL_0025 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0025", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Particular person search output".
        /// </summary>
        public static string USER_INNER_LEVEL_0026 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0026", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face alarm mail".
        /// </summary>
        public static string USER_INNER_LEVEL_0027 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0027", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Visibility enhancement".
        /// </summary>
        public static string USER_INNER_LEVEL_0028 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0028", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "POS search".
        /// </summary>
        public static string USER_INNER_LEVEL_0029 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0029", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "PC output (MOR)".
        /// </summary>
        public static string USER_INNER_LEVEL_0030 {
            get {
                return ResourceManager.GetString("USER_INNER_LEVEL_0030", resourceCulture);
            }
        }
    }
}
