namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Cropping (region of interest) of a camera image.
    /// </summary>
    public static class CroppingComponent
    {
        /// <summary>
        /// How a camera image is cropped (the number the database keeps).
        /// </summary>
        public enum CroppingType
        {
            /// <summary>Not cropped.</summary>
            NONE = 0,
            /// <summary>One cropped area.</summary>
            SINGLE = 1,
            /// <summary>Four cropped areas.</summary>
            QUAD = 2,
        }
    }
}
