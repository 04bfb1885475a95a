namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The screen splits of the monitors.
    /// </summary>
    public static class LayoutAssistant
    {
        /// <summary>The splits a monitor can show, smallest first.</summary>
        public static readonly int[] SCREEN_COUNTS = { 1, 4, 6, 9, 16 };

        /// <summary>The smallest split that holds the given number of cameras (the largest split when none does).</summary>
        public static int GetScreenCount(int cameraCount)
        {
            foreach (int count in SCREEN_COUNTS)
            {
                if (cameraCount <= count)
                {
                    return count;
                }
            }
            return SCREEN_COUNTS[SCREEN_COUNTS.Length - 1];
        }
    }
}
