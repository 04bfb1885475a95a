using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The numbers by which the controllers and the external systems call cameras, groups and sequences: one row for
    /// each camera, group or sequence of the database with its number (0: none), read from and written to the database.
    /// </summary>
    public static class NumberSettingAssistant
    {
        /// <summary>Highest number a controller or an external system can send.</summary>
        public const int MAX_NUMBER = ControllerCollection.MAX_CAMERA_NUMBER;

        /// <summary>The cameras with their controller numbers.</summary>
        /// <param name="isNotEdit">true when the user may not change the numbers</param>
        public static List<ControllerCameraListViewModel> ReadControllerCameras(bool isNotEdit)
        {
            List<ControllerCameraNumberSettingModel> numbers;
            ASDBRemoteObjectManager.Instance.ASDB.GetControllerCameraNumberList(out numbers);
            return Cameras((camera, equipmentName) =>
            {
                ControllerCameraNumberSettingModel data = numbers.FirstOrDefault(n => n.CameraId == camera.CameraId)
                    ?? new ControllerCameraNumberSettingModel { EquipmentId = camera.EquipmentId, CameraId = camera.CameraId };
                return new ControllerCameraListViewModel
                {
                    CameraID = camera.CameraId, CameraNum = data.CameraNumber, EquipmentName = equipmentName,
                    CameraName = camera.CameraName, CameraData = data, IsNotEdit = isNotEdit,
                };
            });
        }

        /// <summary>The cameras with their external numbers.</summary>
        /// <param name="isNotEdit">true when the user may not change the numbers</param>
        public static List<ExternalCameraListViewModel> ReadExternalCameras(bool isNotEdit)
        {
            List<ExternalCameraNumberSettingModel> numbers;
            ASDBRemoteObjectManager.Instance.ASDB.GetExternalCameraNumberList(out numbers);
            return Cameras((camera, equipmentName) =>
            {
                ExternalCameraNumberSettingModel data = numbers.FirstOrDefault(n => n.CameraId == camera.CameraId)
                    ?? new ExternalCameraNumberSettingModel { EquipmentId = camera.EquipmentId, CameraId = camera.CameraId };
                return new ExternalCameraListViewModel
                {
                    CameraID = camera.CameraId, CameraNum = data.CameraNumber, EquipmentName = equipmentName,
                    CameraName = camera.CameraName, CameraData = data, IsNotEdit = isNotEdit,
                };
            });
        }

        /// <summary>The sequences with their controller numbers.</summary>
        /// <param name="isNotEdit">true when the user may not change the numbers</param>
        public static List<ControllerSequenceListViewModel> ReadControllerSequences(bool isNotEdit)
        {
            List<ControllerSequenceNumberSettingModel> numbers;
            ASDBRemoteObjectManager.Instance.ASDB.GetControllerSequenceNumberList(out numbers);
            return Sequences().Select(sequence =>
            {
                ControllerSequenceNumberSettingModel data = numbers.FirstOrDefault(n => n.SequenceSeq == sequence.SequenceSeq)
                    ?? new ControllerSequenceNumberSettingModel { SequenceSeq = sequence.SequenceSeq };
                return new ControllerSequenceListViewModel
                {
                    SequenceID = sequence.SequenceSeq, SequenceNum = data.SequenceNumber, SequenceName = sequence.SequenceName,
                    SequenceData = data, IsNotEdit = isNotEdit,
                };
            }).ToList();
        }

        /// <summary>The sequences with their external numbers.</summary>
        /// <param name="isNotEdit">true when the user may not change the numbers</param>
        public static List<ExternalSequenceListViewModel> ReadExternalSequences(bool isNotEdit)
        {
            List<ExternalSequenceNumberSettingModel> numbers;
            ASDBRemoteObjectManager.Instance.ASDB.GetExternalSequenceNumberList(out numbers);
            return Sequences().Select(sequence =>
            {
                ExternalSequenceNumberSettingModel data = numbers.FirstOrDefault(n => n.SequenceSeq == sequence.SequenceSeq)
                    ?? new ExternalSequenceNumberSettingModel { SequenceSeq = sequence.SequenceSeq };
                return new ExternalSequenceListViewModel
                {
                    SequenceID = sequence.SequenceSeq, SequenceNum = data.SequenceNumber, SequenceName = sequence.SequenceName,
                    SequenceData = data, IsNotEdit = isNotEdit,
                };
            }).ToList();
        }

        /// <summary>The groups with their external numbers.</summary>
        /// <param name="isNotEdit">true when the user may not change the numbers</param>
        public static List<ExternalGroupListViewModel> ReadExternalGroups(bool isNotEdit)
        {
            List<ExternalGroupNumberSettingModel> numbers;
            ASDBRemoteObjectManager.Instance.ASDB.GetExternalGroupNumberList(out numbers);
            var groups = new Collection<CameraGroupModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);
            return groups.Select(group =>
            {
                ExternalGroupNumberSettingModel data = numbers.FirstOrDefault(n => n.GroupSeq == group.GroupSeq)
                    ?? new ExternalGroupNumberSettingModel { GroupSeq = group.GroupSeq };
                return new ExternalGroupListViewModel
                {
                    GroupID = group.GroupSeq, GroupNum = data.GroupNumber, GroupName = group.GroupName,
                    GroupData = data, IsNotEdit = isNotEdit,
                };
            }).ToList();
        }

        /// <summary>
        /// Whether the numbers entered can be written: each 0 (no number) or 1 to MAX_NUMBER, and none given twice.
        /// </summary>
        public static bool CheckNumbers(IEnumerable<int> numbers)
        {
            List<int> given = numbers.Where(n => n != 0).ToList();
            return given.All(n => n > 0 && n <= MAX_NUMBER) && given.Distinct().Count() == given.Count;
        }

        /// <summary>
        /// Writes the numbers of the lists when each list passes CheckNumbers; the controllers read their camera numbers again.
        /// </summary>
        /// <returns>false when a list has a wrong number or the database refused one</returns>
        public static bool SaveControllerNumbers(IList<ControllerCameraListViewModel> cameras, IList<ControllerSequenceListViewModel> sequences,
            IList<ExternalCameraListViewModel> externalCameras)
        {
            if (!CheckNumbers(cameras.Select(r => r.CameraNum)) || !CheckNumbers(sequences.Select(r => r.SequenceNum))
                || !CheckNumbers(externalCameras.Select(r => r.CameraNum)))
            {
                return false;
            }
            var cameraNumbers = new List<ControllerCameraNumberSettingModel>();
            foreach (ControllerCameraListViewModel row in cameras.Where(r => r.CameraNum != 0))
            {
                row.CameraData.CameraNumber = row.CameraNum;
                cameraNumbers.Add(row.CameraData);
            }
            var sequenceNumbers = new List<ControllerSequenceNumberSettingModel>();
            foreach (ControllerSequenceListViewModel row in sequences.Where(r => r.SequenceNum != 0))
            {
                row.SequenceData.SequenceNumber = row.SequenceNum;
                sequenceNumbers.Add(row.SequenceData);
            }
            var externalCameraNumbers = new List<ExternalCameraNumberSettingModel>();
            foreach (ExternalCameraListViewModel row in externalCameras.Where(r => r.CameraNum != 0))
            {
                row.CameraData.CameraNumber = row.CameraNum;
                externalCameraNumbers.Add(row.CameraData);
            }

            IASDB asdb = ASDBRemoteObjectManager.Instance.ASDB;
            bool saved = asdb.SetControllerCameraNumberList(cameraNumbers) == (int)RetValue.OK;
            saved &= asdb.SetControllerSequenceNumberList(sequenceNumbers) == (int)RetValue.OK;
            saved &= asdb.SetExternalCameraNumberList(externalCameraNumbers) == (int)RetValue.OK;
            ControllerCollection.Instance.Reset();
            return saved;
        }

        /// <summary>Writes the numbers of the lists when each list passes CheckNumbers.</summary>
        /// <returns>false when a list has a wrong number or the database refused one</returns>
        public static bool SaveExternalNumbers(IList<ExternalGroupListViewModel> groups, IList<ExternalSequenceListViewModel> sequences)
        {
            if (!CheckNumbers(groups.Select(r => r.GroupNum)) || !CheckNumbers(sequences.Select(r => r.SequenceNum)))
            {
                return false;
            }
            var groupNumbers = new List<ExternalGroupNumberSettingModel>();
            foreach (ExternalGroupListViewModel row in groups.Where(r => r.GroupNum != 0))
            {
                row.GroupData.GroupNumber = row.GroupNum;
                groupNumbers.Add(row.GroupData);
            }
            var sequenceNumbers = new List<ExternalSequenceNumberSettingModel>();
            foreach (ExternalSequenceListViewModel row in sequences.Where(r => r.SequenceNum != 0))
            {
                row.SequenceData.SequenceNumber = row.SequenceNum;
                sequenceNumbers.Add(row.SequenceData);
            }

            IASDB asdb = ASDBRemoteObjectManager.Instance.ASDB;
            bool saved = asdb.SetExternalGroupNumberList(groupNumbers) == (int)RetValue.OK;
            saved &= asdb.SetExternalSequenceNumberList(sequenceNumbers) == (int)RetValue.OK;
            return saved;
        }

        /// <summary>A row for each camera of the database, made from the camera and the name of its equipment.</summary>
        private static List<T> Cameras<T>(System.Func<CameraModel, string, T> row)
        {
            var cameras = new Collection<CameraModel>();
            var equipments = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(ref cameras);
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipments);
            return cameras.Select(camera =>
            {
                EquipmentModel equipment = equipments.FirstOrDefault(e => e.EquipmentId == camera.EquipmentId);
                return row(camera, equipment != null ? equipment.EquipmentName : string.Empty);
            }).ToList();
        }

        private static Collection<SequenceListModel> Sequences()
        {
            var sequences = new Collection<SequenceListModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetSequenceList(ref sequences);
            return sequences;
        }
    }
}
