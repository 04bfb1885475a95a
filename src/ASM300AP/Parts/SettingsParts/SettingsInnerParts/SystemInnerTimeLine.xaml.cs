using System.Windows.Controls;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The timeline page of the system settings: shows how the timeline server is set up
    /// (the maintenance page's timeline jobs depend on it). Nothing on it is edited.
    /// </summary>
    public partial class SystemInnerTimeLine : Grid
    {
        /// <summary>Reads the timeline server setting.</summary>
        public SystemInnerTimeLine()
        {
            InitializeComponent();
            TimelineServerSettingModel setting = new TimelineServerSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetTimelineServerSetting(ref setting);
            textPanelDisp.Text = setting.TimelinePannelDisp ? Properties.Resources.COMMON_0003 : Properties.Resources.COMMON_0004;
            textLocalServer.Text = setting.LocalTLServerEnable ? Properties.Resources.COMMON_0003 : Properties.Resources.COMMON_0004;
        }

        /// <summary>Always false: the page changes nothing.</summary>
        public bool SettingUpdateCheck()
        {
            return false;
        }

        /// <summary>Nothing to clear.</summary>
        public void SettingUpdateCheckClear()
        {
        }
    }
}
