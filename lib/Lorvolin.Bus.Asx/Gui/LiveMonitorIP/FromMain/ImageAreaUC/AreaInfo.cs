namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC
{
    /// <summary>
    /// One area of the image area: its place on the screen and the camera it shows.
    /// </summary>
    public struct AreaInfo
    {
        /// <summary>Width.</summary>
        public int width;

        /// <summary>Height.</summary>
        public int height;

        /// <summary>Left.</summary>
        public int locationX;

        /// <summary>Top.</summary>
        public int locationY;

        /// <summary>The camera shown.</summary>
        public ImageInfo imageInfo;
    }
}
