/*
 * Closes the program once a trial licence has run out. ExpirationStart runs a one-minute timer
 * only when the registered main licence is in one of the two demo categories. Each tick reads that
 * licence again and asks LicenceKeyManage whether its registration date is still within the
 * period. The first tick that finds it expired logs a warning, shows a modal box owned by the main
 * window and closes that window with FrmClosingFlg set.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Timer
{
    /// <summary>
    /// Watches the trial licence during the session: when its period runs out the user is told and the
    /// program closes.
    /// </summary>
    public class ExpirationTimer
    {
        /// <summary>Interval of the checks.</summary>
        public static readonly TimeSpan CHECK_INTERVAL = TimeSpan.FromMinutes(1);

        private readonly MasterWindow _master;
        private readonly DispatcherTimer _timer;

        public ExpirationTimer(MasterWindow master, OperationContentData commonData)
        {
            _master = master;
            // Background priority on the main window's dispatcher makes ticks run on the UI
            // thread, so they can show the dialog and close the window directly.
            _timer = new DispatcherTimer(DispatcherPriority.Background, master.Dispatcher) { Interval = CHECK_INTERVAL };
            _timer.Tick += Timer_Tick;
        }

        /// <summary>Starts the watch when the registered main licence is a trial licence.</summary>
        public void ExpirationStart(DateTime start)
        {
            if (!IsTrial(LicenceKeyManage.Instance.RegistKeyInfoMainRegisted))
            {
                return;
            }
            _timer.Start();
        }

        /// <summary>Stops the watch.</summary>
        public void ExpirationStop()
        {
            _timer.Stop();
        }

        /// <summary>Whether the licence is a trial licence.</summary>
        public static bool IsTrial(RegistKeyInfoMain licence)
        {
            return licence != null
                && (licence.Category == (int)LicenceKeyManage.RegistKeyModelCategory.Demo
                    || licence.Category == (int)LicenceKeyManage.RegistKeyModelCategory.Demo_30);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RegistKeyInfoMain licence = LicenceKeyManage.Instance.RegistKeyInfoMainRegisted;
            int weeks = 0;
            // Nothing happens while the licence read at this tick is not a trial one or
            // CheckRegistKeyPeriod still accepts its registration date.
            if (!IsTrial(licence) || LicenceKeyManage.Instance.CheckRegistKeyPeriod(licence.RegistrationDate, ref weeks))
            {
                return;
            }
            // Stopped before the modal box, whose message loop would otherwise let further ticks
            // open more boxes.
            _timer.Stop();
            APLog.PrintEx("ASM300", APLog.LogLevel.WARN, "The trial licence has expired");
            var message = new ASMMessageBox(Resources.EXPIRATION_0001, MainAPResource.ERR_MSG_TITLE,
                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, _master);
            message.ShowDialog();
            _master.FrmClosingFlg = true;
            _master.Close();
        }
    }
}
