//------------------------------------------------------------------------------
// Strongly typed access to SettingMessageResource.resx (the embedded resource
// Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource.resources).
//------------------------------------------------------------------------------

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties {
    using System;

    /// <summary>
    ///   The strings of SettingMessageResource.resx, looked up in the current UI culture.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SettingMessageResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SettingMessageResource() {
        }

        /// <summary>
        ///   The ResourceManager of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource", typeof(SettingMessageResource).Assembly);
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
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Up to 2/30 s".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Up to 4/30 s".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Up to 8/30 s".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Up to 16/30 s".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0005 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Up to 32/30 s".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0006 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Constant bit rate".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Variable bit rate".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Best effort".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 (Low)".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "2".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "3".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "4".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "5".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0005 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "6".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0006 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "7".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0007 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "8".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0008 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "9".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0009 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "10".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0010 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "11".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0011 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "12".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0012 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "13".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0013 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0013", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "14".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0014 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "15 (High)".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0015 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "90 degrees".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "180 degrees".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "270 degrees".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Desk".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Auto".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Indoor".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Outdoor".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Fixed shutter".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Auto".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Colour".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Black and white".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Auto (colour when bright)".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "External input".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Auto".
        /// </summary>
        internal static string ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Select a device.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0001 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No device was found on the network.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to register the selected devices?".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Device registration".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Searching for devices...".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0022 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0022", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the device information...".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0023 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0023", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Add offline".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0024 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0024", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Edit".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0025 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0025", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0026 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0026", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "IP address setting".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0027 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0027", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Connected".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0029 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0029", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Checking the connection...".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0030 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0030", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Connection failed".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0031 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0031", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registered".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0032 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0032", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Authentication failed".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0033 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0033", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No answer from the device".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0034 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0034", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Unsupported model".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0035 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0035", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Unsupported version".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0036 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0036", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The maximum number of devices is registered".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0037 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0037", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Already registered".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0038 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0038", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Some devices could not be registered. Check the results.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0039 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0039", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The device settings will be changed. Do you want to continue?".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0040 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0040", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The setting could not be changed because the device did not answer.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0044 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0044", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The connection of registered online devices cannot be checked.".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_ADD_DEVICE_0046 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_ADD_DEVICE_0046", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to change the camera registration?".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_CAMERA_REGISTER_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_CAMERA_REGISTER_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Writing the cameras to the settings failed".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0002 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sending failed".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0003 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No answer from the device".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0004 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Authentication failed".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0005 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Not sent".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0006 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sending stopped".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0007 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Unsupported model".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0008 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Fail-over standby recorder: not set".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0009 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Settings that must not change after registration have been changed. Register ...".
        /// </summary>
        internal static string ADVANCED_SETTING_INNER_SEND_CONFIG_0010 {
            get {
                return ResourceManager.GetString("ADVANCED_SETTING_INNER_SEND_CONFIG_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Some data could not be loaded:".
        /// </summary>
        internal static string BACKUP_LOAD_ERROR_0001 {
            get {
                return ResourceManager.GetString("BACKUP_LOAD_ERROR_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Changing to four-stream mode restarts the camera. Do you want to continue?".
        /// </summary>
        internal static string CAMERA_ADVANCED_SETTING_WINDOW_CHANGE_FOURSTREAMMODE {
            get {
                return ResourceManager.GetString("CAMERA_ADVANCED_SETTING_WINDOW_CHANGE_FOURSTREAMMODE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Set".
        /// </summary>
        public static string COM_BTN_SET {
            get {
                return ResourceManager.GetString("COM_BTN_SET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the data".
        /// </summary>
        internal static string COM_CTL_GETTING_DATA {
            get {
                return ResourceManager.GetString("COM_CTL_GETTING_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the data...".
        /// </summary>
        internal static string COM_CTL_PROGRESS_GETTING_DATA {
            get {
                return ResourceManager.GetString("COM_CTL_PROGRESS_GETTING_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saving the data...".
        /// </summary>
        internal static string COM_CTL_PROGRESS_SAVING_DATA {
            get {
                return ResourceManager.GetString("COM_CTL_PROGRESS_SAVING_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Confirmation".
        /// </summary>
        internal static string COM_MSG_CAPTION_CONFIRM {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_CONFIRM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Duplicate".
        /// </summary>
        internal static string COM_MSG_CAPTION_DUPLICATION {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_DUPLICATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Completed".
        /// </summary>
        internal static string COM_MSG_CAPTION_GETTING_COMPLETE {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_GETTING_COMPLETE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete".
        /// </summary>
        internal static string COM_MSG_CAPTION_GETTING_DELETE {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_GETTING_DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Error".
        /// </summary>
        internal static string COM_MSG_CAPTION_GETTING_ERROR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_GETTING_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stopped".
        /// </summary>
        internal static string COM_MSG_CAPTION_GETTING_STOP {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_GETTING_STOP", resourceCulture);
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
        ///   Looks up "File read error".
        /// </summary>
        internal static string COM_MSG_CAPTION_LOAD_FILE_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_LOAD_FILE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Sound file error".
        /// </summary>
        internal static string COM_MSG_CAPTION_MUSIC_ERROR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_MUSIC_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Delete the licence key".
        /// </summary>
        internal static string COM_MSG_CAPTION_REGISTKEY_DELETE_CONFIRMATION {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_REGISTKEY_DELETE_CONFIRMATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Licence key registration".
        /// </summary>
        internal static string COM_MSG_CAPTION_REGISTKEY_ENTRY {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_REGISTKEY_ENTRY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Register the licence key".
        /// </summary>
        internal static string COM_MSG_CAPTION_REGISTKEY_ENTRY_CONFIRMATION1 {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_REGISTKEY_ENTRY_CONFIRMATION1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Licence key error".
        /// </summary>
        internal static string COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registration limit".
        /// </summary>
        internal static string COM_MSG_CAPTION_REGIST_OVER {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_REGIST_OVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save".
        /// </summary>
        internal static string COM_MSG_CAPTION_SAVE {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SAVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Save error".
        /// </summary>
        internal static string COM_MSG_CAPTION_SAVE_ERROR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SAVE_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "File save error".
        /// </summary>
        internal static string COM_MSG_CAPTION_SAVE_FILE_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SAVE_FILE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Service error".
        /// </summary>
        internal static string COM_MSG_CAPTION_SERVICE_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SERVICE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Setting".
        /// </summary>
        internal static string COM_MSG_CAPTION_SET {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Setting error".
        /// </summary>
        internal static string COM_MSG_CAPTION_SETTING_ERROR {
            get {
                return ResourceManager.GetString("COM_MSG_CAPTION_SETTING_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The linkage data could not be registered.".
        /// </summary>
        internal static string COM_MSG_GROUP_LINKAGE_REG_DATA_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_GROUP_LINKAGE_REG_DATA_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to update the linkage settings?".
        /// </summary>
        internal static string COM_MSG_GROUP_LINKAGE_UPD_DIALOG {
            get {
                return ResourceManager.GetString("COM_MSG_GROUP_LINKAGE_UPD_DIALOG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to start getting the information from the device?".
        /// </summary>
        internal static string COM_MSG_TEXT_BEGINE_GETTING_INFO {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_BEGINE_GETTING_INFO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The audio setting has been changed.".
        /// </summary>
        internal static string COM_MSG_TEXT_CHANGED_AUDIO {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_CHANGED_AUDIO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The model of the device has changed. Do you want to delete the registered dev...".
        /// </summary>
        internal static string COM_MSG_TEXT_CHANGED_CATALOG {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_CHANGED_CATALOG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The display has been changed. It takes effect from the next operation.".
        /// </summary>
        internal static string COM_MSG_TEXT_CHG_DISPLAY_INFO {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_CHG_DISPLAY_INFO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Are you sure you want to delete it?".
        /// </summary>
        internal static string COM_MSG_TEXT_DELETE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "It is already registered.".
        /// </summary>
        internal static string COM_MSG_TEXT_DUPLICATION {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_DUPLICATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Face matching servers of different types cannot be set for the same camera.".
        /// </summary>
        internal static string COM_MSG_TEXT_FACESERVER_COLLISION {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FACESERVER_COLLISION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Only one server in mode A can be registered under the same server.".
        /// </summary>
        internal static string COM_MSG_TEXT_FACESERVER_COLLISION_AMODE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FACESERVER_COLLISION_AMODE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Only one server in mode B can be registered under the same server.".
        /// </summary>
        internal static string COM_MSG_TEXT_FACESERVER_COLLISION_BMODE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FACESERVER_COLLISION_BMODE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The sound file was not found.".
        /// </summary>
        internal static string COM_MSG_TEXT_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FILE_NOT_FOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file path is too long.".
        /// </summary>
        internal static string COM_MSG_TEXT_FILE_PASS_ERROR {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FILE_PASS_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The face matching server refused the user name or password.".
        /// </summary>
        internal static string COM_MSG_TEXT_FMSERVER_AUTHENTICATION_FAILED {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_FMSERVER_AUTHENTICATION_FAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the information was cancelled.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_CANCELLED {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_CANCELLED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The information has been obtained.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_COMPLETE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_COMPLETE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The information could not be obtained.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The device did not answer at this address.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_APPARATUS {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_APPARATUS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The decoder did not answer at this address.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_DECODER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_DECODER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The face matching server did not answer at this address.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_FMSERVER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_FMSERVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The device refused the user name or password.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Unsupported authentication type".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION_TYPE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION_TYPE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The recording terminal information could not be obtained.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Check the settings of the server.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This decoder version is not supported.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_DECODER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_DECODER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This face matching server version is not supported.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_FMSERVER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_FMSERVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The server settings could not be obtained.".
        /// </summary>
        internal static string COM_MSG_TEXT_GETTING_FAILED_SERVERSETTING {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_GETTING_FAILED_SERVERSETTING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to initialise the settings?".
        /// </summary>
        internal static string COM_MSG_TEXT_INITIALIZE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_INITIALIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the application log?".
        /// </summary>
        internal static string COM_MSG_TEXT_INIT_APLOG {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_INIT_APLOG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to initialise the timeline information?".
        /// </summary>
        internal static string COM_MSG_TEXT_INIT_TIMELINE_INFO {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_INIT_TIMELINE_INFO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The sound file format is not supported.".
        /// </summary>
        internal static string COM_MSG_TEXT_INVALID_FORMAT {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_INVALID_FORMAT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to load the settings?".
        /// </summary>
        internal static string COM_MSG_TEXT_LOAD {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_LOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to load the master database?".
        /// </summary>
        internal static string COM_MSG_TEXT_MASTER_LOAD {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_MASTER_LOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to save the master database?".
        /// </summary>
        internal static string COM_MSG_TEXT_MASTER_SAVE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_MASTER_SAVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file could not be read.".
        /// </summary>
        internal static string COM_MSG_TEXT_NOT_READ {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_NOT_READ", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "It has not been set.".
        /// </summary>
        internal static string COM_MSG_TEXT_NOT_SET {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_NOT_SET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The image source is not set.".
        /// </summary>
        internal static string COM_MSG_TEXT_NOT_SET_GETTARGET {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_NOT_SET_GETTARGET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The order is not set.".
        /// </summary>
        internal static string COM_MSG_TEXT_NO_ORDER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_NO_ORDER", resourceCulture);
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
        ///   Looks up "The input is not valid.".
        /// </summary>
        internal static string COM_MSG_TEXT_OUTOFUSE_0001 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_OUTOFUSE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file already exists. Do you want to overwrite it?".
        /// </summary>
        internal static string COM_MSG_TEXT_OVER_WRITE {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_OVER_WRITE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the licence key?".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DELETE_CONFIRMATION {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DELETE_CONFIRMATION", resourceCulture);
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
        ///   Looks up "Do you want to delete it?".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "China".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_CHINA {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_CHINA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This licence key is for another region:".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_ERR1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_ERR1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up " This program is for:".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_ERR2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_ERR2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Europe".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_EU {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_EU", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Japan".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_JAPAN {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_JAPAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "United States".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_DEST_USA {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_DEST_USA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The licence key has been registered.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Restart the program to use it.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to register this licence key?".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Licence key:".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Function:".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION3 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "A registered key cannot be moved to another PC.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION4 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to update the licence key?".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION5 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The licence key could not be added.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_INPUT_ADDERROR {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_INPUT_ADDERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The licence key is not valid.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Check the key and enter it again.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2 {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This licence key is not for the registered equipment.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This licence key can only be used with a specific recorder.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_ONLY_FOR_ASR500_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_ONLY_FOR_ASR500_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "This licence key is for another product version.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGISTKEY_PRODUCT_VERSION_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGISTKEY_PRODUCT_VERSION_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No more can be registered.".
        /// </summary>
        internal static string COM_MSG_TEXT_REGIST_OVER {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_REGIST_OVER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The settings have been saved. They take effect after the program restarts.".
        /// </summary>
        internal static string COM_MSG_TEXT_SAVED_AND_RESTART {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_SAVED_AND_RESTART", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file could not be saved. Check the access rights of the folder.".
        /// </summary>
        internal static string COM_MSG_TEXT_SAVE_FAILED {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_SAVE_FAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The service could not be reached.".
        /// </summary>
        internal static string COM_MSG_TEXT_SERVICE_ERR {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_SERVICE_ERR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Starting the service...".
        /// </summary>
        internal static string COM_MSG_TEXT_SERVICE_START {
            get {
                return ResourceManager.GetString("COM_MSG_TEXT_SERVICE_START", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saved".
        /// </summary>
        internal static string COM_MSG_TITLE_SAVED_AND_RESTART {
            get {
                return ResourceManager.GetString("COM_MSG_TITLE_SAVED_AND_RESTART", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The object detection on the PC cannot be used with this setting.".
        /// </summary>
        internal static string COM_MSG_WARNING_PCMOR_FUNCTION {
            get {
                return ResourceManager.GetString("COM_MSG_WARNING_PCMOR_FUNCTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Warning".
        /// </summary>
        internal static string COM_MSG_WARNING_TITLE {
            get {
                return ResourceManager.GetString("COM_MSG_WARNING_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The setting could not be sent to the device.".
        /// </summary>
        internal static string DEVICE_MNG_EASY_SETTING_0003 {
            get {
                return ResourceManager.GetString("DEVICE_MNG_EASY_SETTING_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recorder".
        /// </summary>
        internal static string EQP_CTL_GETTARGET_1 {
            get {
                return ResourceManager.GetString("EQP_CTL_GETTARGET_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera".
        /// </summary>
        internal static string EQP_CTL_GETTARGET_20 {
            get {
                return ResourceManager.GetString("EQP_CTL_GETTARGET_20", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Unknown model".
        /// </summary>
        internal static string EQP_CTL_MAIN_NO_CATALOG_NAME {
            get {
                return ResourceManager.GetString("EQP_CTL_MAIN_NO_CATALOG_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Normal".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_0 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Full 180 degrees".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_1 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Duct top".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_10 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Dome".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_11 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_11", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_12 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_12", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_16 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_16", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Half dome".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_17 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_17", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Zoom".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_19 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_19", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Zoom (coaxial)".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_199 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_199", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Zoom (RS-485)".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_200 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_200", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Compact duct top".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_23 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_23", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Duct top (full view)".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_24 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_24", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling (full view)".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_25 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_25", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling 180 degrees".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_3 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall half dome".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_30 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_30", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall (full view)".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_31 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_31", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Ceiling half dome".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_32 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_32", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Wall 180 degrees".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_4 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Full view".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_5 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Focus".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_7 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_7", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_8 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_8", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Desktop".
        /// </summary>
        internal static string EQP_CTL_PANTILTTYPE_9 {
            get {
                return ResourceManager.GetString("EQP_CTL_PANTILTTYPE_9", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up " minutes".
        /// </summary>
        internal static string EQP_CTL_PC_MOR_LERAN_UNIT_TITLE {
            get {
                return ResourceManager.GetString("EQP_CTL_PC_MOR_LERAN_UNIT_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Full (camera default)".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_1 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "640 x 480 (VGA)".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_10 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1280 x 960".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_15 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_15", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1920 x 1080".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_16 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_16", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "160 x 120".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_19 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_19", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "400 x 300".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_20 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_20", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1600 x 1200".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_21 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_21", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "2048 x 1536".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_5 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "800 x 600".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_6 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_6", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "320 x 240 (QVGA)".
        /// </summary>
        internal static string EQP_CTL_RESOLUTIONTYPE_8 {
            get {
                return ResourceManager.GetString("EQP_CTL_RESOLUTIONTYPE_8", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Single stream".
        /// </summary>
        internal static string EQP_CTL_STREAM_MODE_1 {
            get {
                return ResourceManager.GetString("EQP_CTL_STREAM_MODE_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Dual stream".
        /// </summary>
        internal static string EQP_CTL_STREAM_MODE_2 {
            get {
                return ResourceManager.GetString("EQP_CTL_STREAM_MODE_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Triple stream".
        /// </summary>
        internal static string EQP_CTL_STREAM_MODE_3 {
            get {
                return ResourceManager.GetString("EQP_CTL_STREAM_MODE_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Quad stream".
        /// </summary>
        internal static string EQP_CTL_STREAM_MODE_4 {
            get {
                return ResourceManager.GetString("EQP_CTL_STREAM_MODE_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Quad stream (high resolution)".
        /// </summary>
        internal static string EQP_CTL_STREAM_MODE_5 {
            get {
                return ResourceManager.GetString("EQP_CTL_STREAM_MODE_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The program is not installed correctly. Install it again.".
        /// </summary>
        internal static string ERR_MSG_REINSTALL {
            get {
                return ResourceManager.GetString("ERR_MSG_REINSTALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "None".
        /// </summary>
        internal static string EVT_CTL_AUDIO_TYPE_0 {
            get {
                return ResourceManager.GetString("EVT_CTL_AUDIO_TYPE_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Once".
        /// </summary>
        internal static string EVT_CTL_AUDIO_TYPE_1 {
            get {
                return ResourceManager.GetString("EVT_CTL_AUDIO_TYPE_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Repeated".
        /// </summary>
        internal static string EVT_CTL_AUDIO_TYPE_2 {
            get {
                return ResourceManager.GetString("EVT_CTL_AUDIO_TYPE_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Show errors".
        /// </summary>
        public static string EVT_CTL_ERROR_DISPLAY {
            get {
                return ResourceManager.GetString("EVT_CTL_ERROR_DISPLAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Error sound".
        /// </summary>
        public static string EVT_CTL_ERROR_SOUND {
            get {
                return ResourceManager.GetString("EVT_CTL_ERROR_SOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter the name of the external connection.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0001 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The name is already in use.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0002 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter a valid IP address.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0003 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Enter a valid port number.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0004 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to delete the external connection?".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0005 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Select the folder of the access log.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0006 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No more external connections can be registered.".
        /// </summary>
        internal static string EXTERNAL_SETTING_MESSAGE_0007 {
            get {
                return ResourceManager.GetString("EXTERNAL_SETTING_MESSAGE_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "New group".
        /// </summary>
        internal static string GROUP_SETTING_0001 {
            get {
                return ResourceManager.GetString("GROUP_SETTING_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The IP address could not be set.".
        /// </summary>
        internal static string IP_EASY_SETTING_DIALOG_0001 {
            get {
                return ResourceManager.GetString("IP_EASY_SETTING_DIALOG_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Select a map.".
        /// </summary>
        internal static string MAP_SETTING_0001 {
            get {
                return ResourceManager.GetString("MAP_SETTING_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Image files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.jpeg;*.png".
        /// </summary>
        internal static string MAP_SETTING_0002 {
            get {
                return ResourceManager.GetString("MAP_SETTING_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Map image files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.jpeg;*.png".
        /// </summary>
        internal static string MAP_SETTING_0003 {
            get {
                return ResourceManager.GetString("MAP_SETTING_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The map image could not be saved.".
        /// </summary>
        internal static string MAP_SETTING_0004 {
            get {
                return ResourceManager.GetString("MAP_SETTING_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The map image could not be read.".
        /// </summary>
        internal static string MAP_SETTING_0005 {
            get {
                return ResourceManager.GetString("MAP_SETTING_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The login ID (@UUUU) has been deleted, so it was disabled.".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_CHG_LOGINID {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_CHG_LOGINID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: recorder @AAAA (@BBBB), camera @XXXX (@YYYY), group @GGGG, map @MMMM".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_CHG_TARGET {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_CHG_TARGET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: camera @XXXX (@YYYY)".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_CAMERA {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_CAMERA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: group @GGGG".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_GROUP {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: group @GGGG, camera @XXXX (@YYYY)".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_GROUP_REC {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_GROUP_REC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: map @MMMM".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_MAP {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_MAP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: map @MMMM, camera @XXXX (@YYYY)".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_MAP_REC {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_MAP_REC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Deleted: recorder @AAAA (@BBBB)".
        /// </summary>
        internal static string MNT_CTL_DELETE_LIST_DEL_RECORDER {
            get {
                return ResourceManager.GetString("MNT_CTL_DELETE_LIST_DEL_RECORDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Initialising...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_INITIALIZE {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_INITIALIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Synchronising the database...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_LOAD {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_LOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Loading the master database...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_MASTER_LOAD {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_MASTER_LOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saving the master database...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_MASTER_SAVE {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_MASTER_SAVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saving the database...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_SAVE {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_SAVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Loading the timeline information...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_TL_LOAD {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_TL_LOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saving the timeline information...".
        /// </summary>
        internal static string MNT_CTL_MNG_PROG_TL_SAVE {
            get {
                return ResourceManager.GetString("MNT_CTL_MNG_PROG_TL_SAVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The backup has more devices than this system allows.".
        /// </summary>
        internal static string MNT_CTL_RESULT_DEVICE_NUMBER_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_DEVICE_NUMBER_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The backup is for another product line.".
        /// </summary>
        internal static string MNT_CTL_RESULT_LINEUP_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_LINEUP_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The logs could not be imported.".
        /// </summary>
        internal static string MNT_CTL_RESULT_LOG_IMPORT_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_LOG_IMPORT_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The registry settings could not be restored.".
        /// </summary>
        internal static string MNT_CTL_RESULT_REGISTRY_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_REGISTRY_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The services could not be started.".
        /// </summary>
        internal static string MNT_CTL_RESULT_SERVICE_START_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_SERVICE_START_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The services could not be stopped.".
        /// </summary>
        internal static string MNT_CTL_RESULT_SERVICE_STOP_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_SERVICE_STOP_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The backup was made with another database version.".
        /// </summary>
        internal static string MNT_CTL_RESULT_SQLSERVER_VERSION_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_SQLSERVER_VERSION_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The backup was made with another program version.".
        /// </summary>
        internal static string MNT_CTL_RESULT_VERSION_NG {
            get {
                return ResourceManager.GetString("MNT_CTL_RESULT_VERSION_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stopped".
        /// </summary>
        internal static string MNT_MSG_CAPTION_RESULT_ABORT {
            get {
                return ResourceManager.GetString("MNT_MSG_CAPTION_RESULT_ABORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Failed".
        /// </summary>
        internal static string MNT_MSG_CAPTION_RESULT_NG {
            get {
                return ResourceManager.GetString("MNT_MSG_CAPTION_RESULT_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Completed".
        /// </summary>
        internal static string MNT_MSG_CAPTION_RESULT_OK {
            get {
                return ResourceManager.GetString("MNT_MSG_CAPTION_RESULT_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Setting data".
        /// </summary>
        internal static string MNT_MSG_CAPTION_SETTING_DATA {
            get {
                return ResourceManager.GetString("MNT_MSG_CAPTION_SETTING_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing was stopped.".
        /// </summary>
        internal static string MNT_MSG_TEXT_RESULT_ABORT {
            get {
                return ResourceManager.GetString("MNT_MSG_TEXT_RESULT_ABORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing failed.".
        /// </summary>
        internal static string MNT_MSG_TEXT_RESULT_NG {
            get {
                return ResourceManager.GetString("MNT_MSG_TEXT_RESULT_NG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The processing has completed.".
        /// </summary>
        internal static string MNT_MSG_TEXT_RESULT_OK {
            get {
                return ResourceManager.GetString("MNT_MSG_TEXT_RESULT_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Trial".
        /// </summary>
        internal static string REG_KEY_CATEGORY_DEMO {
            get {
                return ResourceManager.GetString("REG_KEY_CATEGORY_DEMO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Product".
        /// </summary>
        internal static string REG_KEY_CATEGORY_RETAIL {
            get {
                return ResourceManager.GetString("REG_KEY_CATEGORY_RETAIL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Operation software".
        /// </summary>
        internal static string REG_KEY_PRODUCTNO_ASM201 {
            get {
                return ResourceManager.GetString("REG_KEY_PRODUCTNO_ASM201", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Recorder licence".
        /// </summary>
        internal static string REG_KEY_PRODUCTNO_GXD300 {
            get {
                return ResourceManager.GetString("REG_KEY_PRODUCTNO_GXD300", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Heat map".
        /// </summary>
        internal static string REG_KEY_PRODUCTNO_HEATMAP {
            get {
                return ResourceManager.GetString("REG_KEY_PRODUCTNO_HEATMAP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "XX days left".
        /// </summary>
        internal static string REG_KEY_STATE_DAYS {
            get {
                return ResourceManager.GetString("REG_KEY_STATE_DAYS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Expired".
        /// </summary>
        internal static string REG_KEY_STATE_EXPIRATION {
            get {
                return ResourceManager.GetString("REG_KEY_STATE_EXPIRATION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Registered".
        /// </summary>
        internal static string REG_KEY_STATE_REGISTERED {
            get {
                return ResourceManager.GetString("REG_KEY_STATE_REGISTERED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "New folder".
        /// </summary>
        internal static string SETTING_COMMON_0001 {
            get {
                return ResourceManager.GetString("SETTING_COMMON_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Controllers".
        /// </summary>
        internal static string SETTING_CONTENT_0001 {
            get {
                return ResourceManager.GetString("SETTING_CONTENT_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Some devices could not be set. Check the results.".
        /// </summary>
        internal static string SETUP_SETTING_INNER_ADD_DEVICE_0003 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_ADD_DEVICE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Getting the device information...".
        /// </summary>
        internal static string SETUP_SETTING_INNER_ADD_DEVICE_0023 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_ADD_DEVICE_0023", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The file could not be saved.".
        /// </summary>
        internal static string SETUP_SETTING_INNER_ADD_DEVICE_0038 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_ADD_DEVICE_0038", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Saving the device information...".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0001 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Do you want to get the information of the selected devices?".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0002 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The connection was cancelled.".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0003 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Obtained".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0004 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Not obtained".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0005 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "No answer".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0006 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Waiting".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0007 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The information of some devices could not be obtained.".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0008 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Select a device.".
        /// </summary>
        internal static string SETUP_SETTING_INNER_GETINFO_0009 {
            get {
                return ResourceManager.GetString("SETUP_SETTING_INNER_GETINFO_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The Windows version does not support hardware H.265 decoding.".
        /// </summary>
        internal static string SYSTEM_INNER_DRAWING_H265DECODE_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_INNER_DRAWING_H265DECODE_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The graphics hardware does not support H.265 decoding.".
        /// </summary>
        internal static string SYSTEM_INNER_DRAWING_H265DECODE_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_INNER_DRAWING_H265DECODE_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hardware H.265 decoding is enabled. It takes effect after the program restarts.".
        /// </summary>
        internal static string SYSTEM_INNER_DRAWING_H265DECODE_0003 {
            get {
                return ResourceManager.GetString("SYSTEM_INNER_DRAWING_H265DECODE_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Hardware H.265 decoding cannot be used on this PC:".
        /// </summary>
        internal static string SYSTEM_INNER_DRAWING_H265DECODE_0004 {
            get {
                return ResourceManager.GetString("SYSTEM_INNER_DRAWING_H265DECODE_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Standard".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Smooth".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "High quality".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0003 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Low load".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0004 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Original".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0005 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Panorama".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0006 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Quad view".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0007 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0008 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0008", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "ON".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0009 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0009", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Auto".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0010 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0010", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 1".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0011 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stream 2".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0012 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0012", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Double panorama".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0014 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0014", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Single view".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0015 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0015", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Decode on the PC".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0016 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0016", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Decode on the camera".
        /// </summary>
        internal static string SYSTEM_SETTING_0002_0017 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0002_0017", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Starting the timeline server...".
        /// </summary>
        internal static string SYSTEM_SETTING_0006_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0006_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Stopping the timeline server...".
        /// </summary>
        internal static string SYSTEM_SETTING_0006_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0006_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Camera title".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top left".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top right".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0003 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom left".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0004 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom right".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0005 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top centre".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0006 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0006", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom centre".
        /// </summary>
        internal static string SYSTEM_SETTING_0008_0007 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_0008_0007", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0000 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0000", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 (Low)".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "2".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "3".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0003 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "4".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0004 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "5 (High)".
        /// </summary>
        internal static string SYSTEM_SETTING_MICSENS_0005 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_MICSENS_0005", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "OFF".
        /// </summary>
        internal static string SYSTEM_SETTING_REFINTR_0000 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_REFINTR_0000", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "1 second".
        /// </summary>
        internal static string SYSTEM_SETTING_REFINTR_0001 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_REFINTR_0001", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "5 seconds".
        /// </summary>
        internal static string SYSTEM_SETTING_REFINTR_0002 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_REFINTR_0002", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "10 seconds".
        /// </summary>
        internal static string SYSTEM_SETTING_REFINTR_0003 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_REFINTR_0003", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "30 seconds".
        /// </summary>
        internal static string SYSTEM_SETTING_REFINTR_0004 {
            get {
                return ResourceManager.GetString("SYSTEM_SETTING_REFINTR_0004", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top left".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_0 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top centre".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_1 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Top right".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_2 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom left".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_3 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom centre".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_4 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Bottom right".
        /// </summary>
        internal static string SYS_CTL_BASIC_TEXT_SET_POSITION_5 {
            get {
                return ResourceManager.GetString("SYS_CTL_BASIC_TEXT_SET_POSITION_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Buzzer".
        /// </summary>
        internal static string UI_EX_DEVICE_LINKAGE_ALARM_TYPE_BUZZER {
            get {
                return ResourceManager.GetString("UI_EX_DEVICE_LINKAGE_ALARM_TYPE_BUZZER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "External device".
        /// </summary>
        internal static string UI_EX_DEVICE_LINKAGE_ALARM_TYPE_EX_DEVICE {
            get {
                return ResourceManager.GetString("UI_EX_DEVICE_LINKAGE_ALARM_TYPE_EX_DEVICE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Group".
        /// </summary>
        internal static string UI_EX_DEVICE_LINKAGE_ALARM_TYPE_GROUP {
            get {
                return ResourceManager.GetString("UI_EX_DEVICE_LINKAGE_ALARM_TYPE_GROUP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "Mail".
        /// </summary>
        internal static string UI_EX_DEVICE_LINKAGE_ALARM_TYPE_MAIL {
            get {
                return ResourceManager.GetString("UI_EX_DEVICE_LINKAGE_ALARM_TYPE_MAIL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "PTZ preset".
        /// </summary>
        internal static string UI_EX_DEVICE_LINKAGE_ALARM_TYPE_PTZ_PRESET {
            get {
                return ResourceManager.GetString("UI_EX_DEVICE_LINKAGE_ALARM_TYPE_PTZ_PRESET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The user who is logged on cannot be deleted.".
        /// </summary>
        internal static string USER_MSG_TEXT_DELETE_LOGON_USER {
            get {
                return ResourceManager.GetString("USER_MSG_TEXT_DELETE_LOGON_USER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up "The password and its confirmation differ.".
        /// </summary>
        internal static string USER_MSG_TEXT_PASSWORD_MISMATCH {
            get {
                return ResourceManager.GetString("USER_MSG_TEXT_PASSWORD_MISMATCH", resourceCulture);
            }
        }
    }
}
