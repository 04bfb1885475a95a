namespace Lorvolin.Bus.Asx.FW.ControllerLib.Cu950
{
    /// <summary>
    /// Functions of the CU950 system controller's keys, as its key events carry them.
    /// </summary>
    public enum Cu950Function
    {
        /// <summary>Group selected by its two-digit number.</summary>
        GP_SEL_2DIGIT_STATE = 1,

        /// <summary>The [+] key: next camera.</summary>
        FCT_Key_AudioUp = 2,

        /// <summary>One-screen display.</summary>
        FCT_Key_Screen1 = 3,

        /// <summary>Four-screen display.</summary>
        FCT_Key_Screen4 = 4,

        /// <summary>Nine-screen display.</summary>
        FCT_Key_Screen9 = 5,

        /// <summary>Sixteen-screen display.</summary>
        FCT_Key_Screen16 = 6,

        /// <summary>One-screen display of the selected area.</summary>
        FCT_Key_BackLight1 = 7,

        /// <summary>Camera selected by its number (Number: camera number).</summary>
        CAM_SEL_STATE = 8,

        /// <summary>The [-] key: previous camera.</summary>
        FCT_Key_AudioDown = 9,

        /// <summary>Sequence selected by its number (Number: sequence number).</summary>
        SEQ_SEL_STATE = 10,

        /// <summary>Auto focus (auto tracking on cameras that have it).</summary>
        FCT_Key_AutoFocus = 11,

        /// <summary>Night mode on.</summary>
        FCT_Key_NightOn = 12,

        /// <summary>Night mode off.</summary>
        FCT_Key_NightOff = 13,

        /// <summary>Wiper on.</summary>
        FCT_Key_WiperOn = 14,

        /// <summary>Wiper off.</summary>
        FCT_Key_WiperOff = 15,

        /// <summary>Preset recalled (Number: preset number).</summary>
        PRESET_SEL_STATE = 16,

        /// <summary>Preset registered (Number: preset number).</summary>
        PRESET_REG_STATE = 17,

        /// <summary>Auxiliary output 1 on.</summary>
        FCT_Key_Aux1On = 18,

        /// <summary>Auxiliary output 1 off.</summary>
        FCT_Key_Aux1Off = 19,

        /// <summary>Auxiliary output 2 on.</summary>
        FCT_Key_Aux2On = 20,

        /// <summary>Auxiliary output 2 off.</summary>
        FCT_Key_Aux2Off = 21,

        /// <summary>Auxiliary output 4 off.</summary>
        FCT_Key_Aux4Off = 22,
    }
}
