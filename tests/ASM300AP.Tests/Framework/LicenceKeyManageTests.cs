/*
 * Runs LicenceKeyManage against its own registry branch under the current user. Each test writes a
 * random verification key and destination code into that branch and builds the manager from it
 * with a fixed machine id. The class then checks that keys not made for that setup are refused
 * both when entered and when read back from the registry, and that empty input and the option
 * counts come out as expected. The static demo-period check is tested alone. xUnit builds a new
 * instance per test, so each test gets a fresh branch, and Dispose removes it.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Microsoft.Win32;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>
    /// Licence keys: a key that does not match the PC is refused, and nothing registered in the registry
    /// gets past the check.
    /// </summary>
    public class LicenceKeyManageTests : IDisposable
    {
        private const string MachineId = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private const string SomeKey = "ABCD1234EFGH5678";

        /// <summary>
        /// A new GUID per instance keeps tests from reading each other's licence entries.
        /// </summary>
        private readonly string _path = @"Software\ASM300AP.Tests\Licence" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // false keeps the delete from throwing when a test never created the branch.
            Registry.CurrentUser.DeleteSubKeyTree(_path, false);
        }

        [Fact]
        public void AMalformedKeyIsRefused()
        {
            var licences = WithVerificationKey();
            string number = null, usage = null, destination = null, term = null;

            // Same length as SomeKey but ending in "!", so it is refused as malformed.
            Assert.False(licences.GetCheckRegistKeyInfo("ABCD1234EFGH567!", ref number, ref usage, ref destination, ref term));
        }

        [Fact]
        public void KeyNotIssuedForThisPcIsRefused()
        {
            var licences = WithVerificationKey();
            string number = null, usage = null, destination = null, term = null;

            Assert.False(licences.GetCheckRegistKeyInfo(SomeKey, ref number, ref usage, ref destination, ref term));
            // On refusal the out values are left as they were.
            Assert.Null(number);
        }

        [Fact]
        public void KeysWrittenIntoTheRegistryAreCheckedAgainWhenRead()
        {
            var licences = WithVerificationKey();
            using (RegistryKey entry = Registry.CurrentUser.CreateSubKey(_path + @"\Registered\ABCD12"))
            {
                entry.SetValue("RegistKey", SomeKey);
                entry.SetValue("RegistrationDate", DateTime.Now.Ticks.ToString());
            }

            // Reads the entry written above, re-checks its key and drops it, so every list below
            // stays empty.
            licences.GetRegistry();

            Assert.Empty(licences.RegistKeyInfoMain);
            Assert.Empty(licences.RegistKeyInfoOption);
            Assert.Equal(0, licences.RegistKeyInfoMainRegisted.Category);
            Assert.Empty(licences.OptionList);
            int recorders = 32, cameras = 64, encoders = 64, mics = 16;
            // The counts are in-out: with no option keys registered the preset values come back
            // unchanged.
            licences.GetOptionInfoCountFromRegistKeyInfoOptionList(ref recorders, ref cameras, ref encoders, ref mics);
            Assert.Equal(new[] { 32, 64, 64, 16 }, new[] { recorders, cameras, encoders, mics });
        }

        [Fact]
        public void NothingEnteredCannotBeRegistered()
        {
            var licences = WithVerificationKey();
            var refused = new List<RegistKeyInfoMain>();
            var replaced = new List<RegistKeyInfoMain>();
            var refusedOptions = new List<RegistKeyInfoOption>();
            var replacedOptions = new List<RegistKeyInfoOption>();
            DateTime when = new DateTime(0);
            RegistKeyInfoOption takenBack = null;

            // An empty key with an empty list gives NG_NOTHING for the main keys, while the option
            // check with nothing to combine still reports OK.
            int main = licences.CheckRegistKeyCombinationMain(ref refused, ref replaced, ref when, ref takenBack, "", new List<string>());
            int options = licences.CheckRegistKeyCombinationOption(ref refusedOptions, ref replacedOptions, false);

            Assert.Equal((int)LicenceKeyManage.RegistKeyErr.NG_NOTHING, main);
            Assert.Equal((int)LicenceKeyManage.RegistOptionKeyErr.OK, options);
            Assert.Empty(refused);
            Assert.Empty(replaced);
            Assert.Null(takenBack);
        }

        [Fact]
        public void DemoPeriodRunsOutAfterSixtyDays()
        {
            var registered = new DateTime(2024, 1, 1, 9, 0, 0);
            int weeks = -1;

            // 60 days from registration, with the weeks left rounded up: 50 days left gives 8
            // weeks, and one hour left still gives 1.
            Assert.True(LicenceKeyManage.CheckRegistKeyPeriod(registered, registered.AddDays(10), ref weeks));
            Assert.Equal(8, weeks);
            Assert.True(LicenceKeyManage.CheckRegistKeyPeriod(registered, registered.AddDays(59).AddHours(23), ref weeks));
            Assert.Equal(1, weeks);
            // At exactly 60 days the period has ended and weeks drops to 0; a check dated before
            // registration also fails.
            Assert.False(LicenceKeyManage.CheckRegistKeyPeriod(registered, registered.AddDays(60), ref weeks));
            Assert.Equal(0, weeks);
            Assert.False(LicenceKeyManage.CheckRegistKeyPeriod(registered, registered.AddDays(-1), ref weeks));
        }

        [Fact]
        public void UsageCodesAreCheckedForWhatTheyLicense()
        {
            var licences = WithVerificationKey();
            bool valid = false;
            int kind = 0;

            // Each call takes a five-character usage code and a second code. "01003" and "12020"
            // both pass with kinds 1 and 4. "01099" is read fine (true) but marked not valid.
            Assert.True(licences.CheckRegistKeyIntegrity("01003", "0", ref valid, ref kind));
            Assert.True(valid);
            Assert.Equal(1, kind);
            Assert.True(licences.CheckRegistKeyIntegrity("12020", "0", ref valid, ref kind));
            Assert.True(valid);
            Assert.Equal(4, kind);
            Assert.True(licences.CheckRegistKeyIntegrity("01099", "0", ref valid, ref kind));
            Assert.False(valid);
            // A four-character code or a non-numeric second code cannot be read at all, so the
            // call returns false.
            Assert.False(licences.CheckRegistKeyIntegrity("0103", "0", ref valid, ref kind));
            Assert.False(licences.CheckRegistKeyIntegrity("01003", "x", ref valid, ref kind));
        }

        private LicenceKeyManage WithVerificationKey()
        {
            using (RegistryKey installation = Registry.CurrentUser.CreateSubKey(_path + @"\Installation"))
            {
                // A random key each time, written with DestinationsCode 0 before the manager is
                // built, since the constructor is given this branch to read.
                installation.SetValue("VerificationKey", Convert.ToBase64String(Guid.NewGuid().ToByteArray()));
                installation.SetValue("DestinationsCode", 0);
            }
            return new LicenceKeyManage(Registry.CurrentUser, _path, MachineId);
        }
    }
}
