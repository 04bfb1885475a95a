/*
 * Adds an equipment on a closed HTTP port, listens for hardware error events from that equipment
 * only, and runs the health check around resets. Two checks in a row with no reset between are
 * expected to report DisConnect only once. The reset after them clears what was already reported,
 * so the third check reports it again, giving exactly two events. The handler is disconnected and
 * the equipment deleted in finally, so a failing check leaves neither behind for other tests in
 * the shared server collection.
 */
using System.Collections.Generic;
using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.Common;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// What a session of the main window leaves behind: the health check of the equipments, which a log-off
    /// resets so that the next session hears of a device still down.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SessionTests
    {
        [Fact]
        public void AnEquipmentStillDownIsToldAgainAfterTheSessionEnded()
        {
            // The port comes from DeviceSite.ClosedPort, so each health check is expected to find
            // this device down.
            EquipmentModel down = new EquipmentModel { EquipmentName = "Down", IPAddress = "127.0.0.1", HttpPortNo = DeviceSite.ClosedPort() };
            // 0 is expected back; the ref lets the call fill in EquipmentId, which the handler
            // compares against.
            Assert.Equal(0, ASDBRemoteObjectManager.Instance.ASDB.AddEquipmentInfo(ref down));
            var told = new List<HardwareErrorEventArgs.CameraConnectionState>();
            ErrorEventManager.HardwareErrorHandler handler = (equipmentId, cameraId, state) =>
            {
                // Other equipments in the database can raise events too, so only this one's states
                // are counted.
                if (equipmentId == down.EquipmentId)
                {
                    told.Add(state);
                }
            };
            ErrorEventManager.Instance.ConnectHardwareErrorEventHandler(handler);
            try
            {
                // Resetting first keeps state left by an earlier test from suppressing the first
                // report.
                HealthCheckManager.Instance.ResetHealthCheck();
                HealthCheckManager.Instance.CheckAll();
                HealthCheckManager.Instance.CheckAll();
                HealthCheckManager.Instance.ResetHealthCheck();
                HealthCheckManager.Instance.CheckAll();
            }
            finally
            {
                ErrorEventManager.Instance.DisconnectHardwareErrorEventHandler(handler);
                ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(down);
            }

            Assert.Equal(new[] { HardwareErrorEventArgs.CameraConnectionState.DisConnect, HardwareErrorEventArgs.CameraConnectionState.DisConnect }, told.ToArray());
        }
    }
}
