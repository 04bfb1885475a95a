using System.Globalization;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The directory service page of the system settings: shows the Active Directory connection the
    /// log-on uses. Nothing on it is edited.
    /// </summary>
    public partial class SystemInnerDirectory : Grid
    {
        /// <summary>Reads the directory service connection.</summary>
        public SystemInnerDirectory()
        {
            InitializeComponent();
            ADConnectModel connect = new ADConnectModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetADConnectInfo(ref connect);
            textConnect.Text = connect.ADConnectFlag ? Properties.Resources.COMMON_0003 : Properties.Resources.COMMON_0004;
            textServerAddress.Text = connect.ServerAddress;
            textPortNo.Text = connect.PortNo.ToString(CultureInfo.InvariantCulture);
            textDomainName.Text = connect.DomainName;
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
