using System;
using System.IO;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.DataModel
{
    /// <summary>The setting file of a recorder: read skipping comments and noise, edited and written back in its own order.</summary>
    public class RecorderSettingFileTests
    {
        [Fact]
        public void AnEditedFileIsWrittenBackAndReadTheSame()
        {
            string path = Path.Combine(Path.GetTempPath(), "asm300ap-tests", Guid.NewGuid().ToString("N") + ".bin");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "# header\r\nREGION=0\n\n  CAM1_NAME = Door \nbroken line\n=novalue\nCAM2_NAME=Hall\n");
            try
            {
                RecorderBinModel model = RecorderBinFile.Read(path);
                model.BinProperties["CAM1_NAME"] = "Gate";
                model.BinProperties.Remove("CAM2_NAME");
                model.BinProperties["NTP_SERVER"] = "192.0.2.1";
                RecorderBinFile.Write(model);

                RecProperties again = RecorderBinFile.Read(path).BinProperties;
                Assert.Equal(new[] { "REGION", "CAM1_NAME", "NTP_SERVER" }, again.Keys);
                Assert.Equal("Gate", again["CAM1_NAME"]);
                Assert.False(again.Contains("CAM2_NAME"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
