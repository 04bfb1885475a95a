// Stand-in for the picture a camera takes: a frame showing the camera's name, channel and the time it was taken,
// answered as a JPEG to GET /cgi-bin/camera?ch=N.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace DeviceSimulator
{
    public static class Snapshot
    {
        /// <summary>A JPEG of what the camera of a channel sees now.</summary>
        public static DeviceResponse Take(string name, int channel)
        {
            using (var bitmap = new Bitmap(320, 240))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 12f))
            using (var memory = new MemoryStream())
            {
                g.Clear(Color.DimGray);
                g.DrawString(name + " ch" + channel, font, Brushes.White, 8, 8);
                g.DrawString(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture), font, Brushes.White, 8, 216);
                bitmap.Save(memory, ImageFormat.Jpeg);
                return new DeviceResponse { ContentType = "image/jpeg", Body = memory.ToArray() };
            }
        }
    }
}
