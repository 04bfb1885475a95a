using System.Collections.ObjectModel;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The action "group" of an alarm linkage: the monitoring group shown when the alarm arrives.
    /// The choices of cboGroup are the groups of the database as GroupSettingModel.
    /// </summary>
    public partial class GroupDisplayPart : UserControl
    {
        /// <summary>Creates the part with the groups of the database, none chosen.</summary>
        public GroupDisplayPart()
        {
            InitializeComponent();
            LoadGroups();
        }

        /// <summary>Reads the groups again and chooses the one with the sequence number given (none when it is gone).</summary>
        /// <param name="groupSeq">sequence number of the group</param>
        public void SetGroupComboBox(int groupSeq)
        {
            LoadGroups();
            foreach (GroupSettingModel group in cboGroup.Items)
            {
                if (group.CameraGroupSeq == groupSeq)
                {
                    cboGroup.SelectedItem = group;
                    return;
                }
            }
            cboGroup.SelectedIndex = -1;
        }

        /// <summary>Puts the groups of the database into cboGroup.</summary>
        private void LoadGroups()
        {
            var groups = new Collection<CameraGroupModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);

            var items = new Collection<GroupSettingModel>();
            foreach (CameraGroupModel group in groups)
            {
                items.Add(new GroupSettingModel
                {
                    CameraGroupSeq = group.GroupSeq,
                    GroupName = group.GroupName,
                    ScreenCount = group.ScreenCount,
                });
            }
            cboGroup.ItemsSource = items;
        }
    }
}
