using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>The camera setting table (CameraSetting.xml) as CameraSettingManager reads it.</summary>
    public class CameraSettingTableTests : IDisposable
    {
        private const string Table = @"<CameraSetting>
  <resolutionlist defaultid='2'>
    <resolution id='1' name='VGA' display='VGA' width='640' height='480' ratio='4:3'/>
    <resolution id='2' name='720P' display='1280x720' width='1280' height='720' ratio='16:9'/>
    <resolution id='3' name='1080P' display='1920x1080' width='1920' height='1080' ratio='16:9'/>
    <resolution id='4' name='4M' display='2048x2048' width='2048' height='2048' ratio='1:1'/>
  </resolutionlist>
  <ratelist><rate id='1' value='500' display='5 ips'/><rate id='2' value='3000' display='30 ips'/></ratelist>
  <qualitylist><quality id='0' value='5' display='Normal'/><quality id='1' value='1' display='Fine'/></qualitylist>
  <imagepattern id='7' param='fisheye_imagemode=fisheye'/>
  <camera model='WV-S1131' category='4' recording='true' defcomp='5'>
    <comp type='3' resolutions='1,2,3' defresolution='3' rates='1,2' defrate='2' qualities='0,1' defquality='1'>
      <bitrate resolution='3' quality='1' rate='2' value='4096'/>
      <bitrate resolution='3' quality='1' rate='2' smartcoding='1' value='1024'/>
    </comp>
    <comp type='5' resolutions='2,3' defresolution='9' rates='2' qualities='0'>
      <pattern id='7' resolutions='4' defresolution='4'/>
    </comp>
  </camera>
  <camera model='ONVIF-CAMERA' other='true'><comp type='3' resolutions='1'/></camera>
  <recorder modelid='20011' version='1.00'><recparameter id='1' resolutionid='1'/><cameramodel id='5' model='WV-S1131' compression='H.264'/></recorder>
  <recorder modelid='20011' version='2.00'><recparameter id='1' resolutionid='3'/>
    <camera model='WV-S1131' defcomp='3'><comp type='3' resolutions='2,3' defresolution='2'><pattern id='7' resolutions='3' defresolution='3'/></comp></camera>
  </recorder>
</CameraSetting>";

        private readonly string _path = Path.Combine(Path.GetTempPath(), "CameraSetting-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly CameraSettingManager _manager;

        public CameraSettingTableTests()
        {
            File.WriteAllText(_path, Table);
            _manager = new CameraSettingManager(_path);
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void CameraInfoGivesTheListsDefaultsAndBitRateOfACompression()
        {
            CameraSettingManager.CamInfo info = _manager.GetCamInfo("S1131", 3, 1920, 1080, 0);

            Assert.Equal(new[] { 1, 2, 3 }, info.resolution.resolutionlist.Select(r => r.id));
            Assert.Equal(3, info.resolution.defresolution.id);
            Assert.Equal(3000, info.rate.defrate.value);
            Assert.Equal(1, info.quality.defquality.value);
            Assert.Equal(4096, info.bitrate.value);
            Assert.Equal(4, info.camconfig.category.id);
            Assert.True(info.isecording);
            Assert.Equal(1024, _manager.GetBitRate("WV-S1131", 3, 1920, 1080, 1, 2, 1).value);
        }

        [Fact]
        public void UnknownDefaultsFallBackToTheFirstChoiceAndUnknownCamerasGiveNothing()
        {
            CameraSettingManager.CamInfo info = _manager.GetCamInfo("WV-S1131", 5, 0, 0, 0);
            Assert.Equal(2, info.resolution.defresolution.id);
            Assert.Null(info.bitrate);

            Assert.Null(_manager.GetCamInfo("WV-S1131", 1, 0, 0, 0));
            Assert.Null(_manager.GetCamInfo("WV-X9999", 3, 0, 0, 0));
            Assert.Null(_manager.GetCompList("WV-X9999"));
        }

        [Fact]
        public void CompressionsAndModelsOfTheTable()
        {
            CameraSettingManager.CompListInfo comps = _manager.GetCompList("wv-s1131");
            Assert.Equal(new[] { 3, 5 }, comps.complist);
            Assert.Equal(5, comps.defcomp);
            Assert.True(_manager.CheckH265Function("WV-S1131"));
            Assert.True(_manager.IsOtherCamera("ONVIF-CAMERA"));
            Assert.False(_manager.IsOtherCamera("WV-S1131"));
            Assert.Equal(new[] { "WV-S1131", "ONVIF-CAMERA" }, _manager.GetCameraModelNames());
        }

        [Fact]
        public void RecordersAnswerForTheHighestVersionNotAboveTheirs()
        {
            Assert.Equal(1, _manager.GetRecParamRecId(20011, 1, "1.50").resolutionid);
            Assert.Equal(3, _manager.GetRecParamRecId(20011, 1, "2.10").resolutionid);
            Assert.Null(_manager.GetRecParamRecId(20011, 1, "0.90"));
            Assert.Null(_manager.GetRecorderResolutionList(20011, "WV-S1131", 3, "1.00"));
            Assert.Equal(new[] { 2, 3 }, _manager.GetRecorderResolutionList(20011, "WJ-S1131", 3, "2.00").resolutionlist.Select(r => r.id));

            string model, compression;
            Assert.True(_manager.GetRecorderCameraModel(20011, "1.00", 5, out model, out compression));
            Assert.Equal("H.264", compression);
            Assert.False(_manager.GetRecorderCameraModel(20011, "2.00", 5, out model, out compression));
        }

        [Fact]
        public void ImagePatternsChooseTheirResolutionsAndParameters()
        {
            int def = 0;
            Assert.Equal(7, _manager.GetImagePattern("WV-S1131", 5, 4, ref def));
            Assert.Equal(4, def);
            Assert.Equal(new[] { 4 }, _manager.GetResolutionList("WV-S1131", 5, 0, 0, 7).resolutionlist.Select(r => r.id));
            Assert.Equal("fisheye_imagemode=fisheye", _manager.GetImagePatternCgiParam(7));

            def = 0;
            Assert.Equal(0, _manager.GetImagePattern("WV-S1131", 5, 1, ref def));
            Assert.Equal(0, def);
            Assert.Null(_manager.GetImagePatternCgiParam(8));
            Assert.Null(_manager.GetResolutionList("WV-S1131", 5, 0, 0, 8));
            Assert.Equal(7, _manager.GetImagePattern(20011, "WV-S1131", 3, 3, "2.00", ref def));
        }
    }
}
