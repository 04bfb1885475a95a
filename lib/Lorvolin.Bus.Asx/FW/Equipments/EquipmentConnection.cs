using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The HTTP connection to a registered equipment, from its address, port, login and authentication.
    /// </summary>
    public static class EquipmentConnection
    {
        /// <summary>Connection to an equipment.</summary>
        public static HttpConnection Create(EquipmentModel equipment)
        {
            return new HttpConnection(equipment.IPAddress, equipment.HttpPortNo, null, 0, false,
                equipment.EquipmentLoginId, SecureStringConverter.Encode(equipment.EquipmentLoginPass), equipment.SslFlag, equipment.Authentication);
        }

        /// <summary>Connection to a camera.</summary>
        public static HttpConnection Create(CameraModel camera)
        {
            return new HttpConnection(camera.IPAddress, camera.HttpPortNo, null, 0, false,
                camera.CameraLogId, SecureStringConverter.Encode(camera.CameraLogPass), camera.Ssl != 0, camera.Authentication);
        }
    }
}
