using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx
{
    /// <summary>
    /// The database calls in the other passing form than the contract's: the program reads some
    /// models with <c>out</c> where the contract passes them <c>ref</c>, and one with <c>ref</c> where the contract has <c>out</c>.
    /// Each forwards to the contract's member.
    /// </summary>
    public static class ASDBExtensions
    {
        /// <summary>IASDB.GetUserInfo with the model as a result only.</summary>
        public static int GetUserInfo(this IASDB asdb, int userSeq, out UserDataModel userData)
        {
            userData = null;
            return asdb.GetUserInfo(userSeq, ref userData);
        }

        /// <summary>IASDB.GetCameraInfo with the model as a result only.</summary>
        public static int GetCameraInfo(this IASDB asdb, int cameraId, out CameraModel camera)
        {
            camera = null;
            return asdb.GetCameraInfo(cameraId, ref camera);
        }

        /// <summary>IASDB.GetEquipmentInfo with the model as a result only.</summary>
        public static int GetEquipmentInfo(this IASDB asdb, int equipmentId, out EquipmentModel equipment)
        {
            equipment = null;
            return asdb.GetEquipmentInfo(equipmentId, ref equipment);
        }

        /// <summary>IASDB.GetDispTextSetting with the model as a result only.</summary>
        public static int GetDispTextSetting(this IASDB asdb, out DispTextSettingModel dispTextSetting)
        {
            dispTextSetting = null;
            return asdb.GetDispTextSetting(ref dispTextSetting);
        }

        /// <summary>IASDB.GetLiveMonitorInfo with the model as a result only.</summary>
        public static int GetLiveMonitorInfo(this IASDB asdb, out LiveMonitorSettingModel liveMonitorSetting)
        {
            liveMonitorSetting = null;
            return asdb.GetLiveMonitorInfo(ref liveMonitorSetting);
        }

        /// <summary>IASDB.GetExternalGroupInfo with the model as a result only.</summary>
        public static int GetExternalGroupInfo(this IASDB asdb, int groupNo, out CameraGroupModel group)
        {
            group = null;
            return asdb.GetExternalGroupInfo(groupNo, ref group);
        }

        /// <summary>IASDB.GetExternalConnectionInfo with the model as a result only.</summary>
        public static int GetExternalConnectionInfo(this IASDB asdb, out ExternalConnInfoSettingModel externalConnection)
        {
            externalConnection = null;
            return asdb.GetExternalConnectionInfo(ref externalConnection);
        }

        /// <summary>IASDB.GetControllerCameraInfo with the caller's model replaced by the result.</summary>
        public static int GetControllerCameraInfo(this IASDB asdb, int cameraNo, ref CameraModel camera)
        {
            return asdb.GetControllerCameraInfo(cameraNo, out camera);
        }
    }
}
