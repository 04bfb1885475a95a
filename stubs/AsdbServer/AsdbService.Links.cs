// Stand-in for the database service of the server PC (ASDBRemoteObject): controller and external numbers,
// alarm and external device linkages, POS terminals, face-matching servers and network microphones.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    public sealed partial class AsdbService
    {
        #region Controller and external numbers

        public int GetControllerCameraInfo(int cameraNo, out CameraModel camera)
        {
            lock (_data.Lock)
            {
                camera = CameraByNumber(_data.ControllerCameras, cameraNo);
                return camera != null ? OK : ERR;
            }
        }

        public int GetControllerGroupInfo(int groupNo, out CameraGroupModel group)
        {
            lock (_data.Lock)
            {
                group = GroupByNumber(_data.ControllerGroups, groupNo);
                return group != null ? OK : ERR;
            }
        }

        public int GetControllerSequenceInfo(int sequenceNo, out SequenceListModel sequence)
        {
            lock (_data.Lock)
            {
                sequence = SequenceByNumber(_data.ControllerSequences, sequenceNo);
                return sequence != null ? OK : ERR;
            }
        }

        public int GetExternalCameraInfo(int cameraNo, ref CameraModel camera)
        {
            lock (_data.Lock)
            {
                camera = CameraByNumber(_data.ExternalCameras, cameraNo);
                return camera != null ? OK : ERR;
            }
        }

        public int GetExternalGroupInfo(int groupNo, ref CameraGroupModel group)
        {
            lock (_data.Lock)
            {
                group = GroupByNumber(_data.ExternalGroups, groupNo);
                return group != null ? OK : ERR;
            }
        }

        public int GetExternalSequenceInfo(int sequenceNo, ref SequenceListModel sequence)
        {
            lock (_data.Lock)
            {
                sequence = SequenceByNumber(_data.ExternalSequences, sequenceNo);
                return sequence != null ? OK : ERR;
            }
        }

        public int GetControllerCameraNumberList(out List<ControllerCameraNumberSettingModel> numbers)
        {
            lock (_data.Lock)
            {
                numbers = _data.ControllerCameras.Select(n => new ControllerCameraNumberSettingModel
                    { CameraNumber = n.Key, CameraId = n.Value, EquipmentId = EquipmentOfCamera(n.Value) }).ToList();
                return OK;
            }
        }

        public int SetControllerCameraNumberList(List<ControllerCameraNumberSettingModel> numbers)
        {
            return SetNumbers(() => _data.ControllerCameras, numbers, n => n.CameraNumber, n => n.CameraId);
        }

        public int GetControllerSequenceNumberList(out List<ControllerSequenceNumberSettingModel> numbers)
        {
            lock (_data.Lock)
            {
                numbers = _data.ControllerSequences.Select(n => new ControllerSequenceNumberSettingModel
                    { SequenceNumber = n.Key, SequenceSeq = n.Value }).ToList();
                return OK;
            }
        }

        public int SetControllerSequenceNumberList(List<ControllerSequenceNumberSettingModel> numbers)
        {
            return SetNumbers(() => _data.ControllerSequences, numbers, n => n.SequenceNumber, n => n.SequenceSeq);
        }

        public int GetExternalCameraNumberList(out List<ExternalCameraNumberSettingModel> numbers)
        {
            lock (_data.Lock)
            {
                numbers = _data.ExternalCameras.Select(n => new ExternalCameraNumberSettingModel
                    { CameraNumber = n.Key, CameraId = n.Value, EquipmentId = EquipmentOfCamera(n.Value) }).ToList();
                return OK;
            }
        }

        public int SetExternalCameraNumberList(List<ExternalCameraNumberSettingModel> numbers)
        {
            return SetNumbers(() => _data.ExternalCameras, numbers, n => n.CameraNumber, n => n.CameraId);
        }

        public int GetExternalGroupNumberList(out List<ExternalGroupNumberSettingModel> numbers)
        {
            lock (_data.Lock)
            {
                numbers = _data.ExternalGroups.Select(n => new ExternalGroupNumberSettingModel
                    { GroupNumber = n.Key, GroupSeq = n.Value }).ToList();
                return OK;
            }
        }

        public int SetExternalGroupNumberList(List<ExternalGroupNumberSettingModel> numbers)
        {
            return SetNumbers(() => _data.ExternalGroups, numbers, n => n.GroupNumber, n => n.GroupSeq);
        }

        public int GetExternalSequenceNumberList(out List<ExternalSequenceNumberSettingModel> numbers)
        {
            lock (_data.Lock)
            {
                numbers = _data.ExternalSequences.Select(n => new ExternalSequenceNumberSettingModel
                    { SequenceNumber = n.Key, SequenceSeq = n.Value }).ToList();
                return OK;
            }
        }

        public int SetExternalSequenceNumberList(List<ExternalSequenceNumberSettingModel> numbers)
        {
            return SetNumbers(() => _data.ExternalSequences, numbers, n => n.SequenceNumber, n => n.SequenceSeq);
        }

        /// <summary>Replaces a table of numbers (number to id); a number may be given once.</summary>
        private int SetNumbers<T>(Func<Dictionary<int, int>> table, List<T> numbers, Func<T, int> number, Func<T, int> id)
        {
            if (numbers == null)
            {
                return ERR;
            }
            if (numbers.Select(number).Distinct().Count() != numbers.Count)
            {
                return DUPLICATE;
            }
            lock (_data.Lock)
            {
                Dictionary<int, int> idsByNumber = table();
                idsByNumber.Clear();
                foreach (T entry in numbers)
                {
                    idsByNumber[number(entry)] = id(entry);
                }
                _data.Touch();
                return OK;
            }
        }

        private int EquipmentOfCamera(int cameraId)
        {
            CameraModel camera = _data.FindCamera(cameraId);
            return camera != null ? camera.EquipmentId : 0;
        }

        private CameraModel CameraByNumber(Dictionary<int, int> numbers, int number)
        {
            int cameraId;
            return numbers.TryGetValue(number, out cameraId) ? _data.FindCamera(cameraId) : null;
        }

        private CameraGroupModel GroupByNumber(Dictionary<int, int> numbers, int number)
        {
            int groupSeq;
            GroupSettingModel group = numbers.TryGetValue(number, out groupSeq) ? _data.Groups.Get(groupSeq) : null;
            return group != null ? ToCameraGroup(group) : null;
        }

        private SequenceListModel SequenceByNumber(Dictionary<int, int> numbers, int number)
        {
            int sequenceSeq;
            SequenceRecord sequence = numbers.TryGetValue(number, out sequenceSeq) ? _data.Sequences.Get(sequenceSeq) : null;
            return sequence != null ? ToSequence(sequence) : null;
        }

        #endregion

        #region External devices and linkages

        public int GetExDeviceSetting(ref ExDeviceSetting exDeviceSetting)
        {
            return GetSetting(ref exDeviceSetting);
        }

        public int SetExDeviceLinkage(ExDeviceLinkageModel linkage, bool update, ref int id)
        {
            if (linkage == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (update)
                {
                    if (id != 0)
                    {
                        // a linkage overwriting the one its registration or update was answered with
                        linkage.ExDeviceLinkageID = id;
                    }
                    // moved onto another linkage's alarm, source and target: answered as an add is
                    ExDeviceLinkageModel other = _data.ExDeviceLinkages.Where(l => l.ExDeviceLinkageID != linkage.ExDeviceLinkageID
                        && l.AlarmType == linkage.AlarmType && l.EquipmentID == linkage.EquipmentID && l.CameraID == linkage.CameraID
                        && l.Category == linkage.Category && l.Action == linkage.Action && l.ActionTargetID == linkage.ActionTargetID).FirstOrDefault();
                    if (other != null)
                    {
                        id = other.ExDeviceLinkageID;
                        return DUPLICATE;
                    }
                    if (!_data.ExDeviceLinkages.Update(linkage))
                    {
                        return ERR;
                    }
                    id = linkage.ExDeviceLinkageID;
                }
                else
                {
                    // the same alarm of the same source driving the same target is registered once
                    ExDeviceLinkageModel same = _data.ExDeviceLinkages.Where(l => l.AlarmType == linkage.AlarmType
                        && l.EquipmentID == linkage.EquipmentID && l.CameraID == linkage.CameraID && l.Category == linkage.Category
                        && l.Action == linkage.Action && l.ActionTargetID == linkage.ActionTargetID).FirstOrDefault();
                    if (same != null)
                    {
                        id = same.ExDeviceLinkageID;
                        return DUPLICATE;
                    }
                    linkage.ExDeviceLinkageID = 0;
                    id = _data.ExDeviceLinkages.Insert(linkage);
                }
                _data.Touch();
                return OK;
            }
        }

        public int DeleteExDeviceLinkage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                _data.ExDeviceLinkages.DeleteWhere(l => idList.Contains(l.ExDeviceLinkageID));
                _data.Touch();
                return OK;
            }
        }

        public int DeleteExDeviceLinkageFromEquipment()
        {
            lock (_data.Lock)
            {
                _data.ExDeviceLinkages.DeleteWhere(l => l.EquipmentID != 0 && !_data.Equipments.Contains(l.EquipmentID));
                _data.Touch();
                return OK;
            }
        }

        public int AddAlarmLinkageSetting(AlarmLinkageModel alarmLinkage, ref int id)
        {
            if (alarmLinkage == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                // one group is shown for an alarm of a source
                AlarmLinkageModel same = _data.AlarmLinkages.Where(l => l.AlarmType == alarmLinkage.AlarmType
                    && l.EquipmentID == alarmLinkage.EquipmentID && l.CameraID == alarmLinkage.CameraID).FirstOrDefault();
                if (same != null)
                {
                    id = same.AlarmLinkageID;
                    return DUPLICATE;
                }
                alarmLinkage.AlarmLinkageID = 0;
                id = _data.AlarmLinkages.Insert(alarmLinkage);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateAlarmLinkageSetting(AlarmLinkageModel alarmLinkage, ref int id)
        {
            if (alarmLinkage == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                // moved onto another linkage's alarm and source: answered as an add is
                AlarmLinkageModel other = _data.AlarmLinkages.Where(l => l.AlarmLinkageID != alarmLinkage.AlarmLinkageID && l.AlarmType == alarmLinkage.AlarmType
                    && l.EquipmentID == alarmLinkage.EquipmentID && l.CameraID == alarmLinkage.CameraID).FirstOrDefault();
                if (other != null)
                {
                    id = other.AlarmLinkageID;
                    return DUPLICATE;
                }
                if (!_data.AlarmLinkages.Update(alarmLinkage))
                {
                    return ERR;
                }
                id = alarmLinkage.AlarmLinkageID;
                _data.Touch();
                return OK;
            }
        }

        public int DeleteAlarmLinkageSetting(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                _data.AlarmLinkages.DeleteWhere(l => idList.Contains(l.AlarmLinkageID));
                _data.Touch();
                return OK;
            }
        }

        public int GetAlarmLinkageSettingList(ref Collection<AlarmLinkageModel> alarmLinkages)
        {
            lock (_data.Lock)
            {
                alarmLinkages = new Collection<AlarmLinkageModel>(_data.AlarmLinkages.All());
                return OK;
            }
        }

        public int GetExDeviceLinkageList(ref Collection<ExDeviceLinkageModel> exDeviceLinkages)
        {
            lock (_data.Lock)
            {
                exDeviceLinkages = new Collection<ExDeviceLinkageModel>(_data.ExDeviceLinkages.All());
                return OK;
            }
        }

        #endregion

        #region POS terminals and face-matching servers

        public int AddPOSInfo(EquipmentModel equipment, Dictionary<int, POSLinkageCameraModel> linkageCameras)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (IsDuplicateEquipment(equipment, 0))
                {
                    return DUPLICATE;
                }
                equipment.EquipmentId = NextEquipmentId();
                _data.Equipments.Insert(equipment);
                _data.PosLinkages[equipment.EquipmentId] = AsdbData.Copy(linkageCameras) ?? new Dictionary<int, POSLinkageCameraModel>();
                _data.Touch();
                return OK;
            }
        }

        public int UpdatePOSInfo(EquipmentModel equipment, Dictionary<int, POSLinkageCameraModel> linkageCameras)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (IsDuplicateEquipment(equipment, equipment.EquipmentId))
                {
                    return DUPLICATE;
                }
                if (!_data.Equipments.Update(equipment))
                {
                    return ERR;
                }
                _data.PosLinkages[equipment.EquipmentId] = AsdbData.Copy(linkageCameras) ?? new Dictionary<int, POSLinkageCameraModel>();
                _data.Touch();
                return OK;
            }
        }

        public int GetPOSInfo(int equipmentId, ref Dictionary<int, POSLinkageCameraModel> linkageCameras)
        {
            lock (_data.Lock)
            {
                Dictionary<int, POSLinkageCameraModel> stored;
                if (!_data.PosLinkages.TryGetValue(equipmentId, out stored))
                {
                    linkageCameras = new Dictionary<int, POSLinkageCameraModel>();
                    return ERR;
                }
                linkageCameras = AsdbData.Copy(stored);
                return OK;
            }
        }

        public int AddFMServerInfo(EquipmentModel equipment, ServerNodeInfoData serverNodeInfo)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (IsDuplicateEquipment(equipment, 0))
                {
                    return ERR;
                }
                equipment.EquipmentId = NextEquipmentId();
                _data.Equipments.Insert(equipment);
                StoreServerNode(equipment.EquipmentId, serverNodeInfo);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateFMServerInfo(EquipmentModel equipment, ServerNodeInfoData serverNodeInfo)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (IsDuplicateEquipment(equipment, equipment.EquipmentId) || !_data.Equipments.Update(equipment))
                {
                    return ERR;
                }
                StoreServerNode(equipment.EquipmentId, serverNodeInfo);
                _data.Touch();
                return OK;
            }
        }

        public int GetFMServerCameraInfo(ref EquipmentModel equipment, ref ServerNodeInfoData serverNodeInfo)
        {
            if (equipment == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                EquipmentModel stored = _data.Equipments.Get(equipment.EquipmentId);
                ServerNodeInfoData node;
                if (stored == null || !_data.FMServerNodes.TryGetValue(stored.EquipmentId, out node))
                {
                    return ERR;
                }
                equipment = stored;
                serverNodeInfo = AsdbData.Copy(node);
                return OK;
            }
        }

        private void StoreServerNode(int equipmentId, ServerNodeInfoData serverNodeInfo)
        {
            if (serverNodeInfo == null)
            {
                _data.FMServerNodes.Remove(equipmentId);
                _data.FMServers.Remove(equipmentId);
                return;
            }
            _data.FMServerNodes[equipmentId] = AsdbData.Copy(serverNodeInfo);
            _data.FMServers[equipmentId] = new FMServerInfoModel { EquipmentId = equipmentId, OperationMode = serverNodeInfo.OperationMode };
        }

        public int GetFMServerNodeList(int equipmentId, ref FMServerInfoModel serverInfo)
        {
            lock (_data.Lock)
            {
                FMServerInfoModel stored;
                if (!_data.FMServers.TryGetValue(equipmentId, out stored))
                {
                    return ERR;
                }
                serverInfo = AsdbData.Copy(stored);
                return OK;
            }
        }

        /// <summary>Whether another equipment (not the one with the id) has the name, or the address and port.</summary>
        private bool IsDuplicateEquipment(EquipmentModel equipment, int equipmentId)
        {
            return _data.Equipments.Where(e => e.EquipmentId != equipmentId
                && ((!string.IsNullOrEmpty(equipment.EquipmentName) && e.EquipmentName == equipment.EquipmentName)
                    || (!string.IsNullOrEmpty(equipment.IPAddress) && e.IPAddress == equipment.IPAddress && e.HttpPortNo == equipment.HttpPortNo))).Count > 0;
        }

        #endregion

        #region Network microphones

        public int GetSelectNetworkMicSetting(int cameraId, ref NetworkMicModel networkMic)
        {
            lock (_data.Lock)
            {
                networkMic = _data.NetworkMics.Get(cameraId);
                return networkMic != null ? OK : ERR;
            }
        }

        public int GetMicLinkageInfo(int cameraId, ref NetworkMicModel networkMic, bool linkedOnly)
        {
            lock (_data.Lock)
            {
                networkMic = _data.NetworkMics.Where(m => m.LinkageCameraId == cameraId).FirstOrDefault()
                    ?? (linkedOnly ? null : _data.NetworkMics.Get(cameraId));
                return networkMic != null ? OK : ERR;
            }
        }

        public int SetNetworkMicSetting(NetworkMicModel networkMic)
        {
            if (networkMic == null || networkMic.NetworkMicId <= 0)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (_data.NetworkMics.Contains(networkMic.NetworkMicId))
                {
                    return DUPLICATE;
                }
                _data.NetworkMics.Insert(networkMic);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateNetworkMicSetting(NetworkMicModel networkMic)
        {
            if (networkMic == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (!_data.NetworkMics.Update(networkMic))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        #endregion
    }
}
