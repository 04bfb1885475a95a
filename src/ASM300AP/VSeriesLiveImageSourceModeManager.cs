using System.Text.RegularExpressions;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// Knows the V series cameras, whose live picture source (camera or recorder) the program
    /// chooses by the setting VSeriesLiveImageSourceMode.
    /// </summary>
    public class VSeriesLiveImageSourceModeManager
    {
        private static readonly Regex VSeriesModel = new Regex(@"^V\d{4}", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly VSeriesLiveImageSourceModeManager _instance = new VSeriesLiveImageSourceModeManager();

        /// <summary>The manager.</summary>
        public static VSeriesLiveImageSourceModeManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether a model is a V series camera: its name, with or without the maker prefix
        /// (WV-V1170, V6430L...), is a V and four digits.
        /// </summary>
        public bool ContainsVSeries(string modelName)
        {
            return !string.IsNullOrEmpty(modelName) && VSeriesModel.IsMatch(CameraSettingManager.BareModelName(modelName));
        }
    }
}
