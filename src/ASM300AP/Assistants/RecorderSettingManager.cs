using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The recorder models the program sets up: their model IDs, the software versions the program knows of them,
    /// and from which version each camera family may be connected.
    /// </summary>
    public class RecorderSettingManager
    {
        private static readonly RecorderSettingManager _instance = new RecorderSettingManager();

        /// <summary>Recorder model (held in the catalog name), its ID and its known software versions.</summary>
        private static readonly Tuple<string, RecorderModelIDManager.RecorderModelID, double[]>[] RECORDERS =
        {
            Tuple.Create("NXL204", RecorderModelIDManager.RecorderModelID.WJNXL204, new[] { 1.00, 1.10, 2.00 }),
            Tuple.Create("NXL208", RecorderModelIDManager.RecorderModelID.WJNXL208, new[] { 1.00, 1.10, 2.00 }),
            Tuple.Create("NXL304", RecorderModelIDManager.RecorderModelID.WJNXL304, new[] { 1.00, 2.00 }),
            Tuple.Create("NXL308", RecorderModelIDManager.RecorderModelID.WJNXL308, new[] { 1.00, 2.00 }),
            Tuple.Create("NXP", RecorderModelIDManager.RecorderModelID.WJNXPFullHD, new[] { 1.00 }),
            Tuple.Create("NX400", RecorderModelIDManager.RecorderModelID.WJNX400, new[] { 1.00, 2.00, 3.00, 3.50, 4.00, 4.50 }),
            Tuple.Create("NX300", RecorderModelIDManager.RecorderModelID.WJNX300, new[] { 1.00, 2.00, 3.00, 3.50, 4.00 }),
            Tuple.Create("NX200", RecorderModelIDManager.RecorderModelID.WJNX200, new[] { 1.00, 2.00, 3.00, 3.50, 4.00 }),
            Tuple.Create("NX100", RecorderModelIDManager.RecorderModelID.WJNX100, new[] { 1.00, 2.00, 3.00 }),
        };

        /// <summary>Recorder version from which a camera family may be connected (families not listed: any version).</summary>
        private static readonly Tuple<Func<string, bool>, double>[] CAMERA_SUPPORT =
        {
            Tuple.Create<Func<string, bool>, double>(MultiSensorCameraCommon.IsMultiSensorCamera, 4.00),
            Tuple.Create<Func<string, bool>, double>(FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera, 3.50),
            Tuple.Create<Func<string, bool>, double>(Camera4kStdCommon.IsCamera4kStdCommon, 3.00),
            Tuple.Create<Func<string, bool>, double>(IrPtzCameraCommon.IsIrPtzCameraCommon, 3.00),
            Tuple.Create<Func<string, bool>, double>(CompactDomeCameraCommon.IsCompactDomeCamera, 2.00),
        };

        /// <summary>The one manager.</summary>
        public static RecorderSettingManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Model ID of a recorder; 0 when the program does not know the model.</summary>
        public int GetRecorderId(string modelName)
        {
            var recorder = Find(modelName);
            return recorder == null ? 0 : (int)recorder.Item2;
        }

        /// <summary>Latest software version the program knows of a recorder model; 0 for an unknown model.</summary>
        public double GetRecorderLastVersion(string modelName)
        {
            var recorder = Find(modelName);
            return recorder == null ? 0 : recorder.Item3.Max();
        }

        /// <summary>
        /// The latest known version of a recorder model not newer than the recorder's own version, written 0.00;
        /// the recorder's own version when the model or the version is unknown.
        /// </summary>
        public string SearchRecorderLastVersion(string modelName, string version)
        {
            var recorder = Find(modelName);
            double value;
            if (recorder == null || !double.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return version;
            }
            double[] known = recorder.Item3.Where(v => v <= value).ToArray();
            return (known.Length == 0 ? recorder.Item3.Min() : known.Max()).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Whether a recorder model in a software version may have a camera model connected.</summary>
        public bool IsSupportModel(string recorderModelName, string recorderVersion, string cameraDispCatalogName)
        {
            double version;
            if (Find(recorderModelName) == null
                || !double.TryParse(recorderVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out version))
            {
                // No restriction is known.
                return true;
            }
            var family = CAMERA_SUPPORT.FirstOrDefault(f => f.Item1(cameraDispCatalogName));
            return family == null || version >= family.Item2;
        }

        private static Tuple<string, RecorderModelIDManager.RecorderModelID, double[]> Find(string modelName)
        {
            return string.IsNullOrEmpty(modelName)
                ? null
                : RECORDERS.FirstOrDefault(r => modelName.IndexOf(r.Item1, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
