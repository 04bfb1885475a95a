using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Lets the user interface handle what is waiting while a long job runs on its thread.
    /// </summary>
    public static class DoEventsAssistants
    {
        /// <summary>Processes the waiting work of the current dispatcher down to background priority.</summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
