/*
 * Looks up a registered camera by id in each registered equipment's camera list and treats it as a
 * network microphone by either its pan/tilt type or its equipment type's Type info.
 */
using System;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.Equipments.NetworkMic
{
    /// <summary>
    /// The network microphones among the registered cameras.
    /// </summary>
    public class MicInfoManager
    {
        private static readonly MicInfoManager _instance = new MicInfoManager();

        /// <summary>The one manager.</summary>
        public static MicInfoManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether a registered camera is a network microphone.</summary>
        public bool CheckNetworkMic(int cameraId)
        {
            // The first equipment holding the camera decides the answer, and an id that no
            // equipment holds gives false.
            foreach (EquipmentModel equipment in EquipmentManager.Instance.GetEquipments())
            {
                CameraModel camera = equipment.CameraList == null ? null : equipment.CameraList.Values.FirstOrDefault(c => c.CameraId == cameraId);
                if (camera != null)
                {
                    EquipmentType type = EquipmentManager.Instance.GetEquipmentType(camera.CatalogName, camera.VersionNo);
                    // The Type check applies only when an equipment type is found for the camera's
                    // catalog name and version, and its case is ignored.
                    return camera.PanTiltType == CommonDataList.PAN_TILT_TYPE_NETWORK_MIC
                        || (type != null && string.Equals(type.GetInfo("Type"), "NetworkMic", StringComparison.OrdinalIgnoreCase));
                }
            }
            return false;
        }
    }
}
