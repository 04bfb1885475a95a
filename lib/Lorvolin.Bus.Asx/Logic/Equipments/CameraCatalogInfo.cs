using System;
using System.Security;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// One camera (or POS terminal, or face-matching camera) a device lists in its catalog information.
    /// </summary>
    public class CameraCatalogInfo
    {
        /// <summary>Channel of the camera on the device, from 1.</summary>
        public int Channel { get; set; }

        /// <summary>Title the device gives the camera.</summary>
        public string CameraTitle { get; set; }

        /// <summary>Catalog (model) name.</summary>
        public string CatalogName { get; set; }

        /// <summary>Catalog name as shown.</summary>
        public string DispCatalogName { get; set; }

        /// <summary>Address of the camera (for a face-matching server, the camera's GUID).</summary>
        public string IPAddress { get; set; }

        /// <summary>HTTP port of the camera (for a POS, its terminal number).</summary>
        public int Port { get; set; }

        /// <summary>User name on the camera.</summary>
        public string UserId { get; set; }

        /// <summary>Password on the camera.</summary>
        public SecureString Password { get; set; }

        /// <summary>Time zone number of the camera.</summary>
        public int TimeZone { get; set; }

        /// <summary>Reads camera number <paramref name="index"/> (CAMn_... keys) of a catalog answer.</summary>
        internal static CameraCatalogInfo FromAnswer(CgiAnswer answer, int index)
        {
            string prefix = "CAM" + index + "_";
            return new CameraCatalogInfo
            {
                Channel = answer.GetInt(prefix + "CH", index),
                CameraTitle = answer.GetString(prefix + "TITLE", string.Empty),
                CatalogName = answer.GetString(prefix + "MODEL", string.Empty),
                DispCatalogName = answer.GetString(prefix + "DISP_MODEL", answer.GetString(prefix + "MODEL", string.Empty)),
                IPAddress = answer.GetString(prefix + "IP", string.Empty),
                Port = answer.GetInt(prefix + "PORT"),
                UserId = answer.GetString(prefix + "USER", string.Empty),
                Password = SecureStringConverter.Encode(answer.GetString(prefix + "PASS", string.Empty)),
                TimeZone = answer.GetInt(prefix + "TIMEZONE", answer.GetInt("TIMEZONE")),
            };
        }
    }
}
