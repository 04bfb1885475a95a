using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// The catalog information of a face-matching server, read as its registration window reads it
    /// (without authentication), and the addresses of its cameras taken from their GUIDs.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class FaceServerCatalogTests
    {
        private readonly DeviceSite _site;

        public FaceServerCatalogTests(DeviceSite site)
        {
            _site = site;
        }

        [Fact]
        public void ServerDataAndCameraAddressesComeFromTheCatalog()
        {
            HttpConnection connection = DeviceSite.Connect(_site.FaceServer, string.Empty, HttpConnection.AuthenticationType.None);
            string answer;
            Assert.Equal(System.Net.HttpStatusCode.OK, connection.Get("/cgi-bin/set_matching_camera?ip=192.168.0.11&port=80", out answer));

            EquipmentCatalogInfo catalog;
            Assert.Equal(CatalogInfoCallCgiResult.OK, CatalogInfoCgiSender.Send(connection, out catalog));

            Assert.Equal("ASF950", catalog.CatalogName);
            Assert.True(catalog.SvrInfo.IFVersion >= 500);
            Assert.NotEqual(0, (int)catalog.SvrInfo.ParticularPersonServerInfo);
            CameraCatalogInfo camera = Assert.Single(catalog.CameraCatalogInfoCollection);
            Assert.Equal("192.168.0.11", FMServerDataManager.Instance.ConvertGuidToIPAddress(camera.IPAddress));
            Assert.Equal("10.0.0.5", FMServerDataManager.Instance.ConvertGuidToIPAddress("10.0.0.5"));
            Assert.Null(FMServerDataManager.Instance.ConvertGuidToIPAddress("not a guid"));
        }
    }
}
