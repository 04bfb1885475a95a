/*
 * Builds the option lists for the device setting screens. Each public static method creates a new
 * DataTable with a string "Text" column for the shown label and an int "Value" column for the
 * stored setting, fills it with fixed rows and returns it. Most labels come from the
 * SettingMessageResource and SettingResource classes; the client bit-rate lists use literal
 * strings instead. The methods share no state, so they can be called in any order and each caller
 * owns the table it receives. Two methods take a flag that drops one row. The image rotation
 * method also queries CameraSettingManager and may rewrite the caller's selected value so that it
 * matches one of the rows it returns.
 */
using System.Data;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// This class provides the "Device Setting" option with some table data.
    /// </summary>
    public static partial class DeviceSettingAssistant
    {
        #region Common

        /// <summary>
        /// The option "Stream2MaxBitRate"
        /// </summary>
        public static DataTable CreateStream2MaxBitRateItems()
        {
            // Every table in this class is built the same way, with "Text" added before "Value",
            // so the label is column 0 and the value is column 1. Callers that bind by these
            // column names depend on every method keeping them identical.
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Values run 0, 1, 2 in row order. The Stream3 and Stream4 methods below add the same
            // three label and value pairs, so a change meant for all streams has to be made in
            // each copy.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003, 2);

            return items;
        }
        
        /// <summary>
        /// The option "Stream2ControlPeriod"
        /// </summary>
        public static DataTable CreateStream2ControlPeriodItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Rows are in ascending Value order (1, 6, 24, 168), but the resource names are not in
            // numeric order: the label ending 0016 is paired with 24 and added after 0018. What
            // matters is that each label and value stay on the same row, because the display order
            // is simply the order in which rows are added.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017, 1);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018, 6);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016, 24);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019, 168);

            return items;
        }
        
        /// <summary>
        /// The option "Stream2ClientMaxBitRate"
        /// </summary>
        public static DataTable CreateStream2ClientMaxBitRateItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // The Value is the number written in the label; for example "1536kbps*" stores 1536.
            // The 17 rows rise from 64 to 16384 in ascending order. These labels are literals and
            // are not looked up in the resource classes as the other lists are.
            items.Rows.Add("64kbps*", 64);
            items.Rows.Add("128kbps*", 128);
            items.Rows.Add("256kbps*", 256);
            items.Rows.Add("384kbps*", 384);
            items.Rows.Add("512kbps*", 512);
            items.Rows.Add("768kbps*", 768);
            items.Rows.Add("1024kbps*", 1024);
            items.Rows.Add("1536kbps*", 1536);
            items.Rows.Add("2048kbps*", 2048);
            items.Rows.Add("3072kbps*", 3072);
            items.Rows.Add("4096kbps*", 4096);
            items.Rows.Add("6144kbps*", 6144);
            items.Rows.Add("8192kbps*", 8192);
            items.Rows.Add("10240kbps*", 10240);
            items.Rows.Add("12288kbps*", 12288);
            items.Rows.Add("14336kbps*", 14336);
            items.Rows.Add("16384kbps*", 16384);

            return items;
        }

        /// <summary>
        /// Builds the streaming mode list for stream 3 with values 0 to 4 in row order. When
        /// isNonAdvancedVariableBitRate is true, the row with value 3 is left out and the table
        /// holds 0, 1, 2, 4. A caller must then find a setting by its Value, not by its row index,
        /// because value 4 sits at index 3.
        /// </summary>
        public static DataTable CreateStreamingMode3Items(bool isNonAdvancedVariableBitRate)
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004, 2);
            // The test is negated: passing false keeps the extra row and passing true removes it.
            if (!isNonAdvancedVariableBitRate)
            {
                // Value 3 is added between 2 and 4, so the rows stay in ascending value order even
                // though its label resource is the one numbered 0001.
                items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001, 3);
            }
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005, 4);

            return items;
        }
        
        /// <summary>
        /// The option "Stream3MaxBitRate"
        /// </summary>
        public static DataTable CreateStream3MaxBitRateItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // This uses the same labels and values 0, 1, 2 as the Stream2 list. Each call makes a
            // separate instance, so editing one stream's table does not affect another.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003, 2);

            return items;
        }
        
        /// <summary>
        /// The option "Stream3ControlPeriod"
        /// </summary>
        public static DataTable CreateStream3ControlPeriodItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // These are the same four pairs as the Stream2 control period list, again ordered by
            // Value and not by resource number.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017, 1);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018, 6);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016, 24);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019, 168);

            return items;
        }
        
        /// <summary>
        /// The option "Stream3ClientMaxBitRate"
        /// </summary>
        public static DataTable CreateStream3ClientMaxBitRateItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // The rows are identical to the Stream2 client bit-rate rows: 17 entries from 64 to
            // 16384, each value matching the number in its label.
            items.Rows.Add("64kbps*", 64);
            items.Rows.Add("128kbps*", 128);
            items.Rows.Add("256kbps*", 256);
            items.Rows.Add("384kbps*", 384);
            items.Rows.Add("512kbps*", 512);
            items.Rows.Add("768kbps*", 768);
            items.Rows.Add("1024kbps*", 1024);
            items.Rows.Add("1536kbps*", 1536);
            items.Rows.Add("2048kbps*", 2048);
            items.Rows.Add("3072kbps*", 3072);
            items.Rows.Add("4096kbps*", 4096);
            items.Rows.Add("6144kbps*", 6144);
            items.Rows.Add("8192kbps*", 8192);
            items.Rows.Add("10240kbps*", 10240);
            items.Rows.Add("12288kbps*", 12288);
            items.Rows.Add("14336kbps*", 14336);
            items.Rows.Add("16384kbps*", 16384);

            return items;
        }

        /// <summary>
        /// Works the same way as CreateStreamingMode3Items, for stream 4. With the flag true the
        /// table holds values 0, 1, 2, 4; with it false it holds 0 to 4.
        /// </summary>
        public static DataTable CreateStreamingMode4Items(bool isNonAdvancedVariableBitRate)
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004, 2);
            if (!isNonAdvancedVariableBitRate)
            {
                items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001, 3);
            }
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005, 4);

            return items;
        }
        
        /// <summary>
        /// The option "Stream4MaxBitRate"
        /// </summary>
        public static DataTable CreateStream4MaxBitRateItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // This uses the same three pairs, values 0 to 2, as the Stream2 and Stream3 max
            // bit-rate lists.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003, 2);

            return items;
        }
        
        /// <summary>
        /// The option "Stream4ControlPeriod"
        /// </summary>
        public static DataTable CreateStream4ControlPeriodItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // These are the same four pairs (1, 6, 24, 168) as the other control period lists.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017, 1);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018, 6);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016, 24);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019, 168);

            return items;
        }
        
        /// <summary>
        /// The option "Stream4ClientMaxBitRate"
        /// </summary>
        public static DataTable CreateStream4ClientMaxBitRateItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // These are the same 17 literal label and value pairs as the other client bit-rate
            // lists.
            items.Rows.Add("64kbps*", 64);
            items.Rows.Add("128kbps*", 128);
            items.Rows.Add("256kbps*", 256);
            items.Rows.Add("384kbps*", 384);
            items.Rows.Add("512kbps*", 512);
            items.Rows.Add("768kbps*", 768);
            items.Rows.Add("1024kbps*", 1024);
            items.Rows.Add("1536kbps*", 1536);
            items.Rows.Add("2048kbps*", 2048);
            items.Rows.Add("3072kbps*", 3072);
            items.Rows.Add("4096kbps*", 4096);
            items.Rows.Add("6144kbps*", 6144);
            items.Rows.Add("8192kbps*", 8192);
            items.Rows.Add("10240kbps*", 10240);
            items.Rows.Add("12288kbps*", 12288);
            items.Rows.Add("14336kbps*", 14336);
            items.Rows.Add("16384kbps*", 16384);

            return items;
        }

        /// <summary>
        /// The option "RefreshInterval"
        /// </summary>
        public static DataTable CreateRefreshIntervalItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Five rows hold values 0 to 4, and each value equals the suffix of its label
            // resource. Here row index and value happen to coincide.
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_REFINTR_0000, 0);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_REFINTR_0001, 1);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_REFINTR_0002, 2);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_REFINTR_0003, 3);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_REFINTR_0004, 4);

            return items;
        }

        /// <summary>
        /// The option "InstallationMethod"
        /// </summary>
        public static DataTable CreateInstallationMethodItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Three rows hold values 0 to 2 in order; the blank lines between them have no effect.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0001, 0);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0002, 1);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_INSTALLATION_0003, 2);

            return items;
        }

        /// <summary>
        /// The Option "Image Rotation"
        /// </summary>
        public static DataTable CreateImageRotationItems(int resolutionID, ref int selectedValue)
        {
            // Returns the rotation choices that fit the given resolution. It also adjusts
            // selectedValue in place, so the caller's current choice ends up as one of the
            // returned values.
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // The resolution is looked up through the CameraSettingManager singleton. If that
            // lookup returns null, no rows are added and selectedValue is left unchanged, so the
            // caller gets an empty two-column table.
            resolution resolutionDetail = CameraSettingManager.Instance.GetResolutionByID(resolutionID);
            if (resolutionDetail != null)
            {
                // A width at least as large as the height, including a square resolution, offers 0
                // and 180. Only a resolution that is strictly taller than it is wide offers 90 and
                // 270.
                if (resolutionDetail.width >= resolutionDetail.height)
                {
                    //Off
                    items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0001, 0);
                    //180
                    items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0003, 180);

                    // Any other value is reset to 0. For example, width 1920 and height 1080 with
                    // selectedValue 90 return rows 0 and 180, with selectedValue set to 0.
                    if (selectedValue != 0 && selectedValue != 180)
                    {
                        selectedValue = 0;
                    }
                }
                else
                {
                    //90
                    items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0002, 90);
                    //270
                    items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_IMAGE_ROTATION_0004, 270);

                    // Any other value, including 0 and 180, becomes 90. For example, width 1080
                    // and height 1920 with selectedValue 180 return rows 90 and 270, with
                    // selectedValue set to 90.
                    if (selectedValue != 90 && selectedValue != 270)
                    {
                        selectedValue = 90;
                    }
                }
            }

            // The table is returned whether or not the lookup found a resolution.
            return items;
        }

        /// <summary>
        /// The option "PanTiltFlip"
        /// </summary>
        public static DataTable CreatePanTiltFlipItems()
        {
            // Two rows hold 0 and 1, using the same two SettingResource labels as the dark
            // correction, back light correction and VMD alarm lists.
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            //OFF
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013, 0);

            //ON
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014, 1);

            return items;
        }

        #endregion

        #region Camera

        /// <summary>
        /// The option "Super Dynamic (Wide Dynamic)"
        /// </summary>
        public static DataTable CreateSuperDynamic_WideDynamicItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Values 0, 1, 2 follow the order of the label resources 0001 to 0003.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0001, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0002, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_SUPER_DYNAMIC_0003, 2);

            return items;
        }

        /// <summary>
        /// The option "DarkCorrection"
        /// </summary>
        public static DataTable CreateDarkCorrectionItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // This uses the same two labels and values as the PanTiltFlip list.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013, 0);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014, 1);

            return items;
        }

        /// <summary>
        /// The option "LumpDisp"
        /// </summary>
        public static DataTable CreateLumpDispItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Three rows hold values 0 to 2, each one less than its label resource suffix.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0001, 0);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0002, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LAMP_0003, 2);

            return items;
        }

        /// <summary>
        /// The option "BackLightCorrection"
        /// </summary>
        public static DataTable CreateBackLightCorrectionItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // This uses the same two labels and values as the PanTiltFlip and DarkCorrection
            // lists.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013, 0);
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014, 1);

            return items;
        }

        /// <summary>
        /// The option "AmountOfLightControl"
        /// </summary>
        public static DataTable CreateAmountOfLightControlItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Three rows hold values 0 to 2 in row order; the blank lines between them have no
            // effect.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0001, 0);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0002, 1);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_LIGHT_QUANTITY_CONTROL_0003, 2);

            return items;
        }

        /// <summary>
        /// The option "SlowShutter"
        /// </summary>
        public static DataTable CreateSlowShutterItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Six rows hold values 0 to 5, each one less than its label resource suffix; for
            // example, 0001 maps to 0 and 0006 maps to 5.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0001, 0);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0002, 1);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0003, 2);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0004, 3);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0005, 4);

            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_AUTO_SLOW_SHUTTER_0006, 5);

            return items;
        }

        /// <summary>
        /// The option "SwitchingBlackAndWhite"
        /// </summary>
        public static DataTable CreateSwitchingBlackAndWhiteItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            // Row order is not value order here: the list gives 0, then 4, then 1, 2, 3, and the
            // label resources jump from 0046 to 0051. A control bound to this table shows value 4
            // second, so code that locates a setting by row index instead of by Value would pick
            // the wrong entry.
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);

            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 4);

            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0051, 1);

            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0052, 2);

            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0053, 3);

            return items;
        }
        #endregion

        #region Alarm

        /// <summary>
        /// The option "VmdAlarm"
        /// </summary>
        public static DataTable CreateVmdAlarmItems()
        {
            // The two rows, 0 and 1, are identical to those of the PanTiltFlip list.
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            //OFF
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013, 0);

            //ON
            items.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014, 1);

            return items;
        }

        /// <summary>
        /// The option "VmdSensitivity"
        /// </summary>
        public static DataTable CreateVmdSensitivityItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));
            
            // Fifteen rows hold values 1 to 15, each equal to its label resource suffix. There is
            // no row for 0, so a stored value of 0 has no matching entry in this table.
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0001, 1);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0002, 2);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0003, 3);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0004, 4);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0005, 5);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0006, 6);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0007, 7);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0008, 8);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0009, 9);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0010, 10);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0011, 11);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0012, 12);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0013, 13);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0014, 14);
            items.Rows.Add(SettingMessageResource.ADVANCED_SETTING_CAMERA_DETAIL_DETECTION_SENSITIVITY_0015, 15);

            return items;
        }

        /// <summary>
        /// Builds the MicSensitivity list with six rows, values 0 to 5, each equal to its label
        /// resource suffix, so row index and value coincide. It sits in the Alarm region but takes
        /// its labels from the SYSTEM_SETTING resources.
        /// </summary>
        public static DataTable CreateMicSensitivityItems()
        {
            DataTable items = new DataTable();
            items.Columns.Add("Text", typeof(string));
            items.Columns.Add("Value", typeof(int));

            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0000, 0);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0001, 1);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0002, 2);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0003, 3);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0004, 4);
            items.Rows.Add(SettingMessageResource.SYSTEM_SETTING_MICSENS_0005, 5);

            return items;
        }
        #endregion
    }
}
