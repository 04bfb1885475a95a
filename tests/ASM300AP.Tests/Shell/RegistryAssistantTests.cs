using System;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Microsoft.Win32;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The per-PC settings the program keeps in the registry: the defaults of a first start, and the state
    /// written at the end of a session read back at the next one.
    /// </summary>
    public sealed class RegistryAssistantTests : IDisposable
    {
        private readonly string _root = @"Software\Lorvolin\ASM300AP.Tests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        [Fact]
        public void TheStateWrittenAtTheEndIsReadAtTheNextStart()
        {
            RegistryAssistant session = new RegistryAssistant(_root);
            session.OpeData.LoginCalServerID = 3;
            session.OpeData.OpeFrameDisplay = 2;
            session.OpeData.ControlPanelCloseFlag = true;
            session.OpeData.HsOpeAreaInfo = "1,2,3";
            session.Live3Data.HsLiveGroupNumber = 7;
            session.SetData.MapOpenDialogDirectory = @"C:\Maps";

            session.WriteAllMaintenance();
            RegistryAssistant next = new RegistryAssistant(_root);

            Assert.Equal(3, next.OpeData.LoginCalServerID);
            Assert.Equal(2, next.OpeData.OpeFrameDisplay);
            Assert.True(next.OpeData.ControlPanelCloseFlag);
            Assert.Equal("1,2,3", next.OpeData.HsOpeAreaInfo);
            Assert.Equal(7, next.Live3Data.HsLiveGroupNumber);
            Assert.Equal(0, next.Live1Data.HsLiveGroupNumber);
            Assert.Equal(@"C:\Maps", next.SetData.MapOpenDialogDirectory);
        }

        [Fact]
        public void DisplaySettingsAreReadFromTheRootKey()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_root))
            {
                key.SetValue("DateFormat", 2);
                key.SetValue("TimeNotation", 1);
                key.SetValue("AutoLogoff", "15");
                key.SetValue("CameraBorder", 0);
            }

            RegistryAssistant settings = new RegistryAssistant(_root);

            Assert.Equal(AsDateFormat.MonthDateYear, settings.DateFormat);
            Assert.Equal(1, settings.TimeNotation);
            Assert.Equal(15, settings.AutoLogoff);
            Assert.False(settings.CameraBorder);
        }
    }
}
