using System.Net;
using ASM300AP.Tests.Equipment;
using CalServer;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>Concurrent-access licences asked of a CAL server.</summary>
    public class ConcurrentAccessLicenseTests
    {
        [Fact]
        public void CalServerGrantsNoLicence()
        {
            int port = DeviceSite.ClosedPort();
            using (var server = new CalLicenceServer(port))
            {
                server.Start();
                var connection = new HttpConnection("127.0.0.1", port, false, HttpConnection.AuthenticationType.None);

                Assert.Equal(HttpStatusCode.Forbidden, ConcurrentAccessLicenseCgiSender.Send(connection, 1, false, true, false));
                Assert.Equal(HttpStatusCode.Forbidden, ConcurrentAccessLicenseCgiSender.Send(connection, 1, false, false, false));
            }
        }

        [Fact]
        public void NoServerGivesNoAnswer()
        {
            Assert.Null(ConcurrentAccessLicenseCgiSender.Send(null, 1, false, true, false));
            var nobody = new HttpConnection("127.0.0.1", DeviceSite.ClosedPort(), false, HttpConnection.AuthenticationType.None);
            Assert.Null(ConcurrentAccessLicenseCgiSender.Send(nobody, 1, false, true, false));
        }

        [Fact]
        public void CalSettingsFallBackWhenNotSet()
        {
            Assert.Equal(3, ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"));
            Assert.Equal(60, ConcurrentAccessLicenseManager.Instance.GetValue("CheckInterval"));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => ConcurrentAccessLicenseManager.Instance.GetValue("Seats"));
        }
    }
}
