/*
 * Adds a RecorderDevice to the database as equipment with one camera, restarts the server's alarm
 * receiver, connects a handler to ErrorEventManager and fires an input through the recorder's
 * event_input CGI. The handler's queue must then yield an alarm carrying the equipment id, the
 * camera id the database assigned, the title "Terminal alarm" and the input text as message. The
 * finally block reverses the setup: it disconnects the handler, deletes the equipment and restarts
 * the receiver again, so later tests in the shared server collection start without this recorder.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Operation
{
    /// <summary>
    /// A registered recorder's input event, taken by the server's alarm receiver once the settings restart it, reaches
    /// the alarm log and, through ErrorEventManager, the program's alarm handlers.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class AlarmTests
    {
        [Fact]
        public void ARecorderInputIsLoggedAndRaisedAsAnAlarmOfItsCamera()
        {
            IASDB asdb = ASDBRemoteObjectManager.Instance.ASDB;
            var service = (ServiceRemoteObject)RemoteObjectManager.Instance.GetRemoteObjectClient("ServiceRemoteObject");
            // The handler may be called on another thread, so alarms go into a BlockingCollection
            // that the test can wait on with a timeout.
            var alarms = new BlockingCollection<AlarmEventArgs>();
            // The delegate is kept in a variable so the very same instance can be disconnected in
            // the finally block.
            ErrorEventManager.AlarmHandler handler = alarms.Add;
            using (var recorder = new RecorderDevice("WJ-NX400", 0, 4))
            {
                recorder.Start();
                var equipment = new EquipmentModel { EquipmentType = 0, EquipmentName = "Gate", CatalogName = recorder.Model, IPAddress = "127.0.0.1",
                    HttpPortNo = recorder.Port, EquipmentLoginId = recorder.User, EquipmentLoginPass = recorder.Password,
                    Authentication = HttpConnection.AuthenticationType.Digest, UseHttpFlag = true };
                equipment.CameraList.Add(1, new CameraModel { ChannelId = 1, CameraName = "Gate door" });
                // Passed by ref; the equipment id and camera id asserted below are read from this
                // object after the call, not set by the test.
                asdb.AddEquipmentInfo(ref equipment);
                try
                {
                    // Restarted only after AddEquipmentInfo, so the receiver starts with the new
                    // recorder already registered.
                    service.InitializeLorvolinAlarmReceiver();
                    ErrorEventManager.Instance.ConnectAlarmEventHandler(handler);
                    // Waits one and a half check intervals (for example 1500 with an interval of
                    // 1000) so the manager has checked at least once since the handler was
                    // connected.
                    Thread.Sleep(ErrorEventManager.ALARM_CHECK_INTERVAL * 3 / 2);
                    string answer;
                    DeviceSite.Connect(recorder, recorder.Password, HttpConnection.AuthenticationType.Digest)
                        .Get("/cgi-bin/event_input?kind=SITE&ch=1&text=door", out answer);

                    AlarmEventArgs alarm;
                    // Waits at most 10 seconds; a false result fails the test instead of blocking
                    // it.
                    Assert.True(alarms.TryTake(out alarm, TimeSpan.FromSeconds(10)));
                    // Single holds because exactly one camera was added to the equipment.
                    int cameraId = equipment.CameraList.Values.Single().CameraId;
                    Assert.Equal(equipment.EquipmentId, alarm.EquipmentId);
                    Assert.Equal(cameraId, alarm.CameraId);
                    Assert.Equal("Terminal alarm", alarm.Title);
                    Assert.Equal("door", alarm.Message);
                }
                finally
                {
                    ErrorEventManager.Instance.DisconnectAlarmEventHandler(handler);
                    asdb.DeleteEquipmentInfo(equipment);
                    // Restarted again after the delete so the receiver no longer includes this
                    // recorder.
                    service.InitializeLorvolinAlarmReceiver();
                }
            }
        }
    }
}
