using System.Drawing;
using Lorvolin.Bus.Asx.FW.DateLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// A decoded picture of a camera and the time it was taken.
    /// </summary>
    public class VideoImage
    {
        /// <summary>The picture.</summary>
        public Image Image { get; set; }

        /// <summary>When the picture was taken (null when unknown).</summary>
        public AsDateTime PrintDateTime { get; set; }
    }
}
