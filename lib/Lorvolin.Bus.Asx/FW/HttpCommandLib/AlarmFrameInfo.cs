namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// One alarm frame an HTTP command asks for: the screen position framed, the frame's color and effect.
    /// </summary>
    public class AlarmFrameInfo
    {
        /// <summary>Screen position, from 1.</summary>
        public int position;

        /// <summary>Color number of the frame.</summary>
        public int color;

        /// <summary>Effect number of the frame (steady, blinking...).</summary>
        public int effect;
    }
}
