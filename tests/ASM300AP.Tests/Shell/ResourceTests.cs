using System.Collections;
using System.Globalization;
using System.Resources;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The program's string resources: each strongly typed class finds its embedded .resources under the name
    /// it asks for, every string has a text, and keys built at run time are there too.
    /// </summary>
    public sealed class ResourceTests
    {
        private static readonly string[] NAMES =
        {
            "Resources", "SettingMessageResource", "SettingResource", "MainAPResource", "LogResource",
        };

        [Fact]
        public void TheTypedClassesReadTheirStrings()
        {
            Assert.Equal("Log on", MainAPResource.LOF_MSG_LOGIN_TITLE);
            Assert.False(string.IsNullOrEmpty(Resources.COMMON_0006));
            Assert.False(string.IsNullOrEmpty(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK));
            Assert.False(string.IsNullOrEmpty(SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017));
            Assert.Equal("Enter a file name without \\ / : * ? \" < > |", MainAPResource.MF_MSG_DOWNLOAD_FILENAME_ERR);
        }

        [Fact]
        public void EveryEmbeddedStringHasAText()
        {
            foreach (string name in NAMES)
            {
                ResourceManager manager = new ResourceManager("Lorvolin.Bus.Asx.Gui.ASM300AP.Properties." + name, typeof(MainAPResource).Assembly);
                ResourceSet set = manager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
                Assert.NotNull(set);
                int count = 0;
                foreach (DictionaryEntry entry in set)
                {
                    Assert.False(string.IsNullOrWhiteSpace(entry.Value as string), name + "." + entry.Key);
                    count++;
                }
                Assert.True(count > 0, name);
            }
        }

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
