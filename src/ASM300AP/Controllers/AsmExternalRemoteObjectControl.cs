using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.AsmExternalRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Publishes the program's remote object for the web media server while a user is logged on
    /// (WebMedia option), and withdraws it.
    /// </summary>
    public class AsmExternalRemoteObjectControl
    {
        /// <summary>Builds the control of the main window's session.</summary>
        public AsmExternalRemoteObjectControl(MasterWindow master)
        {
        }

        /// <summary>Publishes the remote object.</summary>
        public void SetAsmExternalRemoteObject()
        {
            try
            {
                AsmExternalRemoteObjectServer.Instance.Start();
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "External remote object not published: " + ex.Message);
            }
        }

        /// <summary>Withdraws the remote object.</summary>
        public void DelAsmExternalRemoteObject()
        {
            try
            {
                AsmExternalRemoteObjectServer.Instance.Stop();
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "External remote object not withdrawn: " + ex.Message);
            }
        }
    }
}
