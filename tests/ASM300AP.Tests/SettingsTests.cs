/*
 * Checks two things against the settings shipped with the program: the integer-key lookup in
 * XmlAssistant, and APLog's level filter. The filter is expected to write Error lines into the
 * day's log file in the test's base directory and drop VERBOSE ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Xunit;

namespace ASM300AP.Tests
{
    /// <summary>The settings file that ships with the program, read through ConstantManager, and the log.</summary>
    public class SettingsTests
    {
        [Fact]
        public void IntegerKeyCheckReadsTheShippedSettings()
        {
            Assert.True(XmlAssistant.CheckXMLIntDataExist("MaxRecorder"));
            // A false is expected here as well as for the unknown name on the next line.
            Assert.False(XmlAssistant.CheckXMLIntDataExist("CSVFilePath"));
            Assert.False(XmlAssistant.CheckXMLIntDataExist("NoSuchSetting"));
        }

        [Fact]
        public void LogWritesLevelsFromTheSettingUp()
        {
            // A fresh GUID marker stops lines from earlier runs on the same day's log from
            // matching either assert.
            string marker = Guid.NewGuid().ToString("N");
            APLog.Print("Test", APLog.LogLevel.VERBOSE, "below " + marker);
            APLog.PrintEx("Test", APLog.LogLevel.Error, "above " + marker);

            // The log file is named per day from the local date, formatted as yyyyMMdd after the
            // ASM300AP_ prefix.
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log",
                string.Format("ASM300AP_{0:yyyyMMdd}.log", DateTime.Now)));
            // The PrintEx line is expected to carry the upper-case level, the tag and the name of
            // the calling test method.
            Assert.Contains("[ERROR] [Test] LogWritesLevelsFromTheSettingUp", log);
            Assert.Contains("above " + marker, log);
            Assert.DoesNotContain("below " + marker, log);
        }
    }
}
