/*
 * Checks that the licence-server request returns null both without a connection and when nothing
 * listens on the port.
 */
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>Concurrent-access licences asked of a CAL server.</summary>
    public class ConcurrentAccessLicenseTests
    {
        [Fact]
        public void NoServerGivesNoAnswer()
        {
            Assert.Null(ConcurrentAccessLicenseCgiSender.Send(null, 1, false, true, false));
            // A closed loopback port, so the connection is refused rather than answered.
            var nobody = new HttpConnection("127.0.0.1", DeviceSite.ClosedPort(), false, HttpConnection.AuthenticationType.None);
            Assert.Null(ConcurrentAccessLicenseCgiSender.Send(nobody, 1, false, true, false));
        }
    }
}
