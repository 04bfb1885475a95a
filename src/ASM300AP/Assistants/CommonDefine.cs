/*
 * Gives the older recorder and server models fixed integer IDs so that model checks elsewhere
 * compare against named constants. Three of the values come from DeviceEditorDefine.RecModelCode
 * and the rest are literals. Every check is by value, so two constants sharing a value could not
 * be told apart.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Model IDs of the recorders and servers of the older series (the IDs
    /// DeviceSettingAssistant.GetRecorderModelIDForSetBin gives for their model names).
    /// </summary>
    public static class CommonDefine
    {
        public const int MODEL_WJ_ND100 = 100;
        /// <summary>
        /// Equals RecModelCode.ND222, which is 20003, and follows that enum if it changes. ND300
        /// and ND400 below work the same way, giving 20004 (ND325) and 20000 (ND244).
        /// </summary>
        public const int MODEL_WJ_ND200 = (int)DeviceEditorDefine.RecModelCode.ND222;
        /// <summary>
        /// The literals never use 101, 103 or 104. Those three places in the series hold the 200xx
        /// RecModelCode values instead.
        /// </summary>
        public const int MODEL_WJ_NS200 = 102;
        public const int MODEL_WJ_ND300 = (int)DeviceEditorDefine.RecModelCode.ND325;
        public const int MODEL_WJ_ND400 = (int)DeviceEditorDefine.RecModelCode.ND244;
        /// <summary>
        /// From here on, each constant is one more than the one before it, ending at 141.
        /// </summary>
        public const int MODEL_VIPROLaboModelTypeID = 105;
        public const int MODEL_VIPROLaboModelTypeID_ND200 = 106;
        public const int MODEL_VIPROLaboModelTypeID_ND300 = 107;
        public const int MODEL_VIPROLaboModelTypeID_ND400 = 108;
        public const int MODEL_WV_NW1100 = 109;
        public const int MODEL_WV_NW1100B3 = 110;
        public const int MODEL_WV_NW1200 = 111;
        public const int MODEL_WV_NW1200B9 = 112;
        public const int MODEL_WV_NW1200R = 113;
        public const int MODEL_WV_NW1200RB9 = 114;
        public const int MODEL_WV_NW1300 = 115;
        public const int MODEL_WV_NW2200 = 116;
        public const int MODEL_WV_NW2300 = 117;
        public const int MODEL_WV_NW3000 = 118;
        public const int MODEL_WV_NW3000B3 = 119;
        public const int MODEL_32_NW1200 = 120;
        public const int MODEL_32_NW1200B9 = 121;
        public const int MODEL_32_NW1200R = 122;
        public const int MODEL_32_NW1200RB9 = 123;
        public const int MODEL_32_NW3000 = 124;
        public const int MODEL_WV_LW2000 = 125;
        public const int MODEL_WV_LW2000C = 126;
        public const int MODEL_WV_LW2000S = 127;
        public const int MODEL_WV_LW2000SC = 128;
        public const int MODEL_WV_LW3000 = 129;
        public const int MODEL_WV_LW3000C = 130;
        public const int MODEL_32_LW3000 = 131;
        public const int MODEL_VIPRO2 = 132;
        public const int MODEL_VIPROLabo2 = 133;
        public const int MODEL_VIPROLabo2_ND300_ATC = 134;
        public const int MODEL_VIPROLabo_105 = 135;
        public const int MODEL_VIPROLabo_ND200 = 136;
        public const int MODEL_VIPRO_ATC = 137;
        public const int MODEL_VIPRO_ATC300 = 138;
        public const int MODEL_ND300_ATC = 139;
        public const int MODEL_WJ_ATC300 = 140;
        public const int MODEL_WJ_ATC300B3 = 141;
    }
}
