using System;
using System.Globalization;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The database page of the system settings: shows which database service the program uses and when
    /// its data last changed, read anew each time the page is selected. Nothing on it is edited.
    /// </summary>
    public partial class SystemInnerLayout : Grid
    {
        private const string ASDB_OBJECT_NAME = "ASDBRemoteObject";

        /// <summary>Creates the page; the data is read by LoadDataBase.</summary>
        public SystemInnerLayout()
        {
            InitializeComponent();
        }

        /// <summary>Reads the database's last change time and shows where the service is reached.</summary>
        public void LoadDataBase()
        {
            textServerAddress.Text = RemoteObjectManager.Instance.GetUrl(ASDB_OBJECT_NAME);
            DateTime syncDateTime = DateTime.MinValue;
            if (ASDBRemoteObjectManager.Instance.ASDB.GetDBSyncDt(ref syncDateTime) == 0)
            {
                textSyncDateTime.Text = syncDateTime.ToString("G", CultureInfo.CurrentCulture);
            }
            else
            {
                textSyncDateTime.Text = string.Empty;
            }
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
