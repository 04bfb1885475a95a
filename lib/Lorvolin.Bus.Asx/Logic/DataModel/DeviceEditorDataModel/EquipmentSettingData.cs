using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>Saves a piece of equipment read from the device, with its microphones and motion detection settings.</summary>
    public class EquipmentSettingData
    {
        /// <summary>The save went through.</summary>
        private const int RESULT_OK = 0;

        /// <summary>The database refused the equipment.</summary>
        private const int RESULT_NG = 1;

        /// <summary>
        /// Saves the equipment: adds it when new, otherwise updates it (the database gives a new one its IDs).
        /// The motion detection settings are put on the cameras of their channels first; then each microphone
        /// is linked to the camera of its channel and saved.
        /// </summary>
        /// <param name="recorderInfo">The equipment with its cameras; gets the IDs the database gave.</param>
        /// <param name="editType">New, edit or overwrite.</param>
        /// <param name="dicChMicModel">Microphones by the channel they are linked to.</param>
        /// <param name="dicMicChannelCh">For a microphone's own camera ID, the channel it is linked to.</param>
        /// <param name="pcMorInfoList">Motion detection settings by channel.</param>
        /// <returns><see cref="RESULT_OK"/> or <see cref="RESULT_NG"/>.</returns>
        public int SaveRecoderInfo(ref EquipmentModel recorderInfo, EquipmentCatalogSetting.EditType editType,
            Dictionary<int, NetworkMicModel> dicChMicModel, Dictionary<int, int> dicMicChannelCh,
            SortedList<int, List<PCMORSettingModel>> pcMorInfoList)
        {
            if (recorderInfo == null)
            {
                return RESULT_NG;
            }
            ApplyPcMor(recorderInfo, pcMorInfoList);

            IASDB asdb = ASDBRemoteObjectManager.Instance.ASDB;
            int ret = editType == EquipmentCatalogSetting.EditType.New
                ? asdb.AddEquipmentInfo(ref recorderInfo)
                : asdb.UpdateEquipmentInfo(ref recorderInfo);
            if (ret != 0 || recorderInfo == null)
            {
                APLog.Print("EquipmentSettingData", APLog.LogLevel.Error, "saving equipment failed: " + ret);
                return RESULT_NG;
            }
            // again, so that the settings carry the IDs the database gave a new equipment
            ApplyPcMor(recorderInfo, pcMorInfoList);

            foreach (NetworkMicModel mic in LinkMicrophones(recorderInfo, dicChMicModel, dicMicChannelCh))
            {
                if (asdb.SetNetworkMicSetting(mic) != 0)
                {
                    APLog.Print("EquipmentSettingData", APLog.LogLevel.Error, "saving microphone failed: " + mic.NetworkMicId);
                    return RESULT_NG;
                }
            }
            return RESULT_OK;
        }

        /// <summary>Puts the motion detection setting of each channel on the camera of that channel.</summary>
        private static void ApplyPcMor(EquipmentModel equipment, SortedList<int, List<PCMORSettingModel>> pcMorInfoList)
        {
            if (equipment == null || equipment.CameraList == null || pcMorInfoList == null)
            {
                return;
            }
            foreach (CameraModel camera in equipment.CameraList.Values)
            {
                List<PCMORSettingModel> settings;
                if (camera == null || !pcMorInfoList.TryGetValue(camera.ChannelId, out settings) || settings == null || settings.Count == 0)
                {
                    continue;
                }
                PCMORSettingModel setting = settings[0];
                camera.PCMOREnableFlag = setting.EnableFlag;
                camera.PCMORInitialLearn = setting.InitialLearn;
                camera.PCMORNormalLearn = setting.NormalLearn;
                foreach (PCMORSettingModel item in settings)
                {
                    item.EquipmentID = equipment.EquipmentId;
                    item.CameraID = camera.CameraId;
                }
            }
        }

        /// <summary>
        /// Links each microphone to the camera of its channel on the equipment: the channel is the key of
        /// <paramref name="dicChMicModel"/>, or, when <paramref name="dicMicChannelCh"/> names one for the
        /// microphone's own camera ID, that channel. A microphone whose channel has no camera is left out.
        /// </summary>
        /// <returns>The microphones linked.</returns>
        private static List<NetworkMicModel> LinkMicrophones(EquipmentModel equipment, Dictionary<int, NetworkMicModel> dicChMicModel,
            Dictionary<int, int> dicMicChannelCh)
        {
            List<NetworkMicModel> linked = new List<NetworkMicModel>();
            if (equipment == null || equipment.CameraList == null || dicChMicModel == null)
            {
                return linked;
            }
            foreach (KeyValuePair<int, NetworkMicModel> pair in dicChMicModel)
            {
                NetworkMicModel mic = pair.Value;
                if (mic == null)
                {
                    continue;
                }
                int channel = pair.Key;
                int mapped;
                if (dicMicChannelCh != null && dicMicChannelCh.TryGetValue(mic.NetworkMicId, out mapped))
                {
                    channel = mapped;
                }
                foreach (CameraModel camera in equipment.CameraList.Values)
                {
                    if (camera != null && camera.ChannelId == channel)
                    {
                        mic.LinkageCameraId = camera.CameraId;
                        linked.Add(mic);
                        break;
                    }
                }
            }
            return linked;
        }
    }
}
