using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The layouts of the image area: the screens of a layout lie on the 8 x 8 grid of the 64 areas.
    /// </summary>
    public class AreaLayoutTests
    {
        [Fact]
        public void TheScreensOfALayoutLieOnTheEightColumnGrid()
        {
            var screens = new ScreenComponent(16);

            // Areas are numbered row by row, eight to a row, so a 2 x 2 layout takes 0, 1, 8 and
            // 9.
            Assert.Equal(new[] { 0, 1, 8, 9 }, screens.GetAreaNo(4));
            int[] areas = screens.GetAreaNo(25);
            // In the 5 x 5 layout the sixth screen opens row 1 (area 8), and the last screen is
            // row 4, column 4: 4 * 8 + 4 = 36.
            Assert.Equal(0, areas[0]);
            Assert.Equal(8, areas[5]);
            Assert.Equal(36, areas[24]);
            Assert.Equal(63, screens.GetAreaNo(64)[63]);
        }

        [Fact]
        public void AGroupsLayoutCodeTakesTheScreensOfItsSplit()
        {
            var screens = new ScreenComponent(16);

            // 201 (2A) and 401 (4A): the two and four screens the CU950 group key fills from the group's entries
            Assert.Equal(new[] { 0, 1 }, screens.GetAreaNo(201));
            Assert.Equal(screens.GetAreaNo(4), screens.GetAreaNo(401));
        }
    }
}
