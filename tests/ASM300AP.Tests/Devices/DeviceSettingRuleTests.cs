using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>DeviceSettingAssistant's rules for models, addresses and the choices of the settings.</summary>
    public class DeviceSettingRuleTests
    {
        /// <summary>
        /// Reads the "Value" column of each row, in row order, as ints.
        /// </summary>
        private static List<int> Values(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r["Value"])).ToList();
        }

        [Theory]
        [InlineData("NX400(A)", 20011)]
        [InlineData("wj-nv301", 20001)]
        [InlineData("", 0)]
        public void RecorderModelIDsComeFromTheModelName(string model, int id)
        {
            // An empty model name maps to ID 0.
            Assert.Equal(id, DeviceSettingAssistant.GetRecorderModelIDForSetBin(model));
        }

        [Theory]
        [InlineData("001122aabbcc", "00-11-22-AA-BB-CC")]
        [InlineData("00-11-22-aa-bb", "00-11-22-aa-bb")]
        public void MacAddressesTakeOneForm(string input, string expected)
        {
            Assert.Equal(expected, DeviceSettingAssistant.ConvertMacAddr(input));
        }

        [Theory]
        [InlineData("cam-01.site.local", true)]
        [InlineData("192.168.0.10", false)]
        [InlineData("", false)]
        public void HostNamesAreLabelsOfLettersDigitsAndHyphens(string name, bool valid)
        {
            Assert.Equal(valid, DeviceSettingAssistant.CheckHostName(name));
        }

        [Fact]
        public void ARegisteredDeviceOnlineKeepsItsAuthentication()
        {
            int enabled = -1;
            int authentication = 7;
            // The ref values are in-out. Starting from enabled -1 and authentication 7, this call
            // gives the items Digest then Basic, enabled 0, and authentication Digest.
            DataTable items = DeviceSettingAssistant.GetAuthenticationItem(EquipmentSettingType.Camera, "WV-S1131", "WV-S1131", true, false, ref enabled, ref authentication);

            Assert.Equal(new[] { (int)HttpConnection.AuthenticationType.Digest, (int)HttpConnection.AuthenticationType.Basic }, Values(items));
            Assert.Equal(0, enabled);
            Assert.Equal((int)HttpConnection.AuthenticationType.Digest, authentication);

            // With the fifth argument true the choice comes back enabled (1). A Master device also
            // gets 1 whatever its model.
            DeviceSettingAssistant.GetAuthenticationItem(EquipmentSettingType.Camera, "WV-S1131", "WV-S1131", true, true, ref enabled, ref authentication);
            Assert.Equal(1, enabled);
            DeviceSettingAssistant.GetAuthenticationItem(EquipmentSettingType.Master, "", "", true, false, ref enabled, ref authentication);
            Assert.Equal(1, enabled);
        }

        [Fact]
        public void StreamAndInternetChoicesOnlyForMovingPicturesFromTheCamera()
        {
            int stream = 9;
            // For H264 the items are streams 1 to 5, and the incoming 9 comes back as 1. For JPEG
            // there is no stream table at all.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Values(DeviceSettingAssistant.GetStreamType("", "WV-S1131", "1.00",
                EquipmentSettingType.Camera, CompressType.H264, AdvancedSettingViewModel.LiveTargetType.Port, ref stream)));
            Assert.Equal(1, stream);
            Assert.Null(DeviceSettingAssistant.GetStreamType("", "WV-S1131", "1.00",
                EquipmentSettingType.Camera, CompressType.JPEG, AdvancedSettingViewModel.LiveTargetType.Port, ref stream));

            int mode = 0;
            // H265 gets the internet-mode items, and the mode comes back as CGI. MPEG4, or a
            // Recorder live target, gets null.
            Assert.NotNull(DeviceSettingAssistant.GetInternetModeItem(EquipmentSettingType.Camera, CompressType.H265, AdvancedSettingViewModel.LiveTargetType.Port, ref mode));
            Assert.Equal((int)AdvancedSettingViewModel.InternetModeType.CGI, mode);
            Assert.Null(DeviceSettingAssistant.GetInternetModeItem(EquipmentSettingType.Camera, CompressType.MPEG4, AdvancedSettingViewModel.LiveTargetType.Port, ref mode));
            Assert.Null(DeviceSettingAssistant.GetInternetModeItem(EquipmentSettingType.Camera, CompressType.H264, AdvancedSettingViewModel.LiveTargetType.Recorder, ref mode));

            float refresh = 4f;
            // MJPEG gets 11 refresh choices, and the incoming 4 comes back as 5.
            Assert.Equal(11, DeviceSettingAssistant.GetJpegRefresh("", "WV-S1131", "1.00", EquipmentSettingType.Camera,
                CompressType.MJPEG, AdvancedSettingViewModel.LiveTargetType.Port, ref refresh).Rows.Count);
            Assert.Equal(5f, refresh);
        }

        [Fact]
        public void JpegResolutionsOfAModelAreListedUnderTheirNames()
        {
            int resolution = 16;
            // A Real WJ-GXE500 lists resolutions 1, 8, 10, 15 and 16. The incoming 16 is among
            // them, so it is kept; its row text is "1920 x 1080".
            DataTable items = DeviceSettingAssistant.GetJpegResolution("WJ-GXE500", "WJ-GXE500", "1.00", EquipmentSettingType.Real,
                CompressType.JPEG, AdvancedSettingViewModel.LiveTargetType.Port, ref resolution);

            Assert.Equal(new[] { 1, 8, 10, 15, 16 }, Values(items));
            Assert.Equal("1920 x 1080", items.Rows[4]["Text"]);
            Assert.Equal(16, resolution);
        }

        [Fact]
        public void PreRecordingReachesTenSecondsOnTheNd400Only()
        {
            // The ND400 offers 0 to 10 seconds of pre-recording, the NV300 0 to 5.
            Assert.Equal(Enumerable.Range(0, 11), Values(DeviceSettingAssistant.MakePreRecTimeList_ND400()));
            Assert.Equal(Enumerable.Range(0, 6), Values(DeviceSettingAssistant.MakePreRecTimeList_NV300()));
        }

        [Fact]
        public void RateAndQualityChoicesKeepAValueAmongThemElseTakeTheDefault()
        {
            var rates = new CameraSettingManager.RateInfo
            {
                defrate = new rate { id = 2, value = 3000 },
                ratelist = new List<rate> { new rate { id = 1, value = 500, display = "5" }, new rate { id = 2, value = 3000, display = "30" } },
            };
            // 500 is among the listed values, so it is kept.
            int rate = 500;
            Assert.Equal(new[] { 500, 3000 }, Values(DeviceSettingAssistant.GetRate("WV-S1131", CompressType.H264, 0, 0, ref rate, rates, true)));
            Assert.Equal(500, rate);
            // 1500 is not listed. With the last argument true it is replaced by the default, 3000;
            // with false it is left as 1500.
            rate = 1500;
            DeviceSettingAssistant.GetRate("WV-S1131", CompressType.H264, 0, 0, ref rate, rates, true);
            Assert.Equal(3000, rate);
            rate = 1500;
            DeviceSettingAssistant.GetRate("WV-S1131", CompressType.H264, 0, 0, ref rate, rates, false);
            Assert.Equal(1500, rate);

            int quality = 9;
            // With no quality info there is no table.
            Assert.Null(DeviceSettingAssistant.GetQuality("WV-S1131", CompressType.H264, 0, 0, 0, ref quality, null));
            var qualities = new CameraSettingManager.QualityInfo
            {
                defquality = new quality { id = 0, value = 5 },
                qualitylist = new List<quality> { new quality { id = 0, value = 5 }, new quality { id = 1, value = 1 }, new quality { id = 2, value = 3 } },
            };
            // 9 is not among the values 5, 1 and 3, so it becomes the default 5. A listed 3 is
            // kept.
            DeviceSettingAssistant.GetQuality("WV-S1131", CompressType.H264, 0, 0, 20011, ref quality, qualities);
            Assert.Equal(5, quality);
            quality = 3;
            DeviceSettingAssistant.GetQuality("WV-S1131", CompressType.H264, 0, 0, 20011, ref quality, qualities);
            Assert.Equal(3, quality);
        }

        [Fact]
        public void CgiParametersOfTheChoices()
        {
            // Choice 3 maps to "0.5", while 5 has no parameter and gives null.
            Assert.Equal("0.5", DeviceSettingAssistant.ConvertCGIParamIvop(3));
            Assert.Null(DeviceSettingAssistant.ConvertCGIParamIvop(5));
            // For the WV-S1131, light-control choice 2 is "elc". Black-and-white choice 2 is
            // "auto2", 4 is "on", and 5 has no parameter.
            Assert.Equal("elc", DeviceSettingAssistant.ConvertCGIParamAmountOfLightControl("WV-S1131", 2));
            Assert.Equal("auto2", DeviceSettingAssistant.ConvertCGIParamSwitchingBlackAndWhite("WV-S1131", 2));
            Assert.Equal("on", DeviceSettingAssistant.ConvertCGIParamSwitchingBlackAndWhite("WV-S1131", 4));
            Assert.Null(DeviceSettingAssistant.ConvertCGIParamSwitchingBlackAndWhite("WV-S1131", 5));
        }

        [Fact]
        public void ModelNamesForImagePatterns()
        {
            var camera = new Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel { DispCatalogName = "WV-V1170", EncChannelId = 3 };
            // MODE9 appends "-MODE9", CLIP appends the EncChannelId (3), and NORMAL leaves the
            // catalog name as it is. The first argument "x" shows in none of the results.
            Assert.Equal("WV-V1170-MODE9", DeviceSettingAssistant.GetSearchModelName("x", camera, AdvancedSettingViewModel.ImagePatternType.MODE9));
            Assert.Equal("WV-V1170-3", DeviceSettingAssistant.GetSearchModelName("x", camera, AdvancedSettingViewModel.ImagePatternType.CLIP));
            Assert.Equal("WV-V1170", DeviceSettingAssistant.GetSearchModelName("x", camera, AdvancedSettingViewModel.ImagePatternType.NORMAL));
            // A bracketed suffix and trailing space are cut from the model name.
            Assert.Equal("WV-S1131", DeviceSettingCommon.SplitCameraModelName("WV-S1131(FE) "));
            Assert.True(Lorvolin.Bus.Asx.Gui.ASM300AP.VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries("WV-V1170"));
            Assert.False(Lorvolin.Bus.Asx.Gui.ASM300AP.VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries("WV-S1131"));
        }
    }
}
