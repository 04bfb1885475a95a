namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>The codes licence keys and their checks use.</summary>
    public partial class LicenceKeyManage
    {
        /// <summary>
        /// The option functions an option licence enables (its function code is the number).
        /// </summary>
        public enum OptionFunction
        {
            ALARMCONTROLLER = 20,
            AM,
            ASE202,
            ASM300UserViewerSettingOption,
            ASM300WithMultiLiveOption,
            ASM300WithMultiViewerOption,
            ASMStreamer,
            ASMViewer2,
            ASRTextVisibilityDisplay,
            AddLive2Monitor,
            CUSTOM_DRIVER_SUPPORT,
            DECODER_DIGEST_AUTHENTICATION,
            Dongle,
            EnhancementControl,
            EventStored,
            ExclusionControl,
            ExclusiveControl = ExclusionControl,
            ExternalInterface2,
            EyeFeatureFaceMatching,
            FACE_RECOGNITION_FUNCTION,
            FUNCTION_ENCRYPT,
            FaceMatching,
            FaceRecognition,
            FaceSec,
            ForReference,
            HeatMap,
            INTEGRATED_OPERATION,
            INTRUSION,
            LIVE_MASALA_EN,
            LOGINERROR,
            MOR,
            MORTextVisibilityDisplay,
            MOR_Link,
            MultiCameraPOSLink,
            MultiVideoInfo,
            NO_CONTACT_MEDICAL_CHECK,
            OP_CHANGE_CAMERA_MODE,
            Ope_Frame_Jump,
            Ope_Manual_Alarm,
            OptionLPR,
            POSLinkage,
            PcMor,
            Pcmor = PcMor,
            RegisterFromRCSInfo,
            Reporting,
            SetMaximumMonitoringCount,
            SettingSharing,
            SmartMOR,
            TaskDisplay,
            VisibilityEnhancement,
            WebMedia,
            Zentelix,
        }

        /// <summary>Soft category of a main licence: which software it licenses.</summary>
        public enum SoftCategory
        {
            None = 0,
            CIS = 3,
            ASF940SS = 4,
            ASX950 = 5,
        }

        /// <summary>Soft categories of main licences as the licence lists filter them.</summary>
        public enum RegistKeySoftCategory
        {
            CIS = SoftCategory.CIS,
            ASF940SS = SoftCategory.ASF940SS,
            ASX950 = SoftCategory.ASX950,
        }

        /// <summary>Category of a licence.</summary>
        public enum RegistKeyModelCategory
        {
            Retail = 1,
            Demo = 2,
            SpecialRetail = 3,
            Demo_30 = 4,
            AddOn = 5,
            Present = 6,
        }

        /// <summary>Categories of licences as the maintenance settings name them.</summary>
        public enum CategoryTypes
        {
            マルチ端末 = RegistKeyModelCategory.AddOn,
        }

        /// <summary>Whether a licence is registered.</summary>
        public enum RegistKeyRegExistence
        {
            Unregister = 0,
            Register = 1,
        }

        /// <summary>Registry category of a main licence.</summary>
        public enum RegistKeyMenuFunction
        {
            Retail = 0,
            Demo = 1,
        }

        /// <summary>Registry category of an option licence.</summary>
        public enum RegistKeyOptionFunction
        {
            Retail = 2,
            Demo = 3,
        }

        /// <summary>Registry category of a main licence.</summary>
        public enum RegistryMenuCategory
        {
            Retail = RegistKeyMenuFunction.Retail,
            Demo = RegistKeyMenuFunction.Demo,
        }

        /// <summary>Registry category of an option licence.</summary>
        public enum RegistryOptionCategory
        {
            Retail = RegistKeyOptionFunction.Retail,
            Demo = RegistKeyOptionFunction.Demo,
        }

        /// <summary>Option functions for ASR500 recorders.</summary>
        public enum RegistKeyOptionFunctionASR500
        {
            ScenarioGenerated = 8,
        }

        /// <summary>Option functions for ASR900 recorders.</summary>
        public enum RegistKeyOptionFunctionASR900
        {
            /// <summary>The activation option, which outlives a change of main licence.</summary>
            Activate = 10,
        }

        /// <summary>Option functions for GXD300 decoders.</summary>
        public enum RegistKeyOptionFunctionGXD300
        {
            LockFunction = 12,
        }

        /// <summary>Destinations, numbered as the installation writes them.</summary>
        public enum OperatingCode
        {
            Japan = 0,
            America = 1,
            Asia = 2,
            China = 3,
        }

        /// <summary>Results of CheckRegistKeyCombinationMain.</summary>
        public enum RegistKeyErr
        {
            /// <summary>The keys can be registered.</summary>
            OK = 1,

            /// <summary>They can be registered; the activation option registered before is taken back.</summary>
            OK_UNREGISTRA = 2,

            /// <summary>A registered retail main licence of another soft category is replaced: the database starts anew.</summary>
            OK_REGISTERED_60 = 3,

            /// <summary>An expired demo main licence of another soft category is replaced: the database starts anew.</summary>
            OK_EXPIRY_60 = 4,

            /// <summary>A demo main licence replaces one of another soft category that was never in force.</summary>
            OK_UNREGISTRA_60 = 5,

            /// <summary>A demo main licence in force of another soft category is replaced: the database starts anew.</summary>
            OK_REGISTERED_60_D = 6,

            /// <summary>Refused with a message already shown, or cancelled by the user.</summary>
            NG_CANCEL = -1,

            /// <summary>The main licence is for another version of the product.</summary>
            NG_VERSION = -2,

            /// <summary>A licence for ASR500 recorders only, without an ASR500 main licence.</summary>
            NG_ASR500_NOT_EXISTS = -3,

            /// <summary>The keys entered are not valid or don't go together.</summary>
            NG_ASR900_COMBINATION = -4,

            /// <summary>Nothing to register.</summary>
            NG_NOTHING = -5,
        }

        /// <summary>Results of CheckRegistKeyCombinationOption.</summary>
        public enum RegistOptionKeyErr
        {
            OK = 0,

            /// <summary>An option key is not valid for this PC.</summary>
            NG_OPTION_CHECK_1 = 1,

            /// <summary>No main licence for the options.</summary>
            NG_OPTION_CHECK_2 = 2,

            /// <summary>An activation option for another destination.</summary>
            NG_OPTION_ACTIVATE_3 = 3,

            /// <summary>The same option entered twice.</summary>
            NG_OPTION_CHECK_4 = 4,

            /// <summary>An option for ASR500 recorders only, without such a main licence.</summary>
            NG_OPTION_CHECK_6 = 6,

            /// <summary>An option for another destination.</summary>
            NG_OPTION_CHECK_7 = 7,
        }

        /// <summary>Model codes of retail licences sold outside China.</summary>
        public static class RetailModelCodeGlobal
        {
            public const int ModelASM200 = 1;
            public const int ModelASM201 = 2;
            public const int ModelGXD300 = 3;
            public const int ASM201 = 4;
            public const int WVASM600_3ML = 5;
            public const int WVASM600_3M_GXD300 = 6;
        }

        /// <summary>Model codes of retail licences sold in China.</summary>
        public static class RetailModelCodeChina
        {
            public const int ModelASM200 = 11;
            public const int ModelASM201 = 12;
            public const int ASM201_C = 13;
            public const int WVASM600_3ML_C = 14;
        }

        /// <summary>Model codes of demo licences.</summary>
        public static class DemoModelCodeCommon
        {
            public const int ModelASM201 = 21;
            public const int ASM607_3ML = 22;
        }
    }
}
