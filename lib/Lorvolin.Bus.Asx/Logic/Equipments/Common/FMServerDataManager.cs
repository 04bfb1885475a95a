using System;
using System.Linq;
using System.Net;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// The face-matching servers among the registered equipment. A face-matching server names its cameras by GUID;
    /// the GUID of a camera carries its IPv4 address in its last four bytes.
    /// </summary>
    public class FMServerDataManager
    {
        private static readonly FMServerDataManager _instance = new FMServerDataManager();

        /// <summary>The one manager.</summary>
        public static FMServerDataManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Part of the name of a face-matching server's alarm of a registered face.</summary>
        public string FaceSeachAlarmMsg
        {
            get { return "Face matching"; }
        }

        /// <summary>Part of the name of a face-matching server's alarm of an unregistered face.</summary>
        public string FaceSeachAlarmMsg2
        {
            get { return "Unregistered face"; }
        }

        /// <summary>The IPv4 address a camera GUID carries (an address given as such is kept); null when it carries none.</summary>
        public string ConvertGuidToIPAddress(string guid)
        {
            IPAddress address;
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            if (guid.Count(c => c == '.') == 3 && IPAddress.TryParse(guid, out address))
            {
                return address.ToString();
            }
            Guid value;
            if (!Guid.TryParseExact(guid.Trim('{', '}'), "D", out value))
            {
                return null;
            }
            // The last group of the GUID, written as text, ends with the address in hexadecimal.
            string node = value.ToString("D").Substring(28);
            var bytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                bytes[i] = Convert.ToByte(node.Substring(i * 2, 2), 16);
            }
            if (bytes[0] == 0)
            {
                return null;
            }
            return new IPAddress(bytes).ToString();
        }

        /// <summary>Whether a registered equipment is a face-matching server.</summary>
        public bool CheckFMServerID(int equipmentId)
        {
            EquipmentModel equipment = EquipmentManager.Instance.GetEquipment(equipmentId);
            return equipment != null && equipment.EquipmentType == EqupmentType.FMSERVER_BOX;
        }

        /// <summary>
        /// The equipment that records a camera of a face-matching server: the registered equipment (not a face-matching
        /// server) holding a camera at the same address; the server itself when there is none; 0 for an unknown camera.
        /// </summary>
        public int GetEquipmentID(int cameraId)
        {
            var equipments = EquipmentManager.Instance.GetEquipments().ToList();
            EquipmentModel server = equipments.FirstOrDefault(e => e.EquipmentType == EqupmentType.FMSERVER_BOX
                && e.CameraList != null && e.CameraList.Values.Any(c => c.CameraId == cameraId));
            if (server == null)
            {
                return 0;
            }
            string address = this.ConvertGuidToIPAddress(server.CameraList.Values.First(c => c.CameraId == cameraId).IPAddress);
            EquipmentModel recorder = equipments.FirstOrDefault(e => e.EquipmentType != EqupmentType.FMSERVER_BOX
                && e.CameraList != null && e.CameraList.Values.Any(c => c.IPAddress == address));
            return (recorder ?? server).EquipmentId;
        }
    }
}
