using System;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The licence page and its key dialogs on this PC, whose installation wrote no licence data: the page
    /// finds the licence registry not ready, and a key typed into the dialogs is refused, so nothing is entered
    /// or registered.
    /// </summary>
    public class LicenceRegisterTests
    {
        /// <summary>
        /// Runs on a PC whose installation wrote no licence data, so a well-formed key must still
        /// be refused.
        /// </summary>
        [Fact]
        public void AKeyTypedOnThisPcIsRefusedAndNothingIsEnteredOrRegistered()
        {
            LicenceKeyManage licences = LicenceKeyManage.Instance;
            // Counts are taken first so the asserts show the lists did not grow, whatever they
            // already held.
            int mainCount = licences.RegistKeyInfoMain.Count;
            int optionCount = licences.RegistKeyInfoOption.Count;
            // The ref fields start empty so the assert on registrationNo shows a refused check
            // filled in nothing.
            string registrationNo = string.Empty;
            string usageCode = string.Empty;
            string destinationCode = string.Empty;
            string termCode = string.Empty;

            // The registry is read before any key is tried, so RegistryAccessReady reflects this
            // PC.
            licences.GetRegistry();
            bool checkedIn = licences.GetCheckRegistKeyInfo("A1B2C3D4E5F6G7H8", ref registrationNo, ref usageCode, ref destinationCode, ref termCode);
            bool entered = licences.AddRegistKeyInfo("A1B2C3", "00001", "A1B2C3D4E5F6G7H8", 0, 0, new DateTime(0));

            Assert.False(licences.RegistryAccessReady);
            Assert.False(checkedIn);
            Assert.False(entered);
            Assert.Equal(string.Empty, registrationNo);
            Assert.Equal(mainCount, licences.RegistKeyInfoMain.Count);
            Assert.Equal(optionCount, licences.RegistKeyInfoOption.Count);
            Assert.Equal(0, licences.RegistKeyInfoMainRegisted.Category);
            Assert.DoesNotContain(licences.RegistKeyInfoMain, m => m.RegistrationExistence == 1);
        }
    }
}
