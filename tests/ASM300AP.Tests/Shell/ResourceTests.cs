using System.Globalization;
using System.Resources;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The program's string resources: keys built at run time are there too.
    /// </summary>
    public sealed class ResourceTests
    {
        [Fact]
        public void ResolutionNamesAreFoundByTheNameBuiltFromTheValue()
        {
            // DeviceSettingAssistant builds "EQP_CTL_RESOLUTIONTYPE_{0}" from Logic.Equipments.Common.ResolutionType.
            ResourceManager manager = new ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource", typeof(MainAPResource).Assembly);
            foreach (int value in System.Enum.GetValues(typeof(Lorvolin.Bus.Asx.Logic.Equipments.Common.ResolutionType)))
            {
                Assert.False(string.IsNullOrEmpty(manager.GetString("EQP_CTL_RESOLUTIONTYPE_" + value.ToString(CultureInfo.InvariantCulture))), value.ToString(CultureInfo.InvariantCulture));
            }
            Assert.Equal("1920 x 1080", manager.GetString("EQP_CTL_RESOLUTIONTYPE_16"));
        }
    }
}
