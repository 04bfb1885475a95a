using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The default screen page of the settings: what the monitors show when the program starts (a group or
    /// a sequence, as the database's live monitor setting holds it) and how many screens they have.
    /// </summary>
    public partial class MonitorSettingPart : Grid
    {
        /// <summary>StartMonitorStatus of a start with a group (any other value starts a sequence).</summary>
        private const int START_WITH_GROUP = 0;

        /// <summary>Reads the monitor settings.</summary>
        public MonitorSettingPart()
        {
            InitializeComponent();

            LiveMonitorSettingModel liveMonitor = new LiveMonitorSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetLiveMonitorInfo(ref liveMonitor);
            if (liveMonitor.StartMonitorStatus == START_WITH_GROUP)
            {
                Collection<CameraGroupModel> groups = new Collection<CameraGroupModel>();
                ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);
                CameraGroupModel group = groups.FirstOrDefault(g => g.GroupSeq == liveMonitor.StartGroupSeq);
                textStartMonitor.Text = group != null ? group.GroupName : string.Empty;
            }
            else
            {
                Collection<SequenceListModel> sequences = new Collection<SequenceListModel>();
                ASDBRemoteObjectManager.Instance.ASDB.GetSequenceList(ref sequences);
                SequenceListModel sequence = sequences.FirstOrDefault(s => s.SequenceSeq == liveMonitor.StartSequenceSeq);
                textStartMonitor.Text = sequence != null ? sequence.SequenceName : string.Empty;
            }
            textSequenceInterval.Text = (liveMonitor.SequenceInterval / 1000).ToString(CultureInfo.CurrentCulture);

            MaxMonitorSettingModel maxMonitor = new MaxMonitorSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitor);
            textOpeMonitorMax.Text = maxMonitor.OpeMonitorMax.ToString(CultureInfo.CurrentCulture);
            textLiveMonitorMax.Text = maxMonitor.LiveMonitorMax.ToString(CultureInfo.CurrentCulture);
        }
    }
}
