using System;

namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// Which of the 64 areas of the image area the screens of a layout occupy. The areas are
    /// numbered row by row on the 8 x 8 grid of the 64 areas; a layout of n screens takes the
    /// first n cells, row by row, of the smallest square block of that grid holding n screens.
    /// </summary>
    public class ScreenComponent
    {
        /// <summary>Number of areas of the image area.</summary>
        public const int AREA_COUNT = 64;

        private const int COLUMNS = 8;

        /// <summary>
        /// Creates the component for a monitor showing at most <paramref name="maxScreenNumber"/> screens
        /// (the grid is the 8 x 8 grid whatever the number).
        /// </summary>
        public ScreenComponent(int maxScreenNumber)
        {
        }

        /// <summary>
        /// The area numbers of the screens of a layout of <paramref name="screenCount"/> screens,
        /// in screen order. A layout code (201: 2A ... 701: 7A) counts the screens of its split, its hundreds.
        /// </summary>
        public int[] GetAreaNo(int screenCount)
        {
            int count = Math.Max(1, Math.Min(COLUMNS * COLUMNS, screenCount > 100 ? screenCount / 100 : screenCount));
            int side = (int)Math.Ceiling(Math.Sqrt(count));
            int[] areaNo = new int[count];
            for (int i = 0; i < count; i++)
            {
                areaNo[i] = (i / side) * COLUMNS + (i % side);
            }
            return areaNo;
        }
    }
}
