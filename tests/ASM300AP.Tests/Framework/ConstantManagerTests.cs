/*
 * Checks ConstantManager's parsing of the OS version and memory size texts and its choice of
 * camera map icon file.
 */
using System.IO;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>What ConstantManager works out from the settings and the PC.</summary>
    public class ConstantManagerTests
    {
        [Fact]
        public void UnreadableVersionsAndMemorySizesAreRefused()
        {
            // Text that is not a plain number is refused with -1.
            Assert.Equal(-1, ConstantManager.Instance.CheckOSVersion("six"));
            Assert.Equal(-1, ConstantManager.Instance.CheckTotalVisibleMemorySize("4 GB"));
        }

        [Fact]
        public void CameraIconsDifferForFixedAndPanTiltCameras()
        {
            string folder = Path.Combine(ConstantManager.GetAssemblyPath(), "MapIcon");

            // The first argument decides the fixed or pan-tilt icon (0 gives fixed, 25 gives
            // pan-tilt); the second is appended as the file-name suffix, inside the MapIcon folder
            // next to the assembly.
            Assert.Equal(Path.Combine(folder, "CameraFixed_2.png"), ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(0, 2));
            Assert.Equal(Path.Combine(folder, "CameraPanTilt_0.png"), ConstantManager.Instance.GetFileNameOfCameraIconOnMapNew(25, 0));
        }
    }
}
