using System.Windows.Input;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Base of the operation screen's controllers that talk to the live-monitor process through its WCF client.
    /// </summary>
    public class WcfCall : DispatcherObject
    {
        /// <summary>
        /// The operation content the controller works for.
        /// </summary>
        protected OperationContent _owner;

        /// <summary>
        /// The state shared by the operation content and its controllers.
        /// </summary>
        protected OperationContentData _G;

        /// <summary>
        /// Creates the controller.
        /// </summary>
        /// <param name="owner">The operation content (may be set later).</param>
        /// <param name="operationContentData">The shared state (may be set later).</param>
        /// <param name="liveIpAssist">The live-monitor process assistant (may be set later).</param>
        public WcfCall(OperationContent owner, OperationContentData operationContentData, LiveIpProcessAssistant liveIpAssist)
        {
            _owner = owner;
            _G = operationContentData;
            LiveIP_Assist = liveIpAssist;
        }

        /// <summary>
        /// The live-monitor process assistant of the tab.
        /// </summary>
        public LiveIpProcessAssistant LiveIP_Assist { get; set; }

        /// <summary>
        /// The WCF client of the tab's live-monitor processes.
        /// </summary>
        public ClientWcfCtrl ClientWcfCtlDic { get; set; }

        /// <summary>
        /// The cursor shown over the operation content while the controller works.
        /// </summary>
        public Cursor Cursor
        {
            get { return _owner != null ? _owner.Cursor : null; }
            set
            {
                if (_owner == null)
                {
                    return;
                }
                if (_owner.Dispatcher.CheckAccess())
                {
                    _owner.Cursor = value;
                }
                else
                {
                    _owner.Dispatcher.BeginInvoke(new System.Action(() => _owner.Cursor = value));
                }
            }
        }
    }
}
