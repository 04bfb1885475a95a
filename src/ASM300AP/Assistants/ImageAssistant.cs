using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Gets still images from the cameras and converts images between the forms the program keeps them in.
    /// </summary>
    public static class ImageAssistant
    {
        /// <summary>The file formats images are encoded in.</summary>
        public enum ConvertImageFormat
        {
            BMP,
            JPG,
            PNG,
        }

        /// <summary>A still image of the camera of the equipment (of its recording at a GMT time when one is given); null when it cannot be got.</summary>
        public static Bitmap GetSnapshot(EquipmentModel equipment, CameraModel camera, DateTime? gmt = null)
        {
            // With no equipment or camera, no request is sent.
            if (equipment == null || camera == null)
            {
                return null;
            }
            var connection = new HttpConnection(equipment.IPAddress, equipment.HttpPortNo, equipment.SslFlag, equipment.Authentication)
            {
                UserId = equipment.EquipmentLoginId,
                Password = SecureStringConverter.Encode(equipment.EquipmentLoginPass),
            };
            return Snapshot(connection, camera.ChannelId, gmt);
        }

        /// <summary>
        /// A still image of a channel of a camera, encoder or recorder, from its address and account (the
        /// camera registration's preview); null when the device gives none.
        /// </summary>
        /// <param name="equipmentType">Kind of device (EquipmentSettingType).</param>
        /// <param name="catalogName">Model of the device.</param>
        /// <param name="ipAddress">Address of the device.</param>
        /// <param name="httpPort">HTTP port of the device.</param>
        /// <param name="channel">Channel of the camera on the device (1 when 0 or less).</param>
        /// <param name="encChannel">Channel of an encoder's camera (used when no camera channel is given).</param>
        /// <param name="getTarget">Where the image is taken from (the camera, or through the recorder).</param>
        /// <param name="userId">Account of the device.</param>
        /// <param name="password">Password of the account.</param>
        /// <param name="ssl">Whether the device is asked over HTTPS.</param>
        /// <param name="authentication">Authentication of the device.</param>
        public static Bitmap GetSnapshot(int equipmentType, string catalogName, string ipAddress, int httpPort, int channel,
            int encChannel, int getTarget, string userId, string password, bool ssl, HttpConnection.AuthenticationType authentication)
        {
            // With no address, the device is not contacted.
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }
            var connection = new HttpConnection(ipAddress, httpPort, ssl, authentication)
            {
                UserId = userId,
                Password = SecureStringConverter.Encode(password ?? string.Empty),
            };
            // Picks the first positive channel. For example, channel 0 and encChannel 3 give 3,
            // and both 0 give 1.
            int ch = channel > 0 ? channel : (encChannel > 0 ? encChannel : 1);
            return Snapshot(connection, ch);
        }

        /// <summary>
        /// A still image of a device being registered (first channel), from its address and account;
        /// null when it cannot be got.
        /// </summary>
        public static Bitmap GetSnapshotForEquipmentSetting(string ipAddress, int httpPort, object equipmentType, string modelName,
            string userName, string password, bool ssl, HttpConnection.AuthenticationType authentication, EquipmentModel recorderInfo, bool isRegistered)
        {
            var connection = new HttpConnection(ipAddress, httpPort, ssl, authentication)
            {
                UserId = userName,
                Password = SecureStringConverter.Encode(password),
            };
            return Snapshot(connection, 1);
        }

        /// <summary>An image for WPF, encoded in the given format on the way.</summary>
        public static BitmapImage ConvertBitmapToBitmapImage(Bitmap bitmap, ConvertImageFormat format)
        {
            if (bitmap == null)
            {
                return null;
            }
            using (var stream = new MemoryStream())
            {
                // The bitmap is encoded and then decoded again by WPF, so the result carries the
                // chosen format's loss (JPG) or size (BMP).
                bitmap.Save(stream, GdiFormat(format));
                return ConvertBytesToBitmapImage(stream.ToArray());
            }
        }

        /// <summary>The image encoded in the given format.</summary>
        public static byte[] ConvertBitmapImageToBytes(BitmapSource image, ConvertImageFormat format)
        {
            if (image == null)
            {
                return null;
            }
            BitmapEncoder encoder;
            switch (format)
            {
                case ConvertImageFormat.BMP:
                    encoder = new BmpBitmapEncoder();
                    break;
                case ConvertImageFormat.JPG:
                    encoder = new JpegBitmapEncoder();
                    break;
                // Any value other than BMP or JPG, including one outside the enum, is encoded as
                // PNG. GdiFormat maps the same way.
                default:
                    encoder = new PngBitmapEncoder();
                    break;
            }
            // Only a single frame is written.
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>An image for WPF from encoded bytes (BMP, JPEG, PNG); null for no or unreadable bytes.</summary>
        public static BitmapImage ConvertBytesToBitmapImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            try
            {
                var image = new BitmapImage();
                using (var stream = new MemoryStream(bytes))
                {
                    image.BeginInit();
                    // OnLoad makes EndInit read all the bytes at once. Without it the image would
                    // read from the stream after the using block has closed it.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }
                // Freezing makes the image read-only, so it can be handed to the UI thread from
                // whatever thread built it.
                image.Freeze();
                return image;
            }
            catch (NotSupportedException ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Image not readable: " + ex.Message);
                return null;
            }
            catch (FileFormatException ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Image not readable: " + ex.Message);
                return null;
            }
        }

        private static Bitmap Snapshot(HttpConnection connection, int channel, DateTime? gmt = null)
        {
            try
            {
                // When gmt is null, it is passed on as null to the sender.
                byte[] jpeg = SnapshotCgiSender.GetSnapshot(connection, channel, gmt);
                // An empty reply is treated like no reply.
                if (jpeg == null || jpeg.Length == 0)
                {
                    return null;
                }
                using (var stream = new MemoryStream(jpeg))
                using (var image = Image.FromStream(stream))
                {
                    // Image.FromStream needs its stream open for as long as the image lives.
                    // Copying into a new Bitmap lets both the stream and the decoded image be
                    // disposed here.
                    return new Bitmap(image);
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Snapshot not got: " + ex.Message);
                return null;
            }
        }

        private static ImageFormat GdiFormat(ConvertImageFormat format)
        {
            switch (format)
            {
                case ConvertImageFormat.BMP:
                    return ImageFormat.Bmp;
                case ConvertImageFormat.JPG:
                    return ImageFormat.Jpeg;
                // Kept in step with the encoder choice in ConvertBitmapImageToBytes, so both paths
                // give the same format for a value.
                default:
                    return ImageFormat.Png;
            }
        }
    }
}
