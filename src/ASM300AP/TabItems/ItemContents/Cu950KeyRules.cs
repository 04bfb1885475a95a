using Lorvolin.Bus.Asx.FW.ControllerLib.Cu950;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Rules of the CU950 controller input: what each key does and when input is carried out.
    /// </summary>
    public static class Cu950KeyRules
    {
        /// <summary>
        /// What a controller key does.
        /// </summary>
        public enum KeyAction
        {
            /// <summary>Nothing.</summary>
            None,
            /// <summary>Show the camera of the entered number.</summary>
            CameraSelect,
            /// <summary>Show the next or previous camera.</summary>
            CameraSwitching,
            /// <summary>Show the camera group of the entered number.</summary>
            GroupSelect,
            /// <summary>Start the sequence of the entered number.</summary>
            SequenceSelect,
            /// <summary>Change the screen split.</summary>
            DisplayScreenChange,
            /// <summary>Auto focus or auto track.</summary>
            AutoFocusOrAutoTrack,
            /// <summary>Night mode on.</summary>
            NightModeOn,
            /// <summary>Night mode off.</summary>
            NightModeOff,
            /// <summary>Wiper on.</summary>
            WiperOn,
            /// <summary>Wiper off.</summary>
            WiperOff,
            /// <summary>Move the camera to a preset.</summary>
            SetPreset,
            /// <summary>Register the camera position as a preset.</summary>
            RegistrationPreset,
            /// <summary>AUX1 open.</summary>
            Aux1On,
            /// <summary>AUX1 close.</summary>
            Aux1Off,
            /// <summary>AUX2 open.</summary>
            Aux2On,
            /// <summary>AUX2 close.</summary>
            Aux2Off,
            /// <summary>AUX4 close.</summary>
            Aux4Off,
        }

        /// <summary>
        /// What a controller key does.
        /// </summary>
        /// <param name="code">The key.</param>
        /// <returns>The action.</returns>
        public static KeyAction GetKeyAction(Cu950Function code)
        {
            switch (code)
            {
                case Cu950Function.CAM_SEL_STATE:
                    return KeyAction.CameraSelect;
                case Cu950Function.FCT_Key_AudioUp:
                case Cu950Function.FCT_Key_AudioDown:
                    return KeyAction.CameraSwitching;
                case Cu950Function.GP_SEL_2DIGIT_STATE:
                    return KeyAction.GroupSelect;
                case Cu950Function.SEQ_SEL_STATE:
                    return KeyAction.SequenceSelect;
                case Cu950Function.FCT_Key_Screen1:
                case Cu950Function.FCT_Key_Screen4:
                case Cu950Function.FCT_Key_Screen9:
                case Cu950Function.FCT_Key_Screen16:
                case Cu950Function.FCT_Key_BackLight1:
                    return KeyAction.DisplayScreenChange;
                case Cu950Function.FCT_Key_AutoFocus:
                    return KeyAction.AutoFocusOrAutoTrack;
                case Cu950Function.FCT_Key_NightOn:
                    return KeyAction.NightModeOn;
                case Cu950Function.FCT_Key_NightOff:
                    return KeyAction.NightModeOff;
                case Cu950Function.FCT_Key_WiperOn:
                    return KeyAction.WiperOn;
                case Cu950Function.FCT_Key_WiperOff:
                    return KeyAction.WiperOff;
                case Cu950Function.PRESET_SEL_STATE:
                    return KeyAction.SetPreset;
                case Cu950Function.PRESET_REG_STATE:
                    return KeyAction.RegistrationPreset;
                case Cu950Function.FCT_Key_Aux1On:
                    return KeyAction.Aux1On;
                case Cu950Function.FCT_Key_Aux1Off:
                    return KeyAction.Aux1Off;
                case Cu950Function.FCT_Key_Aux2On:
                    return KeyAction.Aux2On;
                case Cu950Function.FCT_Key_Aux2Off:
                    return KeyAction.Aux2Off;
                case Cu950Function.FCT_Key_Aux4Off:
                    return KeyAction.Aux4Off;
                default:
                    return KeyAction.None;
            }
        }

        /// <summary>
        /// True when controller input is carried out: no input is running (judgment flag set), the screen is not being
        /// rebuilt (data not being dropped) and no cropping judgment is in progress.
        /// </summary>
        /// <param name="judgmentFlag">False while the previous input is carried out.</param>
        /// <param name="disposeDataMode">True while input is dropped.</param>
        /// <param name="judgeCroppingMode">Cropping judgment in progress (-1: none).</param>
        public static bool IsAccepting(bool judgmentFlag, bool disposeDataMode, int judgeCroppingMode)
        {
            return judgmentFlag && !disposeDataMode && judgeCroppingMode == -1;
        }
    }
}
