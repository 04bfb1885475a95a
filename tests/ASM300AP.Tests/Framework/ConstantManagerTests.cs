using System;
using System.IO;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>What ConstantManager works out from the settings and the PC.</summary>
    public class ConstantManagerTests
    {
        [Fact]
        public void ProductDefaultsToAsm300WithoutLicensedOptions()
        {
            Assert.Equal(ConstantManager.LineupValue.ASM300, ConstantManager.Lineup);
            Assert.Equal(300, (int)ConstantManager.Lineup);
            Assert.Equal(ConstantManager.LineupType.ASM300, ConstantManager.Lineup);
            Assert.Equal(ConstantManager.EditionType.ASM300AP, ConstantManager.Edition);
            Assert.Equal(ConstantManager.DestinationType.Domestic, ConstantManager.Destination);
            Assert.DoesNotContain(LicenceKeyManage.OptionFunction.ExclusionControl, ConstantManager.OptionList);
        }

        [Fact]
        public void BackupFolderIsTheTablesFolderBesideTheProgram()
        {
            Assert.Equal(Path.Combine(ConstantManager.GetAssemblyPath(), "CSV"), ConstantManager.GetBackupPath());
        }

        [Fact]
        public void VersionChecksCompareMajorAndMinor()
        {
            Assert.Equal(1, ConstantManager.CompareAtLeast(new Version(10, 0, 19045), new Version(6, 2)));
            Assert.Equal(1, ConstantManager.CompareAtLeast(new Version(6, 2, 9200), new Version(6, 2)));
            Assert.Equal(0, ConstantManager.CompareAtLeast(new Version(6, 1, 7601), new Version(6, 2)));
            Assert.Equal(-1, ConstantManager.Instance.CheckOSVersion("six"));
            Assert.Equal(-1, ConstantManager.Instance.CheckTotalVisibleMemorySize("4 GB"));
        }

        [Fact]
        public void CameraIconsDifferForFixedAndPanTiltCameras()
        {
            string folder = Path.Combine(ConstantManager.GetAssemblyPath(), "MapIcon");

            Assert.Equal(Path.Combine(folder, "CameraFixed_2.png"), ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(0, 2));
            Assert.Equal(Path.Combine(folder, "CameraPanTilt_0.png"), ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(25, 0));
        }
    }
}
