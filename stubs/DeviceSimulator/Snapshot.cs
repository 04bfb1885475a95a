// Stand-in for the picture a camera takes: a frame showing the camera's name, channel and the time it was taken,
// answered as a JPEG to GET /cgi-bin/camera?ch=N (a recorder's recorded picture shows the time of the recording).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace DeviceSimulator
{
    public static class Snapshot
    {
        /// <summary>A JPEG of what the camera of a channel sees now, or saw at a recorded time (UTC).</summary>
        public static DeviceResponse Take(string name, int channel, DateTime? recorded = null)
        {
            using (var bitmap = new Bitmap(320, 240))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 12f))
            using (var memory = new MemoryStream())
            {
                g.Clear(Color.DimGray);
                g.DrawString(name + " ch" + channel, font, Brushes.White, 8, 8);
                string time = recorded == null ? DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : recorded.Value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " UTC";
                g.DrawString(time, font, Brushes.White, 8, 216);
                bitmap.Save(memory, ImageFormat.Jpeg);
                return new DeviceResponse { ContentType = "image/jpeg", Body = memory.ToArray() };
            }
        }
    }
}
