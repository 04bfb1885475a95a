using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ASM300AP.Tests.Database;
using CalServer;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Xunit;

namespace ASM300AP.Tests.External
{
    /// <summary>
    /// The CAL servers of the CAL settings: the list rows (CalServerSettingViewModel) made from the saved servers,
    /// saved back as models, edited and deleted as the CAL settings window does it, and a saved server asked for
    /// a licence.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class CalServerSettingsTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void CalServersAreAddedEditedAndDeletedThroughTheListRows()
        {
            var added = new CalServerSettingViewModel { IpAddress = "127.0.0.1", PortNo = 8090, CalServerName = "CAL-A", UserName = "admin", Password = "12345", IsProxy = true };
            Asdb.SetCalSetting(new List<CalServerSettingModel> { ToModel(added) });
            CalServerSettingViewModel row = Rows().Single(r => r.CalServerName == "CAL-A");

            CalServerSettingViewModel edited = row.GetCopy();
            edited.PortNo = 8091;
            edited.IsChecked = true;
            Asdb.SetCalSetting(new List<CalServerSettingModel> { ToModel(edited) });
            List<CalServerSettingViewModel> afterEdit = Rows().Where(r => r.CalServerName == "CAL-A").ToList();

            Asdb.DeleteCalSetting(new List<CalServerSettingModel> { ToModel(edited) });

            Assert.NotEqual(0, row.CalServerID);
            Assert.True(row.IsProxy);
            Assert.Equal("12345", row.Password);
            Assert.False(row.IsChecked);
            Assert.Equal(8091, afterEdit.Single().PortNo);
            Assert.Equal(row.CalServerID, afterEdit.Single().CalServerID);
            Assert.DoesNotContain(Rows(), r => r.CalServerID == row.CalServerID);
        }

        [Fact]
        public void SavedCalServerGrantsNoLicence()
        {
            int port = FreePort();
            Asdb.SetCalSetting(new List<CalServerSettingModel> { ToModel(new CalServerSettingViewModel { IpAddress = "127.0.0.1", PortNo = port, CalServerName = "CAL-B" }) });
            CalServerSettingViewModel saved = Rows().Single(r => r.CalServerName == "CAL-B");

            HttpStatusCode? answer;
            using (var server = new CalLicenceServer(port))
            {
                server.Start();
                var connection = new HttpConnection(saved.IpAddress, saved.PortNo, false, HttpConnection.AuthenticationType.None);
                answer = ConcurrentAccessLicenseCgiSender.Send(connection, 1, false, true, false);
            }
            Asdb.DeleteCalSetting(new List<CalServerSettingModel> { ToModel(saved) });

            Assert.Equal(HttpStatusCode.Forbidden, answer);
        }

        /// <summary>The saved servers as the list shows them.</summary>
        private static List<CalServerSettingViewModel> Rows()
        {
            List<CalServerSettingModel> servers = null;
            Asdb.GetCalSetting(ref servers);
            return servers.Select(s => new CalServerSettingViewModel(s)).ToList();
        }

        /// <summary>A list row as the CAL settings window saves it.</summary>
        private static CalServerSettingModel ToModel(CalServerSettingViewModel row)
        {
            return new CalServerSettingModel
            {
                CalServerID = row.CalServerID,
                CalServerName = row.CalServerName,
                DispCatalogName = row.DispCatalogName,
                IpAddress = row.IpAddress,
                IsProxy = row.IsProxy,
                MacAddress = row.MacAddress,
                Password = row.Password,
                PortNo = row.PortNo,
                UserName = row.UserName,
                VersionNo = row.VersionNo,
            };
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
