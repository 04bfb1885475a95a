using System;
using System.Windows;
using Lorvolin.Bus.Asx.Logic.AlarmEvent;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The alarm mode of the live monitors. No part of the program puts them in alarm mode: they stay in the
    /// normal mode, and cancelling or resizing has nothing to act on.
    /// </summary>
    public class LiveMonitorAlarmEventControl
    {
        public LiveMonitorAlarmEventControl(Window window, LiveWindowType type)
        {
        }

        /// <summary>Whether the live monitors show what the user chose or the cameras of an alarm.</summary>
        public MonitorMode MonitaState { get; } = MonitorMode.Normal;

        /// <summary>Nothing to listen to: no alarm puts the live monitors in alarm mode.</summary>
        public void Init()
        {
        }

        /// <summary>Cancels the alarm mode (the monitors are never in it).</summary>
        public void mnuAlarmModeCancelToolStripMenuItem_Click()
        {
        }

        /// <summary>Follows the window when it moves or changes size (nothing is shown over it).</summary>
        public void Resize(object sender, EventArgs e)
        {
        }
    }
}
