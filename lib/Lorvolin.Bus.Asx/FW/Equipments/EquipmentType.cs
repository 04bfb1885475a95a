using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// What the program knows of one equipment model: its kind ("Type": Recorder, Camera, Encoder, Decoder,
    /// NetworkMic, POS, FMServer), its icon ("IconType"), whether its capability is asked of the device
    /// ("CapabilityInfo": True/False), whether it tracks automatically ("AutoTracking") and delivers MP4 recordings
    /// ("Mp4Download"), and its defaults (DefaultPanTiltType, DefaultCompressType,
    /// DefaultStreamType, DefaultResolutionType, DefaultFrameRate, ResolutionTypes, SwivelControl).
    /// </summary>
    public class EquipmentType
    {
        private readonly Dictionary<string, string> _info;

        /// <summary>Creates the model's information.</summary>
        /// <param name="catalogName">Catalog name of the model.</param>
        /// <param name="info">Its items and values.</param>
        public EquipmentType(string catalogName, IDictionary<string, string> info)
        {
            this.CatalogName = catalogName;
            this._info = new Dictionary<string, string>(info, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Catalog name of the model.</summary>
        public string CatalogName { get; private set; }

        /// <summary>An item of the model's information, or null when the model has none.</summary>
        public string GetInfo(string key)
        {
            string value;
            return key != null && this._info.TryGetValue(key, out value) ? value : null;
        }
    }
}
