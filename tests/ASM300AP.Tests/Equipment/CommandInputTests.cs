/*
 * Checks the two outside command inputs end to end over loopback sockets. The first test starts an
 * HttpCommandListener on a free port, sends text commands through a CommandPeer and reads the
 * parsed result from the HttpCommandArrval event, which a ManualResetEventSlim hands back to the
 * test thread. The second test starts a Cu950Controller on a port it chooses itself. A Cu950Panel
 * then connects to that port and sends key and joystick messages, and the test reads them back
 * from the KeyPressed and JoystickStart events. Both tests also check that malformed input is
 * refused, and that the port or controller stops answering once it is in use or stopped.
 */
using System;
using System.Net;
using System.Threading;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.ControllerLib.Cu950;
using Lorvolin.Bus.Asx.FW.HttpCommandLib;
using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// The inputs the program listens for: HTTP commands of an outside system (HttpCommandListener, as the
    /// operation content sets it up) and the CU950 controller's keys and joystick, from their stand-ins.
    /// </summary>
    public class CommandInputTests
    {
        /// <summary>
        /// Upper bound for waiting on the listener's event; a run that never raises it fails at the
        /// Assert.True on Wait rather than hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void HttpCommandArrivesWithItsParametersAndBadOnesAreRefused()
        {
            // Free port taken before the listener exists, so the check below can see it as usable
            // and, after Start, as taken.
            int port = DeviceSite.ClosedPort();
            using (var listener = new HttpCommandListener { ListeningUri = "http://127.0.0.1" })
            {
                HttpCommandEventArgs arrived = null;
                // The event is raised outside the test's own call, so the test blocks on this
                // until the handler has stored the arguments.
                var received = new ManualResetEventSlim();
                listener.HttpCommandArrval += (sender, e) => { arrived = e; received.Set(); };
                // Must run before Start: the same call returns false at the end of the test, once
                // the listener holds the port.
                Assert.True(listener.CheckUsableListenePort(port));
                listener.ListeningPort = port;
                listener.Start();

                var peer = new CommandPeer("127.0.0.1", port);
                // Each "posN=M" token becomes one PosInfo entry with position N and camereNo M, in
                // the order sent; the two lines below check 1 then 4, and 7 on the second entry.
                Assert.Equal(200, peer.Send("IMAGE_RELAY pos1=12 pos4=7"));
                Assert.True(received.Wait(Wait));
                Assert.Equal(HttpCommandType.COMMAND_IMAGE_RELAY, arrived.CommandType);
                Assert.Equal(new[] { 1, 4 }, arrived.PosInfo.ConvertAll(p => p.position).ToArray());
                Assert.Equal(7, arrived.PosInfo[1].camereNo);

                // A command without its parameters, a time that cannot be read and an unknown name
                // are all answered 400.
                Assert.Equal(400, peer.Send("GROUP_DISPLAY"));
                Assert.Equal(400, peer.Send("TIME_ADJUST time=yesterday"));
                Assert.Equal(400, peer.Send("NO_SUCH_COMMAND"));
                Assert.False(listener.CheckUsableListenePort(port));
            }
        }

        [Fact]
        public void ControllerKeysAndJoystickRaiseTheirEvents()
        {
            using (var controller = new Cu950Controller())
            {
                Cu950KeyEventArgs key = null;
                Cu950JoystickEventArgs joystick = null;
                controller.KeyPressed += (sender, e) => key = e;
                controller.JoystickStart += (sender, e) => joystick = e;
                // Port 0 lets the controller take a free port, which the panel reads back from
                // controller.Port.
                Assert.True(controller.Start(IPAddress.Loopback, 0));

                using (var panel = new Cu950Panel("127.0.0.1", controller.Port))
                {
                    // The event fields are asserted right after Key returns, so the test expects
                    // KeyPressed to have fired by the time the send reports true.
                    Assert.True(panel.Key("CAM_SEL_STATE", 12));
                    Assert.Equal(Cu950Function.CAM_SEL_STATE, key.Code);
                    Assert.Equal(12, key.Number);

                    // The direction is sent as "up_right" and comes back upper-cased in Direct.
                    Assert.True(panel.Joystick(true, 30, -10, 0, "up_right"));
                    Assert.Equal(30, joystick.Pan);
                    Assert.Equal(-10, joystick.Tilt);
                    Assert.Equal("UP_RIGHT", joystick.Direct);

                    Assert.False(panel.Key("NO_SUCH_KEY", 1));
                    // A raw joystick line that the controller cannot take is reported as not
                    // delivered.
                    Assert.False(panel.Send("JOY START 1 2"));

                    controller.Stop();
                    // After Stop the same key that succeeded above is no longer accepted.
                    Assert.False(panel.Key("CAM_SEL_STATE", 12));
                }
            }
        }
    }
}
