using System;
using System.Diagnostics;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Timer
{
    /// <summary>
    /// Checks at regular intervals that the live monitor processes of a tab still run; when one has ended,
    /// it is marked dead in the tab's data and the tab starts its live monitors again.
    /// </summary>
    public class LiveIpLifeCheckTimer
    {
        private readonly OperationContent _content;
        private readonly OperationContentData _data;
        private readonly DispatcherTimer _timer;
        private bool _terminated;

        /// <summary>Builds the check of the tab, every given number of seconds.</summary>
        public LiveIpLifeCheckTimer(int seconds, OperationContent content, OperationContentData data)
        {
            _content = content;
            _data = data;
            _timer = new DispatcherTimer(DispatcherPriority.Background, content.Dispatcher) { Interval = TimeSpan.FromSeconds(Math.Max(1, seconds)) };
            _timer.Tick += Timer_Tick;
        }

        public void Start()
        {
            if (_terminated)
            {
                return;
            }
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Starts the tab's live monitor processes again (after one has ended): the old client and processes are
        /// closed first, and the check the tab makes with its new processes takes over from this one.
        /// </summary>
        public void Reboot()
        {
            if (_terminated)
            {
                return;
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Live monitors of tab " + _content.TabId + " are started again");
            _content.LiveIPAssist?.Dispose();
            // CreateLiveIP takes the slot of a live tab (0-3), one less than its group id (1-4); the areas are kept,
            // so that ResetLiveIpForOpe sends their cameras to the new processes
            _content.CreateLiveIP(_content.TabName, true, _content.TabId - 1, false);
        }

        /// <summary>Ends the checks for good (the tab closes); Start and Reboot do nothing afterwards.</summary>
        public void Terminate()
        {
            _terminated = true;
            _timer.Stop();
            _timer.Tick -= Timer_Tick;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            Process[] processes = _content.LiveIPAssist?.LiveIP;
            if (processes == null)
            {
                return;
            }
            bool dead = false;
            for (int i = 0; i < processes.Length; i++)
            {
                bool exited;
                try
                {
                    exited = processes[i] == null || processes[i].HasExited;
                }
                catch (InvalidOperationException)
                {
                    exited = true;
                }
                if (exited && i < _data._IPLifeCheck.Length && _data._IPLifeCheck[i] != 0)
                {
                    _data._IPLifeCheck[i] = 0;
                    dead = true;
                    APLog.PrintEx("ASM300", APLog.LogLevel.WARN, "Live monitor process " + i + " of tab " + _data.TabId + " has ended");
                }
            }
            if (dead && _content.IsShown)
            {
                // RebootChildControl stops this check and calls Reboot; the check of the new processes takes over.
                _content.RebootChildControl();
            }
        }
    }
}
