namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Network state of a camera that a live-monitor process reports (the number it sends).
    /// </summary>
    public enum NetworkErrorStatus
    {
        /// <summary>The camera unit is connected.</summary>
        Connect = 0,
        /// <summary>The camera unit is disconnected.</summary>
        Disconnect = 1,
        /// <summary>Zoom and pan are being used by another user.</summary>
        ZoomPanAlreadyGetUsingByAnother = 2,
        /// <summary>The joystick is being used by another user.</summary>
        JoystickAlreadyGetUsingByAnother = 3,
        /// <summary>Releasing the control right failed.</summary>
        ReleaseFailure = 4,
        /// <summary>Releasing the control right failed for an unknown reason.</summary>
        ReleaseFailureUndefined = 5,
        /// <summary>The camera cannot encode.</summary>
        ChangeFailureEncode = 6,
        /// <summary>Changing the resolution failed.</summary>
        GetChangeresResultErr = 7,
        /// <summary>Changing the frame rate failed.</summary>
        GetChangefrateResultErr = 8,
        /// <summary>Changing the GOV rate failed.</summary>
        GetChangegovResultErr = 9,
        /// <summary>The cipher key of the stream is wrong.</summary>
        CipherKeyError = 10,
    }
}
