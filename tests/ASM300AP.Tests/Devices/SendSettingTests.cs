/*
 * Checks sending the configuration: camera CGI lists through CameraAdvancedSetting.SendCgi, and
 * the recorder's finishing requests (switching HTTPS on the uploaded file and restarting) through
 * SendCgiForEquipmentSetting. Each test instance starts one CameraDevice and one RecorderDevice on
 * the loopback address, and Dispose stops both. Sending results are read back through separate
 * paths, the catalog CGI for the camera and a file download for the recorder, so a test proves
 * what the device kept rather than what was sent. A refused password or an unknown CGI name makes
 * camera sending throw, while the recorder requests report failure as false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>Sending the configuration: camera CGI lists and the recorder's finishing requests, to device stand-ins.</summary>
    public class SendSettingTests : IDisposable
    {
        private readonly CameraDevice _camera = new CameraDevice("WV-S1131", 0);
        private readonly RecorderDevice _recorder = new RecorderDevice("WJ-NX400", 0, 4);

        public SendSettingTests()
        {
            _camera.Start();
            _recorder.Start();
        }

        public void Dispose()
        {
            _camera.Dispose();
            _recorder.Dispose();
        }

        private void Send(Dictionary<string, Dictionary<string, string>> cgis, string password)
        {
            // Sends every CGI in the map with digest login; it returns nothing, so a failure can
            // only surface as an exception.
            new CameraAdvancedSetting().SendCgi(cgis, "127.0.0.1", _camera.Port, _camera.User, SecureStringConverter.Encode(password),
                false, null, 0, false, HttpConnection.AuthenticationType.Digest);
        }

        [Fact]
        public void TheCameraTitleSentIsTheOneTheCameraReports()
        {
            // Keys are CGI names from DeviceSettingAssistant; a name may carry a channel suffix
            // ("_Ch3"), and a CGI with no parameters is accepted.
            Send(new Dictionary<string, Dictionary<string, string>>
            {
                { DeviceSettingAssistant.Camera_Setting_Basic_Cgi, new Dictionary<string, string> { { "cam_title", "Gate" }, { "time_display", "24" } } },
                { DeviceSettingAssistant.Camera_Setting_H264_2_Cgi + "_Ch3", new Dictionary<string, string> { { "h264_transmit", "1" } } },
                { DeviceSettingAssistant.Camera_Setting_Vmdarea_Cgi, new Dictionary<string, string>() },
            }, _camera.Password);

            EquipmentCatalogInfo catalog;
            // The title is read back through the catalog CGI, a separate request, so the check
            // covers what the camera stored.
            Assert.Equal(CatalogInfoCallCgiResult.OK, CatalogInfoCgiSender.Send(new HttpConnection("127.0.0.1", _camera.Port, null, 0, false, _camera.User,
                SecureStringConverter.Encode(_camera.Password), false, HttpConnection.AuthenticationType.Digest), out catalog));
            // The title sent as cam_title appears on the first catalog entry.
            Assert.Equal("Gate", catalog.CameraCatalogInfoCollection[0].CameraTitle);
        }

        [Fact]
        public void ARefusedOrUnknownCgiFailsTheSending()
        {
            var basic = new Dictionary<string, Dictionary<string, string>>
            {
                { DeviceSettingAssistant.Camera_Setting_Basic_Cgi, new Dictionary<string, string> { { "cam_title", "Gate" } } },
            };
            // A refused password throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Send(basic, "wrong"));

            var unknown = new Dictionary<string, Dictionary<string, string>>
            {
                { "Camera_Setting_NoSuch_Cgi", new Dictionary<string, string> { { "a", "1" } } },
            };
            // A key that matches no known CGI throws the same InvalidOperationException type, so
            // callers cannot tell the two failures apart by type.
            Assert.Throws<InvalidOperationException>(() => Send(unknown, _camera.Password));
        }

        [Fact]
        public void TheRecorderSwitchesHttpsOnTheUploadedFileKeepsItAndRestartsOnlyWithItsAccount()
        {
            // The sender holds the recorder account used for its requests; the third argument is
            // left empty.
            var sender = new SendCgiForEquipmentSetting(_recorder.User, _recorder.Password, "");
            var connection = new HttpConnection("127.0.0.1", _recorder.Port, null, 0, false, _recorder.User, SecureStringConverter.Encode(_recorder.Password),
                false, HttpConnection.AuthenticationType.Digest);
            // LocalPath derives the file location from the recorder's MAC address, outside the
            // test's temp area, so the file is deleted by hand below.
            string local = RecorderBinFile.LocalPath(_recorder.Mac);
            // The file is downloaded first so that there is a local file to upload.
            Assert.NotNull(RecorderBinFile.Download(connection, local));
            // The returned name of the uploaded file identifies it in the HTTPS and restart
            // requests; 20011 and 0 are passed as they stand.
            string file = new RecorderBinFileComponent().UploadBinFile("127.0.0.1", _recorder.Port, _recorder.User, SecureStringConverter.Encode(_recorder.Password),
                false, null, 0, local, 20011, false, 0);

            Assert.True(sender.SendCgiSetHttpsRecorder("127.0.0.1", _recorder.Port, null, 0, false, file, false, "1",
                HttpConnection.AuthenticationType.Digest));
            // A new download shows the recorder now holds FORCED_PASSIVE=1 in its settings file.
            Assert.Equal("1", RecorderBinFile.Download(connection, local).BinProperties["FORCED_PASSIVE"]);
            File.Delete(local);

            // Restart succeeds with the recorder's own account.
            Assert.True(sender.SendCgiRestartRecorder("127.0.0.1", _recorder.Port, null, 0, false, _recorder.User, SecureStringConverter.Encode(_recorder.Password),
                file, 20011, false, HttpConnection.AuthenticationType.Digest));

            // With a wrong password the restart returns false rather than throwing.
            Assert.False(sender.SendCgiRestartRecorder("127.0.0.1", _recorder.Port, null, 0, false, _recorder.User, SecureStringConverter.Encode("wrong"),
                file, 20011, false, HttpConnection.AuthenticationType.Digest));
        }
    }
}
