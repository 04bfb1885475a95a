// Stand-in for the database service of the server PC (ASDBRemoteObject): camera groups, sequences and maps.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    public sealed partial class AsdbService
    {
        #region Groups

        public int GetGroupList(ref Collection<CameraGroupModel> groups)
        {
            lock (_data.Lock)
            {
                groups = new Collection<CameraGroupModel>(_data.Groups.All().Select(ToCameraGroup).ToList());
                return OK;
            }
        }

        public int AddGroupSetting(GroupSettingModel groupSetting)
        {
            if (groupSetting == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (_data.Groups.Where(g => g.GroupName == groupSetting.GroupName).Count > 0)
                {
                    return DUPLICATE;
                }
                _data.Groups.Insert(groupSetting);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateGroupSetting(GroupSettingModel groupSetting)
        {
            if (groupSetting == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (_data.Groups.Where(g => g.GroupName == groupSetting.GroupName && g.CameraGroupSeq != groupSetting.CameraGroupSeq).Count > 0)
                {
                    return DUPLICATE;
                }
                if (!_data.Groups.Update(groupSetting))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        public int DeleteGroupSetting(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                _data.Groups.DeleteWhere(g => idList.Contains(g.CameraGroupSeq));
                _data.Sequences.Change(s => true, s => s.GroupSeqs.RemoveAll(idList.Contains));
                RemoveValues(_data.ControllerGroups, idList);
                RemoveValues(_data.ExternalGroups, idList);
                _data.Touch();
                return OK;
            }
        }

        public int SetGroupHierarchyInfo(List<HierarchySettingModel> hierarchySettings, List<HierarchyGroupModel> hierarchyGroups)
        {
            lock (_data.Lock)
            {
                _data.HierarchyFolders = new List<HierarchySettingModel>(hierarchySettings ?? new List<HierarchySettingModel>());
                _data.HierarchyGroups = new List<HierarchyGroupModel>(hierarchyGroups ?? new List<HierarchyGroupModel>());
                _data.Touch();
                return OK;
            }
        }

        public int GetGroupHierarchyInfo(ref List<HierarchySettingModel> hierarchySettings, ref List<HierarchyGroupModel> hierarchyGroups)
        {
            lock (_data.Lock)
            {
                hierarchySettings = new List<HierarchySettingModel>(_data.HierarchyFolders);
                hierarchyGroups = new List<HierarchyGroupModel>(_data.HierarchyGroups);
                return OK;
            }
        }

        public int DeleteExtractionAudioInfo(Collection<GroupSettingModel> groups)
        {
            lock (_data.Lock)
            {
                _data.Touch();
                return OK;
            }
        }

        public int ConfirmSequenceUsage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                return _data.Sequences.Where(s => s.GroupSeqs.Any(idList.Contains)).Count;
            }
        }

        public int ConfirmSystemSettingUsage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                LiveMonitorSettingModel live = _data.GetSetting<LiveMonitorSettingModel>();
                int[] startGroups = { live.StartGroupSeq, live.StartGroupSeq1, live.StartGroupSeq2, live.StartGroupSeq3 };
                return startGroups.Count(idList.Contains);
            }
        }

        public int ConfirmSystemSettingASE202Usage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                return _data.ControllerGroups.Values.Count(idList.Contains);
            }
        }

        public int ConfirmAlarmLinkageUsage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                return _data.AlarmLinkages.Where(a => idList.Contains(a.GroupSeq)).Count;
            }
        }

        private CameraGroupModel ToCameraGroup(GroupSettingModel group)
        {
            CameraGroupModel model = new CameraGroupModel
            {
                GroupSeq = group.CameraGroupSeq,
                GroupName = group.GroupName,
                ScreenCount = group.ScreenCount,
                CameraGroupData = new Collection<CameraGroupDataModel>(),
            };
            // one entry per screen of the layout (201: 2 screens, 401: 4...), an empty one where a screen holds no camera
            int screens = group.ScreenCount >= 100 ? group.ScreenCount / 100 : group.ScreenCount;
            for (int areaNo = 1; areaNo <= screens; areaNo++)
            {
                GroupSettingInfoModel info = group.SettingInfoCollection.FirstOrDefault(i => i.AreaNo == areaNo) ?? new GroupSettingInfoModel { AreaNo = areaNo };
                CameraModel camera = _data.FindCamera(info.CameraId);
                model.CameraGroupData.Add(new CameraGroupDataModel
                {
                    AreaNo = info.AreaNo,
                    EquipmentId = info.EquipmentId,
                    CameraId = info.CameraId,
                    CameraName = camera != null ? camera.CameraName : string.Empty,
                    PanTiltType = camera != null ? camera.PanTiltType : 0,
                });
            }
            return model;
        }

        private static void RemoveValues(Dictionary<int, int> numbers, ICollection<int> values)
        {
            foreach (int key in numbers.Where(p => values.Contains(p.Value)).Select(p => p.Key).ToList())
            {
                numbers.Remove(key);
            }
        }

        #endregion

        #region Sequences

        public int GetSequenceList(ref Collection<SequenceListModel> sequenceList)
        {
            lock (_data.Lock)
            {
                sequenceList = new Collection<SequenceListModel>(_data.Sequences.All().Select(ToSequence).ToList());
                return OK;
            }
        }

        /// <summary>A sequence with the groups it shows, in their order.</summary>
        private SequenceListModel ToSequence(SequenceRecord sequence)
        {
            return new SequenceListModel
            {
                SequenceSeq = sequence.Sequence.SequenceSeq,
                SequenceName = sequence.Sequence.SequenceName,
                SeqCameraGroupData = new Collection<CameraGroupModel>(sequence.GroupSeqs.Select(_data.Groups.Get)
                    .Where(g => g != null).Select(ToCameraGroup).ToList()),
            };
        }

        #endregion

        #region Maps

        public int GetMapList(ref Collection<MapSettingModel> maps)
        {
            lock (_data.Lock)
            {
                maps = new Collection<MapSettingModel>(_data.Maps.All().OrderBy(m => m.MapOrder).ToList());
                return OK;
            }
        }

        public int AddMapSetting(MapSettingModel mapSetting)
        {
            if (mapSetting == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (_data.Maps.Where(m => m.MapName == mapSetting.MapName).Count > 0)
                {
                    return DUPLICATE;
                }
                if (mapSetting.MapOrder <= 0)
                {
                    mapSetting.MapOrder = _data.Maps.Count + 1;
                }
                NumberPlacedCameras(mapSetting);
                _data.Maps.Insert(mapSetting);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateMapSetting(List<MapSettingModel> mapSettings)
        {
            lock (_data.Lock)
            {
                int result = OK;
                foreach (MapSettingModel map in mapSettings ?? new List<MapSettingModel>())
                {
                    NumberPlacedCameras(map);
                    if (!_data.Maps.Update(map))
                    {
                        result = ERR;
                    }
                }
                _data.Touch();
                return result;
            }
        }

        public int UpdateMapOrder(List<MapSettingModel> mapSettings)
        {
            lock (_data.Lock)
            {
                int result = OK;
                foreach (MapSettingModel map in mapSettings ?? new List<MapSettingModel>())
                {
                    if (!_data.Maps.Contains(map.MapSeq))
                    {
                        result = ERR;
                        continue;
                    }
                    _data.Maps.Change(m => m.MapSeq == map.MapSeq, m => m.MapOrder = map.MapOrder);
                }
                _data.Touch();
                return result;
            }
        }

        public int DeleteMapSetting(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                _data.Maps.DeleteWhere(m => idList.Contains(m.MapSeq));
                _data.Maps.Change(m => true, m =>
                {
                    foreach (MapSettingInfoModel info in m.MapSettingInfoCollection.Where(i => idList.Contains(i.OriginMapSeq)).ToList())
                    {
                        m.MapSettingInfoCollection.Remove(info);
                    }
                });
                _data.Touch();
                return OK;
            }
        }

        public int GetMapImage(int mapSeq, out byte[] image)
        {
            lock (_data.Lock)
            {
                MapSettingModel map = _data.Maps.Get(mapSeq);
                image = map != null ? map.MapImage : null;
                return image != null ? OK : ERR;
            }
        }

        public int GetIconImage(int cameraId, out byte[] image)
        {
            lock (_data.Lock)
            {
                image = _data.Maps.All().SelectMany(m => m.CameraSettingInfoCollection)
                    .Where(i => i.CameraArrangeSeq == cameraId && i.CameraIconImage != null)
                    .Select(i => i.CameraIconImage).FirstOrDefault();
                return image != null ? OK : ERR;
            }
        }

        /// <summary>Gives each camera newly placed on the map (CameraArrangeSeq 0) a number no placed camera has; the map page asks its icon by it.</summary>
        private void NumberPlacedCameras(MapSettingModel map)
        {
            int next = _data.Maps.All().SelectMany(m => m.CameraSettingInfoCollection).Concat(map.CameraSettingInfoCollection)
                .Select(i => i.CameraArrangeSeq).DefaultIfEmpty(0).Max() + 1;
            foreach (CameraSettingInfoModel info in map.CameraSettingInfoCollection.Where(i => i.CameraArrangeSeq <= 0))
            {
                info.CameraArrangeSeq = next++;
            }
        }

        #endregion
    }
}
