using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The registered equipment (recorders, cameras, encoders, decoders...) as the database holds it, and what the
    /// program knows of each model. Loaded from the database on first use and again by <see cref="EquipmentInitializer"/>.
    /// </summary>
    public partial class EquipmentManager
    {
        private static readonly EquipmentManager _instance = new EquipmentManager();

        private readonly object _lock = new object();
        private Dictionary<int, EquipmentModel> _equipments;

        /// <summary>The one manager.</summary>
        public static EquipmentManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Reads the registered equipment from the database.</summary>
        /// <returns>false when the database could not give it (the equipment held so far stays).</returns>
        public bool Load()
        {
            var equipments = new Collection<EquipmentModel>();
            try
            {
                if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipments) != 0)
                {
                    APLog.Print("EquipmentManager", APLog.LogLevel.Error, "Load() the database refused the equipment list");
                    return false;
                }
            }
            catch (Exception ex)
            {
                APLog.Print("EquipmentManager", APLog.LogLevel.Error, "Load() " + ex.Message);
                return false;
            }
            this.Load(equipments);
            return true;
        }

        /// <summary>Takes a list of registered equipment in place of the one held.</summary>
        internal void Load(IEnumerable<EquipmentModel> equipments)
        {
            var table = new Dictionary<int, EquipmentModel>();
            foreach (EquipmentModel equipment in equipments ?? Enumerable.Empty<EquipmentModel>())
            {
                table[equipment.EquipmentId] = equipment;
            }
            lock (this._lock)
            {
                this._equipments = table;
            }
        }

        /// <summary>A registered equipment, or null.</summary>
        public EquipmentModel GetEquipment(int equipmentId)
        {
            EquipmentModel equipment;
            return this.Equipments.TryGetValue(equipmentId, out equipment) ? equipment : null;
        }

        /// <summary>All registered equipment.</summary>
        public IEnumerable<EquipmentModel> GetEquipments()
        {
            return this.Equipments.Values;
        }

        /// <summary>What the program knows of a model, or null when it does not know it.</summary>
        public EquipmentType GetEquipmentType(string catalogName)
        {
            return EquipmentTypeCatalog.Find(catalogName);
        }

        /// <summary>What the program knows of a model in a software version, or null when it does not know it.</summary>
        public EquipmentType GetEquipmentType(string catalogName, string version)
        {
            return EquipmentTypeCatalog.Find(catalogName);
        }

        /// <summary>An item of what the program knows of a registered equipment's model (e.g. "IconType", "Type").</summary>
        /// <returns>The item, or <paramref name="defaultValue"/> when the equipment or the item is unknown.</returns>
        public string GetInfo(int equipmentId, string key, string defaultValue = null)
        {
            EquipmentModel equipment = this.GetEquipment(equipmentId);
            EquipmentType type = equipment == null ? null : this.GetEquipmentType(equipment.CatalogName, equipment.VersionNo);
            return (type == null ? null : type.GetInfo(key)) ?? defaultValue;
        }

        /// <summary>Whether an equipment ID is registered.</summary>
        public static bool IsValidEquipmentId(int equipmentId)
        {
            return equipmentId > 0 && Instance.GetEquipment(equipmentId) != null;
        }

        /// <summary>Key ("equipment:channel") of a camera of an equipment, or null when the equipment has no such camera.</summary>
        public static string GetCameraKeyFromId(int equipmentId, int cameraId)
        {
            EquipmentModel equipment = Instance.GetEquipment(equipmentId);
            if (equipment == null || equipment.CameraList == null)
            {
                return null;
            }
            CameraModel camera = equipment.CameraList.Values.FirstOrDefault(c => c.CameraId == cameraId);
            return camera == null ? null : equipmentId + ":" + camera.ChannelId;
        }

        /// <summary>The registered equipment, loaded on first use.</summary>
        private Dictionary<int, EquipmentModel> Equipments
        {
            get
            {
                if (this._equipments == null && !this.Load())
                {
                    return new Dictionary<int, EquipmentModel>();
                }
                lock (this._lock)
                {
                    return this._equipments;
                }
            }
        }
    }
}
