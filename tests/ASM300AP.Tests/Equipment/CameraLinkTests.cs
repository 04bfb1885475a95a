/*
 * Checks the camera link over HTTP with digest login against a camera and a recorder from the
 * shared DeviceSite fixture: the capability steps (version, capability data, checks on it and the
 * temporary capability store) and the results callers test for on failure. A refused password
 * gives a result object marked INVALID_PARAMETER, while a port with no answer gives null or
 * Unknown. CapabilityInfoManager.Instance is shared state, so the capability test removes its
 * temporary entry in a finally block, and the last asserts prove the store is empty again.
 * Snapshots are taken from the recorder by channel.
 */
using System.Linq;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// The program's camera link (HTTP/CGI with the camera's authentication) against the camera stand-in:
    /// the capability steps of the recorder's advanced setting window, and the failures its callers check.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class CameraLinkTests
    {
        /// <summary>
        /// The fixture is shared by every class in the collection, so its devices are not stopped
        /// or restarted between tests.
        /// </summary>
        private readonly DeviceSite _site;

        /// <summary>
        /// xUnit passes the collection fixture in through this constructor.
        /// </summary>
        public CameraLinkTests(DeviceSite site)
        {
            _site = site;
        }

        [Fact]
        public void CapabilityOfACameraIsReadAndKeptForItsModel()
        {
            HttpConnection connection = DeviceSite.Connect(_site.Camera, _site.Camera.Password, HttpConnection.AuthenticationType.Digest);

            // The version returned here is the one the capability store is compared with and filed
            // under.
            GetInfoData info = GetInfoCgiSender.SendGetInfoCgiForCapability(connection);
            Assert.Equal(CatalogInfoCallCgiResult.OK, info.Result);
            // The version string is parsed with the invariant culture, so "1.10" reads the same
            // under any locale; before AddTemp the stored version must be lower.
            Assert.True(CapabilityInfoManager.Instance.GetXmlVersion("WV-TEST1") < float.Parse(info.Item.Version, System.Globalization.CultureInfo.InvariantCulture));

            CapabilityInfoItem model = CapabilityCgiSender.Send(connection);
            Assert.Equal(CapabilityCgiResult.OK, model.Result);
            // These checks take the converted capability data.
            Assert.True(CapabilityInfoCommon.CheckCamera(model.ConvertedData));
            Assert.True(CapabilityInfoCommon.CheckDefaultPanTiltType(model.ConvertedData) && CapabilityInfoCommon.CheckDefaultCompressType(model.ConvertedData));
            // The RS485 check takes the raw data, not the converted form.
            Assert.False(CapabilityInfoCommon.CheckRS485Function(model.Data));

            // AddTemp files the camera's capability data under the model key with its version, and
            // DeleteTemp in the finally block removes it even when an assert fails.
            CapabilityInfoManager.Instance.AddTemp("WV-TEST1", info.Item.Version, model.Data);
            try
            {
                // After AddTemp the stored version is the camera's, 1.10.
                Assert.Equal(1.10f, CapabilityInfoManager.Instance.GetXmlVersion("WV-TEST1"));
                Assert.Equal(new[] { ResolutionType.QVGA, ResolutionType.VGA, ResolutionType.R1280x960, ResolutionType.R1920x1080 },
                    CapabilityInfoCommon.GetResolutionTypes("WV-TEST1", info.Item.Version).ToArray());
                // An unknown version ("9.99") still yields the default resolution from the
                // temporary entry.
                Assert.Equal(ResolutionType.R1920x1080, CapabilityInfoCommon.GetDefaultResolutionType("WV-TEST1", "9.99"));
                Assert.False(CapabilityInfoCommon.CheckWiperFunction("WV-TEST1", info.Item.Version));
            }
            finally
            {
                CapabilityInfoManager.Instance.DeleteTemp();
            }
            // Once the entry is removed the version reads 0 and no resolutions remain for the key.
            Assert.Equal(0f, CapabilityInfoManager.Instance.GetXmlVersion("WV-TEST1"));
            Assert.Empty(CapabilityInfoCommon.GetResolutionTypes("WV-TEST1", info.Item.Version));
        }

        [Fact]
        public void CameraThatRefusesThePasswordIsReportedAsInvalidParameter()
        {
            // The same camera with a wrong password.
            HttpConnection connection = DeviceSite.Connect(_site.Camera, "wrong", HttpConnection.AuthenticationType.Digest);

            GetInfoData info = GetInfoCgiSender.SendGetInfoCgiForCapability(connection);

            Assert.NotNull(info);
            // A refused login still returns a result object, marked INVALID_PARAMETER; the
            // capability request reports NoResponse.
            Assert.Equal(CatalogInfoCallCgiResult.INVALID_PARAMETER, info.Result);
            Assert.Equal(CapabilityCgiResult.NoResponse, CapabilityCgiSender.Send(connection).Result);
        }

        [Fact]
        public void CameraThatGivesNoAnswerIsReportedAsNoInformation()
        {
            // ClosedPort gives a port with nothing listening, so no request gets an answer.
            var connection = new HttpConnection("127.0.0.1", DeviceSite.ClosedPort(), false, HttpConnection.AuthenticationType.Digest);

            // With no answer both senders return null instead of a result object, and the catalog
            // call reports Unknown and leaves catalog null.
            Assert.Null(GetInfoCgiSender.SendGetInfoCgiForCapability(connection));
            Assert.Null(CapabilityCgiSender.Send(connection));
            EquipmentCatalogInfo catalog;
            Assert.Equal(CatalogInfoCallCgiResult.Unknown, CatalogInfoCgiSender.Send(connection, out catalog));
            Assert.Null(catalog);
        }

        [Fact]
        public void PictureOfACameraIsAJpegAndAPictureRefusedIsNone()
        {
            HttpConnection recorder = DeviceSite.Connect(_site.Recorder, _site.Recorder.Password, HttpConnection.AuthenticationType.Digest);

            // Snapshots are requested from the recorder by channel number.
            byte[] picture = SnapshotCgiSender.GetSnapshot(recorder, 2);

            // A JPEG starts with the start-of-image marker bytes FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Take(2).ToArray());
            // A channel the recorder refuses yields null, not an empty array.
            Assert.Null(SnapshotCgiSender.GetSnapshot(recorder, 9));
        }
    }
}
