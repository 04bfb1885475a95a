// Stand-in for the database service of the server PC (ASDBRemoteObject): equipments and cameras.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    public sealed partial class AsdbService
    {
        /// <summary>Equipment types GetEquipmentInfoList(ref) lists: the equipments with cameras.</summary>
        private static readonly int[] CameraEquipmentTypes =
        {
            (int)DBEquipmentType.Recorder, (int)DBEquipmentType.Camera, (int)DBEquipmentType.VideoEncoder,
        };

        #region On-line equipments

        public int GetEquipmentInfo(int equipmentId, ref EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                equipment = _data.Equipments.Get(equipmentId);
                // the equipment alone: its callers add the cameras they show (GetCameraList reads them)
                equipment?.CameraList.Clear();
                return equipment != null ? OK : ERR;
            }
        }

        public int GetEquipmentInfoList(ref Collection<EquipmentModel> equipmentList)
        {
            lock (_data.Lock)
            {
                equipmentList = new Collection<EquipmentModel>(_data.Equipments.Where(e => CameraEquipmentTypes.Contains(e.EquipmentType)));
                return OK;
            }
        }

        public int GetEquipmentInfoList(int equipmentType, ref Collection<EquipmentModel> equipmentList)
        {
            lock (_data.Lock)
            {
                equipmentList = new Collection<EquipmentModel>(_data.Equipments.Where(e => e.EquipmentType == equipmentType));
                return OK;
            }
        }

        public int GetEquipmentInfoAllList(ref Collection<EquipmentModel> equipmentList)
        {
            lock (_data.Lock)
            {
                equipmentList = new Collection<EquipmentModel>(_data.Equipments.All());
                return OK;
            }
        }

        public int AddEquipmentInfo(ref EquipmentModel equipment)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                equipment.EquipmentId = NextEquipmentId();
                AssignCameraIds(equipment);
                _data.Equipments.Insert(equipment);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateEquipmentInfo(ref EquipmentModel equipment)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (!_data.Equipments.Contains(equipment.EquipmentId))
                {
                    return ERR;
                }
                AssignCameraIds(equipment);
                _data.Equipments.Update(equipment);
                _data.Touch();
                return OK;
            }
        }

        public int DeleteEquipmentInfo(EquipmentModel equipment)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                EquipmentModel stored = _data.Equipments.Get(equipment.EquipmentId);
                if (stored == null)
                {
                    return ERR;
                }
                foreach (CameraModel camera in stored.CameraList.Values)
                {
                    RemoveCameraReferences(camera.CameraId);
                }
                _data.Equipments.Delete(stored.EquipmentId);
                _data.PosLinkages.Remove(stored.EquipmentId);
                _data.FMServers.Remove(stored.EquipmentId);
                _data.FMServerNodes.Remove(stored.EquipmentId);
                _data.FishEyeChannels.Remove(stored.EquipmentId);
                _data.Touch();
                return OK;
            }
        }

        public int DeleteEquipmentsInfo(List<EquipmentModel> equipmentList)
        {
            if (equipmentList == null)
            {
                return ERR;
            }
            int result = OK;
            foreach (EquipmentModel equipment in equipmentList)
            {
                if (DeleteEquipmentInfo(equipment) != OK)
                {
                    result = ERR;
                }
            }
            return result;
        }

        public int AddIndependentEquipmentInfo(EquipmentModel equipment, ref int equipmentId, ref int cameraId)
        {
            int ret = AddEquipmentInfo(ref equipment);
            if (ret == OK)
            {
                equipmentId = equipment.EquipmentId;
                cameraId = equipment.CameraList.Count > 0 ? equipment.CameraList.Values[0].CameraId : 0;
            }
            return ret;
        }

        public int UpdateIndependentEquipmentInfo(EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                // each channel of a camera of its own keeps the camera number the database gave it
                EquipmentModel stored = equipment == null ? null : _data.Equipments.Get(equipment.EquipmentId);
                CameraModel kept;
                foreach (KeyValuePair<int, CameraModel> pair in stored == null ? new SortedList<int, CameraModel>() : equipment.CameraList)
                {
                    if (stored.CameraList.TryGetValue(pair.Key, out kept))
                    {
                        pair.Value.CameraId = kept.CameraId;
                    }
                }
                return UpdateEquipmentInfo(ref equipment);
            }
        }

        public int UpdateIndependentEquipmentInfo(EquipmentModel equipment, ref int cameraId)
        {
            int ret = UpdateIndependentEquipmentInfo(equipment);
            if (ret == OK)
            {
                cameraId = equipment.CameraList.Count > 0 ? equipment.CameraList.Values[0].CameraId : 0;
            }
            return ret;
        }

        #endregion

        #region Cameras

        public int GetCameraInfo(int cameraId, ref CameraModel camera)
        {
            lock (_data.Lock)
            {
                camera = _data.FindCamera(cameraId);
                return camera != null ? OK : ERR;
            }
        }

        public int GetCameraList(ref Collection<CameraModel> cameraList)
        {
            lock (_data.Lock)
            {
                cameraList = new Collection<CameraModel>(_data.AllCameras());
                return OK;
            }
        }

        public int GetCameraList(int equipmentId, ref Collection<CameraModel> cameraList)
        {
            lock (_data.Lock)
            {
                EquipmentModel equipment = _data.Equipments.Get(equipmentId);
                if (equipment == null)
                {
                    cameraList = new Collection<CameraModel>();
                    return ERR;
                }
                cameraList = new Collection<CameraModel>(equipment.CameraList.Values.ToList());
                return OK;
            }
        }

        public int CheckCamId(int cameraId)
        {
            lock (_data.Lock)
            {
                return CountCameraReferences(cameraId);
            }
        }

        public int CheckMicId(int cameraId)
        {
            lock (_data.Lock)
            {
                return _data.NetworkMics.Contains(cameraId) ? 1 : 0;
            }
        }

        public int InitializeCameraIdSpecifiedCamera(int cameraId)
        {
            lock (_data.Lock)
            {
                RemoveCameraReferences(cameraId);
                _data.Touch();
                return OK;
            }
        }

        public bool CheckAuxOrPreset(int cameraId)
        {
            lock (_data.Lock)
            {
                List<PresetInfoModel> presets;
                return _data.AuxNamedCameras.Contains(cameraId) || (_data.Presets.TryGetValue(cameraId, out presets) && presets.Count > 0);
            }
        }

        public int GetPresetInfoList(int cameraId, ref List<PresetInfoModel> presetList)
        {
            lock (_data.Lock)
            {
                List<PresetInfoModel> presets;
                presetList = _data.Presets.TryGetValue(cameraId, out presets) ? presets.Select(AsdbData.Copy).ToList() : new List<PresetInfoModel>();
                return OK;
            }
        }

        public int ConfirmCameraInfoUsage(CameraModel camera)
        {
            lock (_data.Lock)
            {
                return camera == null ? 0 : CountCameraReferences(camera.CameraId);
            }
        }

        public int ConfirmEquipmentInfoUsage(EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                EquipmentModel stored = equipment == null ? null : _data.Equipments.Get(equipment.EquipmentId);
                return stored == null ? 0 : stored.CameraList.Values.Sum(c => CountCameraReferences(c.CameraId));
            }
        }

        public int ConfirmEquipmentInfoUsageFromEnableCamera(EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                EquipmentModel stored = equipment == null ? null : _data.Equipments.Get(equipment.EquipmentId);
                bool used = stored != null && stored.CameraList.Values
                    .Where(c => !equipment.CameraList.ContainsKey(c.ChannelId))
                    .Any(c => CountCameraReferences(c.CameraId) > 0);
                return (int)(used ? ASDBRetError_def.ASDB_DHM_RTN_STATUS.RTN_USED : ASDBRetError_def.ASDB_DHM_RTN_STATUS.RTN_OK);
            }
        }

        #endregion

        #region Fisheye

        public int DeleteEnableFishEyeCameraFromTable(EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                _data.FishEyeChannels.Remove(equipment.EquipmentId);
                _data.Touch();
                return OK;
            }
        }

        public int AddFishEyeCameraChannelAll(EquipmentModel equipment)
        {
            return AddFishEyeChannels(equipment, equipment.CameraList.Values);
        }

        public int AddFishEyeCameraChannelOne(EquipmentModel equipment)
        {
            return AddFishEyeChannels(equipment, equipment.CameraList.Values.Take(1));
        }

        private int AddFishEyeChannels(EquipmentModel equipment, IEnumerable<CameraModel> cameras)
        {
            lock (_data.Lock)
            {
                SortedDictionary<int, FishEyeChannel> channels;
                if (!_data.FishEyeChannels.TryGetValue(equipment.EquipmentId, out channels))
                {
                    channels = new SortedDictionary<int, FishEyeChannel>();
                    _data.FishEyeChannels[equipment.EquipmentId] = channels;
                }
                foreach (CameraModel camera in cameras)
                {
                    channels[camera.ChannelId] = new FishEyeChannel { CameraId = camera.CameraId };
                }
                _data.Touch();
                return OK;
            }
        }

        public int CheckAllEnable(EquipmentModel equipment)
        {
            lock (_data.Lock)
            {
                SortedDictionary<int, FishEyeChannel> channels;
                if (!_data.FishEyeChannels.TryGetValue(equipment.EquipmentId, out channels))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        public bool CheckFishEyeCropInfo(int cameraId)
        {
            lock (_data.Lock)
            {
                return _data.FishEyeCrops.ContainsKey(cameraId);
            }
        }

        public int DeleteFishEyeCropInfo(int cameraId)
        {
            lock (_data.Lock)
            {
                if (!_data.FishEyeCrops.Remove(cameraId))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        public bool JudgeAndGetCroppingType(int cameraId, out int croppingType)
        {
            lock (_data.Lock)
            {
                return _data.FishEyeCrops.TryGetValue(cameraId, out croppingType);
            }
        }

        #endregion

        #region Off-line equipments

        public int GetOffLineEquipmentInfoAllList(ref Collection<EquipmentModel> equipmentList)
        {
            lock (_data.Lock)
            {
                equipmentList = new Collection<EquipmentModel>(_data.OffLineEquipments.All());
                return OK;
            }
        }

        public int AddOffLineEquipmentInfo(ref EquipmentModel equipment, ScheduleDataModel schedule,
            TimeSyncSettingDataModel timeSyncSetting, Dictionary<int, AdvancedSettingDataModel> advancedSettings)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                equipment.EquipmentId = NextEquipmentId();
                AssignCameraIds(equipment);
                _data.OffLineEquipments.Insert(equipment);
                _data.OffLineExtras[equipment.EquipmentId] = new OffLineSettings
                {
                    Schedule = AsdbData.Copy(schedule),
                    TimeSync = AsdbData.Copy(timeSyncSetting),
                    AdvancedSettings = AsdbData.Copy(advancedSettings),
                };
                _data.Touch();
                return OK;
            }
        }

        public int UpdateOffLineEquipmentInfo(ref EquipmentModel equipment, ScheduleDataModel schedule,
            TimeSyncSettingDataModel timeSyncSetting, Dictionary<int, AdvancedSettingDataModel> advancedSettings)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (!_data.OffLineEquipments.Contains(equipment.EquipmentId))
                {
                    return ERR;
                }
                AssignCameraIds(equipment);
                _data.OffLineEquipments.Update(equipment);
                OffLineSettings extras;
                if (!_data.OffLineExtras.TryGetValue(equipment.EquipmentId, out extras))
                {
                    extras = new OffLineSettings();
                    _data.OffLineExtras[equipment.EquipmentId] = extras;
                }
                extras.Schedule = schedule != null ? AsdbData.Copy(schedule) : extras.Schedule;
                extras.TimeSync = timeSyncSetting != null ? AsdbData.Copy(timeSyncSetting) : extras.TimeSync;
                extras.AdvancedSettings = advancedSettings != null ? AsdbData.Copy(advancedSettings) : extras.AdvancedSettings;
                _data.Touch();
                return OK;
            }
        }

        public int AddOffLineIndependentEquipmentInfo(EquipmentModel equipment, Dictionary<int, AdvancedSettingDataModel> advancedSettings,
            ref int equipmentId, ref int cameraId)
        {
            int ret = AddOffLineEquipmentInfo(ref equipment, null, null, advancedSettings);
            if (ret == OK)
            {
                equipmentId = equipment.EquipmentId;
                cameraId = equipment.CameraList.Count > 0 ? equipment.CameraList.Values[0].CameraId : 0;
            }
            return ret;
        }

        public int UpdateOffLineIndependentEquipmentInfo(EquipmentModel equipment, Dictionary<int, AdvancedSettingDataModel> advancedSettings)
        {
            return UpdateOffLineEquipmentInfo(ref equipment, null, null, advancedSettings);
        }

        public int DeleteOffLineEquipmentInfo(EquipmentModel equipment)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (!_data.OffLineEquipments.Delete(equipment.EquipmentId))
                {
                    return ERR;
                }
                _data.OffLineExtras.Remove(equipment.EquipmentId);
                _data.Touch();
                return OK;
            }
        }

        public int GetTimeSyncSetting(int equipmentId, ref TimeSyncSettingDataModel timeSyncSetting)
        {
            lock (_data.Lock)
            {
                OffLineSettings extras;
                if (_data.OffLineExtras.TryGetValue(equipmentId, out extras) && extras.TimeSync != null)
                {
                    timeSyncSetting = AsdbData.Copy(extras.TimeSync);
                }
                else
                {
                    timeSyncSetting = new TimeSyncSettingDataModel { EquipmentId = equipmentId };
                }
                return OK;
            }
        }

        #endregion

        #region Helpers

        /// <summary>An equipment id that neither an on-line nor an off-line equipment has.</summary>
        private int NextEquipmentId()
        {
            return Math.Max(_data.Equipments.NextKey(), _data.OffLineEquipments.NextKey());
        }

        /// <summary>Gives each camera of the equipment without an id a new one, and the equipment's id.</summary>
        private void AssignCameraIds(EquipmentModel equipment)
        {
            int next = _data.NextCameraId();
            foreach (KeyValuePair<int, CameraModel> pair in equipment.CameraList)
            {
                CameraModel camera = pair.Value;
                if (camera.CameraId <= 0)
                {
                    camera.CameraId = next++;
                }
                camera.EquipmentId = equipment.EquipmentId;
                if (camera.ChannelId == 0)
                {
                    camera.ChannelId = pair.Key;
                }
            }
        }

        /// <summary>How many groups, maps, linkages, numbers and microphones refer to the camera.</summary>
        private int CountCameraReferences(int cameraId)
        {
            return _data.Groups.All().Sum(g => g.SettingInfoCollection.Count(i => i.CameraId == cameraId))
                + _data.Maps.All().Sum(m => m.CameraSettingInfoCollection.Count(i => i.OriginCameraId == cameraId))
                + _data.AlarmLinkages.Where(a => a.CameraID == cameraId).Count
                + _data.ExDeviceLinkages.Where(a => a.CameraID == cameraId).Count
                + _data.PosLinkages.Values.Sum(links => links.Values.Count(p => p.CameraID == cameraId))
                + _data.ControllerCameras.Values.Count(id => id == cameraId)
                + _data.ExternalCameras.Values.Count(id => id == cameraId)
                + _data.NetworkMics.Where(m => m.LinkageCameraId == cameraId).Count;
        }

        /// <summary>Removes every reference to the camera (and its presets and cropping).</summary>
        private void RemoveCameraReferences(int cameraId)
        {
            _data.Groups.Change(g => true, g =>
            {
                foreach (GroupSettingInfoModel info in g.SettingInfoCollection.Where(i => i.CameraId == cameraId).ToList())
                {
                    g.SettingInfoCollection.Remove(info);
                }
            });
            _data.Maps.Change(m => true, m =>
            {
                foreach (CameraSettingInfoModel info in m.CameraSettingInfoCollection.Where(i => i.OriginCameraId == cameraId).ToList())
                {
                    m.CameraSettingInfoCollection.Remove(info);
                }
            });
            _data.AlarmLinkages.DeleteWhere(a => a.CameraID == cameraId);
            _data.ExDeviceLinkages.DeleteWhere(a => a.CameraID == cameraId);
            foreach (Dictionary<int, POSLinkageCameraModel> links in _data.PosLinkages.Values)
            {
                foreach (int key in links.Where(p => p.Value.CameraID == cameraId).Select(p => p.Key).ToList())
                {
                    links.Remove(key);
                }
            }
            RemoveValues(_data.ControllerCameras, cameraId);
            RemoveValues(_data.ExternalCameras, cameraId);
            _data.NetworkMics.Change(m => m.LinkageCameraId == cameraId, m => m.LinkageCameraId = 0);
            _data.NetworkMics.Delete(cameraId);
            _data.Presets.Remove(cameraId);
            _data.AuxNamedCameras.Remove(cameraId);
            _data.FishEyeCrops.Remove(cameraId);
            _data.PcMorSettings.Remove(cameraId);
        }

        private static void RemoveValues(Dictionary<int, int> numbers, int value)
        {
            foreach (int key in numbers.Where(p => p.Value == value).Select(p => p.Key).ToList())
            {
                numbers.Remove(key);
            }
        }

        #endregion
    }
}
