/*
 * Receives CU950 controller input on a loopback port read from the settings, filters it, and
 * queues the accepted work on the owning tab's dispatcher, where each key action is passed to a
 * method of the tab's cu950Control. Key presses and joystick starts pass only when IsAccepting
 * holds. That depends on JudgmentFlag and DisposeDataMode, which other code sets, and on the tab
 * data's cropping-mode value. Joystick ends are blocked only by DisposeDataMode. Listening starts
 * in the constructor, and Dispose removes the three handlers and disposes the controller.
 */
using System;
using System.Net;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.ControllerLib.Cu950;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Receives the keys and the joystick of the CU950 controller and has the tab's CU950 control carry them out.
    /// Input is dropped while <see cref="DisposeDataMode"/> is set (the screen is being rebuilt) or while
    /// <see cref="JudgmentFlag"/> is cleared (the previous input is still being carried out).
    /// </summary>
    public class Cu950ControllerEventManager : IDisposable
    {
        private readonly OperationContent _owner;
        private readonly OperationContentData _data;
        private Cu950Controller _controller;

        /// <summary>
        /// Creates the manager of a tab and starts listening to the controller when the settings name its port.
        /// </summary>
        /// <param name="owner">The operation content of the tab.</param>
        /// <param name="data">The tab's state.</param>
        /// <param name="alarmEventControl">The alarm event control of the main window (not used).</param>
        public Cu950ControllerEventManager(OperationContent owner, OperationContentData data, object alarmEventControl)
        {
            _owner = owner;
            _data = data;
            // JudgmentFlag starts true and DisposeDataMode starts false, so input is accepted as
            // soon as the controller starts.
            JudgmentFlag = true;

            // Without the "Cu950Port" setting, no controller is created and _controller stays
            // null. No events then arrive, and Dispose only suppresses finalization.
            if (XmlAssistant.CheckXMLIntDataExist("Cu950Port"))
            {
                _controller = new Cu950Controller();
                _controller.KeyPressed += Controller_KeyPressed;
                _controller.JoystickStart += Controller_JoystickStart;
                _controller.JoystickEnd += Controller_JoystickEnd;
                // Listens on the loopback address only, on the port number taken from
                // ConstantManager.
                _controller.Start(IPAddress.Loopback, ConstantManager.Instance.GetAsInt("Cu950Port"));
            }
        }

        /// <summary>
        /// While true, controller input is dropped.
        /// </summary>
        public bool DisposeDataMode { get; set; }

        /// <summary>
        /// While false, controller input is not accepted.
        /// </summary>
        public bool JudgmentFlag { get; set; }

        /// <summary>
        /// True when controller input is carried out now.
        /// </summary>
        public bool IsAccepting
        {
            // A null _data makes the result false. Otherwise Cu950KeyRules decides from the two
            // flags and the tab's cropping mode.
            get { return _data != null && Cu950KeyRules.IsAccepting(JudgmentFlag, DisposeDataMode, _data._judgeCroppingMode); }
        }

        /// <summary>
        /// Stops listening to the controller.
        /// </summary>
        public void Dispose()
        {
            if (_controller != null)
            {
                // The handlers are removed before the controller is disposed, so no later event
                // from it reaches this manager. _controller is set to null so that a second
                // Dispose skips this block.
                _controller.KeyPressed -= Controller_KeyPressed;
                _controller.JoystickStart -= Controller_JoystickStart;
                _controller.JoystickEnd -= Controller_JoystickEnd;
                _controller.Dispose();
                _controller = null;
            }
            GC.SuppressFinalize(this);
        }

        private void Controller_KeyPressed(object sender, Cu950KeyEventArgs e)
        {
            // A code with no mapped action, or any input while not accepting, is dropped and
            // logged at debug level with its code and number.
            Cu950KeyRules.KeyAction action = Cu950KeyRules.GetKeyAction(e.Code);
            if (action == Cu950KeyRules.KeyAction.None || !IsAccepting)
            {
                APLog.Print("Cu950", APLog.LogLevel.Debug, "key dropped: " + e.Code + " " + e.Number);
                return;
            }
            // IsAccepting is checked when the event arrives. The queued action runs later on the
            // tab's dispatcher without checking again, so a flag changed in between does not stop
            // it.
            Invoke(() => CarryOut(action, sender, e));
        }

        private void Controller_JoystickStart(object sender, Cu950JoystickEventArgs e)
        {
            if (!IsAccepting)
            {
                return;
            }
            // A pan/tilt start is checked against the same IsAccepting rule as a key press.
            Invoke(() => _owner.cu950Control.ControllerPanTiltStart(sender, e));
        }

        private void Controller_JoystickEnd(object sender, Cu950JoystickEventArgs e)
        {
            // Only DisposeDataMode is checked here. A joystick end still passes while JudgmentFlag
            // is false, so a pan/tilt already started through this manager gets its end call.
            if (DisposeDataMode)
            {
                return;
            }
            Invoke(() => _owner.cu950Control.ControllerPanTiltEnd(sender, e));
        }

        private void CarryOut(Cu950KeyRules.KeyAction action, object sender, Cu950KeyEventArgs e)
        {
            var control = _owner.cu950Control;
            // Each case passes the event's sender and arguments unchanged to the matching
            // cu950Control method. An action with no case here does nothing.
            switch (action)
            {
                case Cu950KeyRules.KeyAction.CameraSelect:
                    control.CuController_CameraSelect(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.CameraSwitching:
                    control.CuController_CameraSwitching(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.GroupSelect:
                    control.CuController_GroupSelect(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.SequenceSelect:
                    control.CuController_SequenceSelect(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.DisplayScreenChange:
                    control.CuController_DisplayScreenChange(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.AutoFocusOrAutoTrack:
                    control.CuController_AutoFocusOrAutoTrack(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.NightModeOn:
                    control.picNightModeOnForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.NightModeOff:
                    control.picNightModeOffForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.WiperOn:
                    control.picWiperOnForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.WiperOff:
                    control.picWiperOffForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.SetPreset:
                    control.picSetPresetForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.RegistrationPreset:
                    control.picRegistrationPresetForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.Aux1On:
                    control.picOpenAux1OnForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.Aux1Off:
                    control.picCloseAux1OffForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.Aux2On:
                    control.picOpenAux2OnForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.Aux2Off:
                    control.picCloseAux2OffForController(sender, e);
                    break;
                case Cu950KeyRules.KeyAction.Aux4Off:
                    control.picCloseAux4OffForController(sender, e);
                    break;
            }
        }

        private void Invoke(Action action)
        {
            // With no owner there is no dispatcher to queue on, so the action is dropped.
            if (_owner == null)
            {
                return;
            }
            // BeginInvoke returns at once. At Input priority the action runs after Render and
            // Loaded work and before Background work, in the order the events were queued.
            _owner.Dispatcher.BeginInvoke(action, DispatcherPriority.Input);
        }
    }
}
