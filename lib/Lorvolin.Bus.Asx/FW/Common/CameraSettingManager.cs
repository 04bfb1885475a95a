using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The camera setting table (CameraSetting.xml beside the program): the resolutions, frame rates
    /// and qualities each camera model offers per compression, the bit rates they take, the image
    /// patterns of the multi-image cameras and the recording resolutions of each recorder model.
    /// </summary>
    /// <remarks>
    /// Layout of the file:
    /// <code>
    /// &lt;CameraSetting&gt;
    ///   &lt;resolutionlist defaultid="n"&gt;&lt;resolution id name display width height ratio/&gt;...&lt;/resolutionlist&gt;
    ///   &lt;ratelist&gt;&lt;rate id value display/&gt;...&lt;/ratelist&gt;
    ///   &lt;qualitylist&gt;&lt;quality id value display/&gt;...&lt;/qualitylist&gt;
    ///   &lt;imagepattern id param/&gt;...
    ///   &lt;camera model category other recording defcomp&gt;
    ///     &lt;comp type resolutions defresolution rates defrate qualities defquality&gt;
    ///       &lt;pattern id resolutions defresolution/&gt;...
    ///       &lt;bitrate resolution quality rate smartcoding value/&gt;...
    ///     &lt;/comp&gt;
    ///   &lt;/camera&gt;
    ///   &lt;recorder modelid version&gt;
    ///     &lt;recparameter id resolutionid/&gt;...
    ///     &lt;cameramodel id model compression/&gt;...
    ///     &lt;camera model defcomp&gt;&lt;comp .../&gt;&lt;/camera&gt;...
    ///   &lt;/recorder&gt;
    /// &lt;/CameraSetting&gt;
    /// </code>
    /// Lists of IDs are separated by commas. A model name matches with or without its maker prefix.
    /// </remarks>
    public class CameraSettingManager
    {
        /// <summary>File name of the table beside the program.</summary>
        public const string SETTING_FILE_NAME = "CameraSetting.xml";

        private static readonly string[] ModelPrefixes = { "WV-", "DG-", "WJ-", "BB-", "RP-", "NS-", "**-" };

        private static readonly Lazy<CameraSettingManager> _instance = new Lazy<CameraSettingManager>(
            () => new CameraSettingManager(Path.Combine(ConstantManager.GetAssemblyPath(), SETTING_FILE_NAME)));

        private readonly resolutionlist _resolutions = new resolutionlist();
        private readonly List<rate> _rates = new List<rate>();
        private readonly qualitylist _qualities = new qualitylist();
        private readonly Dictionary<int, string> _imagePatterns = new Dictionary<int, string>();
        private readonly List<XElement> _cameras = new List<XElement>();
        private readonly List<XElement> _recorders = new List<XElement>();

        #region nested types

        /// <summary>Resolutions of a camera and the default one.</summary>
        public class ResolutionInfo
        {
            public resolution defresolution { get; set; }
            public List<resolution> resolutionlist { get; set; }
        }

        /// <summary>Frame rates of a camera and the default one.</summary>
        public class RateInfo
        {
            public rate defrate { get; set; }
            public List<rate> ratelist { get; set; }
        }

        /// <summary>Qualities of a camera and the default one.</summary>
        public class QualityInfo
        {
            public quality defquality { get; set; }
            public List<quality> qualitylist { get; set; }
        }

        /// <summary>Compressions a camera offers (CompressType values) and the default one.</summary>
        public class CompListInfo
        {
            public int defcomp { get; set; }
            public List<int> complist { get; set; }
        }

        /// <summary>Configuration and category of a camera model.</summary>
        public class ConfigInfo
        {
            public configration camconf { get; set; }
            public category category { get; set; }
        }

        /// <summary>Everything the table says of a camera for one compression and size.</summary>
        public class CamInfo
        {
            public ResolutionInfo resolution { get; set; }
            public RateInfo rate { get; set; }
            public QualityInfo quality { get; set; }
            public bitratelistitem bitrate { get; set; }
            public ConfigInfo camconfig { get; set; }

            /// <summary>Whether the camera's sound can be recorded.</summary>
            public bool isecording { get; set; }
        }

        #endregion

        /// <summary>Reads the table from a file; a missing file gives an empty table.</summary>
        internal CameraSettingManager(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            XElement root = XDocument.Load(path).Root;
            XElement resolutions = root.Element("resolutionlist");
            if (resolutions != null)
            {
                _resolutions.defaultid = Int(resolutions, "defaultid");
                foreach (XElement r in resolutions.Elements("resolution"))
                {
                    _resolutions.resolution.Add(new resolution
                    {
                        id = Int(r, "id"),
                        name = (string)r.Attribute("name"),
                        display = (string)r.Attribute("display"),
                        width = Int(r, "width"),
                        height = Int(r, "height"),
                        ratio = (string)r.Attribute("ratio")
                    });
                }
            }
            foreach (XElement r in root.Elements("ratelist").Elements("rate"))
            {
                _rates.Add(new rate { id = Int(r, "id"), value = Int(r, "value"), display = (string)r.Attribute("display") });
            }
            foreach (XElement q in root.Elements("qualitylist").Elements("quality"))
            {
                _qualities.quality.Add(new quality { id = Int(q, "id"), value = Int(q, "value"), display = (string)q.Attribute("display") });
            }
            foreach (XElement p in root.Elements("imagepattern"))
            {
                _imagePatterns[Int(p, "id")] = (string)p.Attribute("param") ?? string.Empty;
            }
            _cameras.AddRange(root.Elements("camera"));
            _recorders.AddRange(root.Elements("recorder"));
        }

        /// <summary>The table beside the program.</summary>
        public static CameraSettingManager Instance
        {
            get { return _instance.Value; }
        }

        #region whole lists

        /// <summary>All resolutions of the table.</summary>
        public resolutionlist GetAllResorution()
        {
            return _resolutions;
        }

        /// <summary>All qualities of the table.</summary>
        public qualitylist GetAllQuality()
        {
            return _qualities;
        }

        /// <summary>The resolution of an ID, or null.</summary>
        public resolution GetResolutionByID(int id)
        {
            return _resolutions.resolution.FirstOrDefault(r => r.id == id);
        }

        /// <summary>ID of the resolution of a size, or 0 when the table has none.</summary>
        public int GetRecParamByWidthAndHeight(int width, int height)
        {
            resolution res = _resolutions.resolution.FirstOrDefault(r => r.width == width && r.height == height);
            return res == null ? 0 : res.id;
        }

        /// <summary>The frame rate of a value, or null.</summary>
        public rate GetRateByVal(int value)
        {
            return _rates.FirstOrDefault(r => r.value == value);
        }

        /// <summary>The CGI parameters ("key=value&amp;...") of an image pattern, or null.</summary>
        public string GetImagePatternCgiParam(int imagePattern)
        {
            string param;
            return _imagePatterns.TryGetValue(imagePattern, out param) ? param : null;
        }

        #endregion

        #region cameras

        /// <summary>The camera models of the table, as written there.</summary>
        public List<string> GetCameraModelNames()
        {
            return _cameras.Select(c => (string)c.Attribute("model")).Where(m => !string.IsNullOrEmpty(m)).ToList();
        }

        /// <summary>Whether a model is a camera of another maker (marked other in the table).</summary>
        public bool IsOtherCamera(string modelName)
        {
            XElement camera = FindCamera(_cameras, modelName);
            return camera != null && (bool?)camera.Attribute("other") == true;
        }

        /// <summary>Whether a camera offers H.265.</summary>
        public bool CheckH265Function(string modelName)
        {
            XElement camera = FindCamera(_cameras, modelName);
            return camera != null && camera.Elements("comp").Any(c => (string)c.Attribute("type") == CompressH265);
        }

        /// <summary>Category number of a camera, or 0 when the table has no such camera.</summary>
        public int GetCategory(string modelName)
        {
            XElement camera = FindCamera(_cameras, modelName);
            return camera == null ? 0 : Int(camera, "category");
        }

        /// <summary>The compressions a camera offers, or null.</summary>
        public CompListInfo GetCompList(string modelName)
        {
            return CompList(FindCamera(_cameras, modelName));
        }

        /// <summary>The resolutions of a camera for a compression, or null. The size is not used by the table.</summary>
        public ResolutionInfo GetResolutionList(string modelName, int compType, int width, int height)
        {
            return Resolutions(FindComp(FindCamera(_cameras, modelName), compType), null);
        }

        /// <summary>The resolutions of a camera for a compression and image pattern, or null.</summary>
        public ResolutionInfo GetResolutionList(string modelName, int compType, int width, int height, int imagePattern)
        {
            return Resolutions(FindComp(FindCamera(_cameras, modelName), compType), imagePattern);
        }

        /// <summary>The frame rates of a camera for a compression, or null.</summary>
        public RateInfo GetRateList(string modelName, int compType, int width, int height)
        {
            return Rates(FindComp(FindCamera(_cameras, modelName), compType));
        }

        /// <summary>The qualities of a camera for a compression, or null.</summary>
        public QualityInfo GetQualityList(string modelName, int compType, int width, int height)
        {
            return Qualities(FindComp(FindCamera(_cameras, modelName), compType));
        }

        /// <summary>
        /// The image pattern of a camera holding a resolution; defResolutionID gets the pattern's
        /// default resolution. 0 when the camera has no pattern with that resolution.
        /// </summary>
        public int GetImagePattern(string modelName, int compType, int resolutionID, ref int defResolutionID)
        {
            return ImagePattern(FindComp(FindCamera(_cameras, modelName), compType), resolutionID, ref defResolutionID);
        }

        /// <summary>
        /// The bit rate of a camera stream, or null. The size chooses the resolution; an entry for
        /// the smart coding setting comes first, an entry without a smartcoding attribute serves
        /// every setting.
        /// </summary>
        public bitratelistitem GetBitRate(string modelName, int compType, int width, int height, int qualityValue, int rateID, int smartCoding)
        {
            XElement comp = FindComp(FindCamera(_cameras, modelName), compType);
            if (comp == null)
            {
                return null;
            }
            int resolutionID = GetRecParamByWidthAndHeight(width, height);
            List<XElement> entries = comp.Elements("bitrate").Where(b =>
                Int(b, "resolution") == resolutionID && Int(b, "quality") == qualityValue && Int(b, "rate") == rateID).ToList();
            XElement bitrate = entries.FirstOrDefault(b => b.Attribute("smartcoding") != null && Int(b, "smartcoding") == smartCoding)
                ?? entries.FirstOrDefault(b => b.Attribute("smartcoding") == null);
            return bitrate == null ? null : new bitratelistitem { value = Int(bitrate, "value") };
        }

        /// <summary>
        /// Everything the table says of a camera for a compression, or null when the camera or the
        /// compression is not in the table. With a size, the bit rate is that of the size at the
        /// default quality and rate.
        /// </summary>
        public CamInfo GetCamInfo(string modelName, int compType, int width, int height, int smartCoding)
        {
            XElement camera = FindCamera(_cameras, modelName);
            XElement comp = FindComp(camera, compType);
            if (comp == null)
            {
                return null;
            }
            CamInfo info = new CamInfo
            {
                resolution = Resolutions(comp, null),
                rate = Rates(comp),
                quality = Qualities(comp),
                camconfig = new ConfigInfo
                {
                    camconf = new configration { model = (string)camera.Attribute("model") },
                    category = new category { id = Int(camera, "category") }
                },
                isecording = (bool?)camera.Attribute("recording") ?? false
            };
            if (width != 0 && height != 0 && info.rate.defrate != null && info.quality.defquality != null)
            {
                info.bitrate = GetBitRate(modelName, compType, width, height, info.quality.defquality.value, info.rate.defrate.id, smartCoding);
            }
            return info;
        }

        #endregion

        #region recorders

        /// <summary>A recording resolution of a recorder model at a version, or null.</summary>
        public recparameter GetRecParamRecId(int recorderModelID, int recResolution, string recVersion)
        {
            XElement recorder = FindRecorder(recorderModelID, recVersion);
            if (recorder == null)
            {
                return null;
            }
            XElement param = recorder.Elements("recparameter").FirstOrDefault(p => Int(p, "id") == recResolution);
            return param == null ? null : new recparameter { id = Int(param, "id"), resolutionid = Int(param, "resolutionid") };
        }

        /// <summary>The compressions a recorder model records from a camera, or null.</summary>
        public CompListInfo GetRecorderCompressList(int recorderModelID, string modelName, string recVersion)
        {
            XElement recorder = FindRecorder(recorderModelID, recVersion);
            return recorder == null ? null : CompList(FindCamera(recorder.Elements("camera"), modelName));
        }

        /// <summary>The resolutions a recorder model records from a camera, or null.</summary>
        public ResolutionInfo GetRecorderResolutionList(int recorderModelID, string modelName, int compType, string recVersion)
        {
            return Resolutions(FindRecorderComp(recorderModelID, modelName, compType, recVersion), null);
        }

        /// <summary>The resolutions a recorder model records from a camera in an image pattern, or null.</summary>
        public ResolutionInfo GetRecorderResolutionList(int recorderModelID, string modelName, int compType, int imagePattern, string recVersion)
        {
            return Resolutions(FindRecorderComp(recorderModelID, modelName, compType, recVersion), imagePattern);
        }

        /// <summary>
        /// The image pattern a recorder model uses for a camera resolution; defResolutionID gets the
        /// pattern's default resolution. 0 when there is none.
        /// </summary>
        public int GetImagePattern(int recorderModelID, string modelName, int resolutionID, int compType, string recVersion, ref int defResolutionID)
        {
            return ImagePattern(FindRecorderComp(recorderModelID, modelName, compType, recVersion), resolutionID, ref defResolutionID);
        }

        /// <summary>
        /// The camera model a recorder model at a version records under a number (a
        /// &lt;cameramodel id model compression/&gt; of the recorder); false when there is none.
        /// </summary>
        public bool GetRecorderCameraModel(int recorderModelID, string recVersion, int cameraModelID, out string model, out string compression)
        {
            model = null;
            compression = null;
            XElement recorder = FindRecorder(recorderModelID, recVersion);
            XElement camera = recorder == null ? null : recorder.Elements("cameramodel").FirstOrDefault(c => Int(c, "id") == cameraModelID);
            if (camera == null)
            {
                return false;
            }
            model = (string)camera.Attribute("model");
            compression = (string)camera.Attribute("compression");
            return true;
        }

        #endregion

        #region table look-up

        private const string CompressH265 = "5";

        private static int Int(XElement element, string name)
        {
            int value;
            string text = (string)element.Attribute(name);
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static List<int> Ids(XElement element, string name)
        {
            string text = (string)element.Attribute(name) ?? string.Empty;
            List<int> ids = new List<int>();
            foreach (string part in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>A model name without its maker prefix, for comparing.</summary>
        public static string BareModelName(string modelName)
        {
            string name = (modelName ?? string.Empty).Trim();
            foreach (string prefix in ModelPrefixes)
            {
                if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return name.Substring(prefix.Length);
                }
            }
            return name;
        }

        private static XElement FindCamera(IEnumerable<XElement> cameras, string modelName)
        {
            string name = BareModelName(modelName);
            if (name.Length == 0)
            {
                return null;
            }
            return cameras.FirstOrDefault(c => string.Equals(BareModelName((string)c.Attribute("model")), name, StringComparison.OrdinalIgnoreCase));
        }

        private static XElement FindComp(XElement camera, int compType)
        {
            if (camera == null)
            {
                return null;
            }
            string type = compType.ToString(CultureInfo.InvariantCulture);
            return camera.Elements("comp").FirstOrDefault(c => (string)c.Attribute("type") == type);
        }

        /// <summary>The entry of a recorder model for the highest version not above the given one.</summary>
        private XElement FindRecorder(int recorderModelID, string recVersion)
        {
            decimal version;
            bool hasVersion = decimal.TryParse(recVersion, NumberStyles.Number, CultureInfo.InvariantCulture, out version);
            return _recorders
                .Where(r => Int(r, "modelid") == recorderModelID)
                .Select(r => new { Element = r, Version = Version(r) })
                .Where(r => !hasVersion || r.Version <= version)
                .OrderByDescending(r => r.Version)
                .Select(r => r.Element)
                .FirstOrDefault();
        }

        private static decimal Version(XElement recorder)
        {
            decimal version;
            return decimal.TryParse((string)recorder.Attribute("version"), NumberStyles.Number, CultureInfo.InvariantCulture, out version) ? version : 0m;
        }

        private XElement FindRecorderComp(int recorderModelID, string modelName, int compType, string recVersion)
        {
            XElement recorder = FindRecorder(recorderModelID, recVersion);
            return recorder == null ? null : FindComp(FindCamera(recorder.Elements("camera"), modelName), compType);
        }

        private static CompListInfo CompList(XElement camera)
        {
            if (camera == null)
            {
                return null;
            }
            List<int> comps = camera.Elements("comp").Select(c => Int(c, "type")).ToList();
            int defcomp = camera.Attribute("defcomp") != null ? Int(camera, "defcomp") : comps.FirstOrDefault();
            return new CompListInfo { complist = comps, defcomp = defcomp };
        }

        private ResolutionInfo Resolutions(XElement comp, int? imagePattern)
        {
            if (comp == null)
            {
                return null;
            }
            XElement source = comp;
            if (imagePattern.HasValue)
            {
                source = comp.Elements("pattern").FirstOrDefault(p => Int(p, "id") == imagePattern.Value);
                if (source == null)
                {
                    return null;
                }
            }
            List<resolution> list = Ids(source, "resolutions").Select(GetResolutionByID).Where(r => r != null).ToList();
            resolution def = GetResolutionByID(Int(source, "defresolution")) ?? list.FirstOrDefault() ?? new resolution();
            return new ResolutionInfo { defresolution = def, resolutionlist = list };
        }

        private RateInfo Rates(XElement comp)
        {
            if (comp == null)
            {
                return null;
            }
            List<rate> list = Ids(comp, "rates").Select(id => _rates.FirstOrDefault(r => r.id == id)).Where(r => r != null).ToList();
            int defID = Int(comp, "defrate");
            rate def = list.FirstOrDefault(r => r.id == defID) ?? list.FirstOrDefault() ?? new rate();
            return new RateInfo { defrate = def, ratelist = list };
        }

        private QualityInfo Qualities(XElement comp)
        {
            if (comp == null)
            {
                return null;
            }
            List<quality> list = Ids(comp, "qualities").Select(id => _qualities.quality.FirstOrDefault(q => q.id == id)).Where(q => q != null).ToList();
            int defID = Int(comp, "defquality");
            quality def = list.FirstOrDefault(q => q.id == defID) ?? list.FirstOrDefault() ?? new quality();
            return new QualityInfo { defquality = def, qualitylist = list };
        }

        private static int ImagePattern(XElement comp, int resolutionID, ref int defResolutionID)
        {
            if (comp == null)
            {
                return 0;
            }
            foreach (XElement pattern in comp.Elements("pattern"))
            {
                if (Ids(pattern, "resolutions").Contains(resolutionID))
                {
                    defResolutionID = Int(pattern, "defresolution");
                    return Int(pattern, "id");
                }
            }
            return 0;
        }

        #endregion
    }
}
