using System;

namespace Lorvolin.Bus.Asx.FW.ControllerLib.Cu950
{
    /// <summary>
    /// The joystick of the CU950 system controller moved or came back to rest.
    /// </summary>
    public class Cu950JoystickEventArgs : EventArgs
    {
        /// <summary>Creates the event data.</summary>
        /// <param name="pan">Pan speed, negative to the left.</param>
        /// <param name="tilt">Tilt speed, negative downwards.</param>
        /// <param name="zoom">Zoom speed, negative to wide.</param>
        /// <param name="direct">Direction of the stick (e.g. UP, DOWN_LEFT; STOP at rest).</param>
        public Cu950JoystickEventArgs(int pan, int tilt, int zoom, string direct)
        {
            this.Pan = pan;
            this.Tilt = tilt;
            this.Zoom = zoom;
            this.Direct = direct;
        }

        /// <summary>Pan speed, negative to the left.</summary>
        public int Pan { get; private set; }

        /// <summary>Tilt speed, negative downwards.</summary>
        public int Tilt { get; private set; }

        /// <summary>Zoom speed, negative to wide.</summary>
        public int Zoom { get; private set; }

        /// <summary>Direction of the stick (e.g. UP, DOWN_LEFT; STOP at rest).</summary>
        public string Direct { get; private set; }
    }
}
