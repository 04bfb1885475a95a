using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AlarmEvent;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The alarm mode of the live monitor (the first live tab when one is open, else the operation tab): an alarm
    /// with an alarm linkage registered for its kind, equipment and camera shows the linkage's group there; cancelling
    /// brings back the cameras, group or sequence the user had chosen.
    /// </summary>
    public class LiveMonitorAlarmEventControl
    {
        private readonly Dispatcher _dispatcher;
        private DisplayControl _display;
        private OperationContentData _data;
        private SvImageInfoNtyData _userAreas;
        private int _userGroup;
        private bool _userSequence;

        public LiveMonitorAlarmEventControl(Window window, LiveWindowType type)
        {
            _dispatcher = window.Dispatcher;
        }

        /// <summary>Whether the live monitors show what the user chose or the cameras of an alarm.</summary>
        public MonitorMode MonitaState { get; private set; } = MonitorMode.Normal;

        /// <summary>Listens to the alarms.</summary>
        public void Init()
        {
            ErrorEventManager.Instance.ConnectAlarmEventHandler(AlarmEventHandler);
        }

        /// <summary>An alarm arrived: the group of its linkage is shown in alarm mode (nothing without a linkage).</summary>
        public void AlarmEventHandler(AlarmEventArgs e)
        {
            CameraGroupModel group = LinkedGroup(e);
            if (group != null)
            {
                _dispatcher.BeginInvoke(new Action(() => ShowAlarmGroup(group)));
            }
        }

        /// <summary>Cancels the alarm mode: the monitor shows again what the user had chosen.</summary>
        public void mnuAlarmModeCancelToolStripMenuItem_Click()
        {
            if (MonitaState == MonitorMode.Normal || _display == null)
            {
                return;
            }
            MonitaState = MonitorMode.Normal;
            for (int i = 0; i < _userAreas.area.Count; i++)
            {
                _display.SetAreaCamera(i, _userAreas.area[i].equipmentID, _userAreas.area[i].cameraID);
            }
            _data._selectArea = _userAreas.selectArea;
            _display.mnuStrokesSwitch((AreaModeType)_userAreas.areaMode, ConstantManager.CallControls.None, true, true);
            _data._lastGroupID = _userGroup;
            _display.LiveIP_Assist.WcfCtl.AlarmAutoRetNty((int)MonitaState, (int)_data._areaMode);
            if (_userSequence)
            {
                _display.SequenceTimer.Start();
            }
        }

        /// <summary>Follows the window when it moves or changes size (nothing is shown over it).</summary>
        public void Resize(object sender, EventArgs e)
        {
        }

        private void ShowAlarmGroup(CameraGroupModel group)
        {
            if (MonitaState == MonitorMode.Normal)
            {
                MasterWindow master = (MasterWindow)Application.Current.MainWindow;
                OperationContent monitor = master.Tab_Dragablez.Items.OfType<LiveTabItem>().Select(t => t.LiveTabItemContent).FirstOrDefault(c => c.TabId == 1)
                    ?? master.OpeItem.OperationTabItemContent;
                OperationContentData data = monitor._commonData;
                DisplayControl display = monitor.displayControl;
                _display = display;
                _data = data;
                _userAreas = new SvImageInfoNtyData
                {
                    areaMode = (int)data._areaMode,
                    selectArea = data._selectArea,
                    area = data._areaInfo.Select(a => new ImageAreaInfoData { equipmentID = a.imageInfo.equipmentID, cameraID = a.imageInfo.cameraID }).ToList(),
                };
                _userGroup = data._lastGroupID;
                _userSequence = display.SequenceTimer != null && display.SequenceTimer.IsEnabled;
                display.SequenceTimer?.Stop();
            }
            MonitaState = MonitorMode.Alarm;
            _display.StartGroupLive(group, true, ConstantManager.CallControls.None);
            _display.LiveIP_Assist.WcfCtl.AlarmAutoRetNty((int)MonitaState, (int)_data._areaMode);
        }

        /// <summary>
        /// The group of the alarm linkage registered for the alarm's kind and equipment, and its camera (a linkage
        /// without a camera takes every camera of the equipment); null when there is none.
        /// </summary>
        private static CameraGroupModel LinkedGroup(AlarmEventArgs e)
        {
            try
            {
                Collection<AlarmLinkageModel> linkages = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLinkageSettingList(ref linkages);
                AlarmLinkageModel linkage = (linkages ?? new Collection<AlarmLinkageModel>()).FirstOrDefault(l => l.AlarmType == e.AlarmType
                    && l.EquipmentID == e.EquipmentId && (l.CameraID == e.CameraId || l.CameraID == 0));
                if (linkage == null)
                {
                    return null;
                }
                Collection<CameraGroupModel> groups = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);
                return (groups ?? new Collection<CameraGroupModel>()).FirstOrDefault(g => g.GroupSeq == linkage.GroupSeq);
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Alarm linkage not read: " + ex.Message);
                return null;
            }
        }
    }
}
