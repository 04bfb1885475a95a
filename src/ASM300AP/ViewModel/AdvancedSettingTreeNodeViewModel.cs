using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// A device of the device editor's trees (recorder, encoder, camera or channel): the device
    /// data with its place in the tree, its camera, its recording settings and the CGI requests
    /// to send to it.
    /// </summary>
    public class AdvancedSettingTreeNodeViewModel : EquipmentSettingDataModel
    {
        /// <summary>
        /// Sound and picture timing correction of a network microphone (values of AVTimingCorrection).
        /// </summary>
        public enum AVTimingCorrectionType
        {
            ON = 1,
            OFF = 2,
        }

        /// <summary>The connection values of a node as the registration compares them.</summary>
        public class DeviceDto
        {
            /// <summary>HTTP port of the device.</summary>
            public int D002_httpPort { get; set; }
        }

        private string _text;
        private ObservableCollection<AdvancedSettingTreeNodeViewModel> _nodes;
        private bool _isExpanded;

        /// <summary>A node without children.</summary>
        public AdvancedSettingTreeNodeViewModel()
        {
            Nodes = new ObservableCollection<AdvancedSettingTreeNodeViewModel>();
            Cgis = new Dictionary<string, Dictionary<string, string>>();
            DicChMicModel = new Dictionary<int, NetworkMicModel>();
            DicMicChannelCh = new Dictionary<int, int>();
            PcMORInfoList = new SortedList<int, List<PCMORSettingModel>>();
        }

        /// <summary>A node made from a camera read from a device (see SendConfig's reading of the devices).</summary>
        public AdvancedSettingTreeNodeViewModel(EquipmentSettingTreeNodeViewModel source)
            : this()
        {
            Icon = source.Icon;
            IconSelected = source.IconSelected;
            Text = source.Text;
            IsRegisted = source.IsRegisted;
            CamModel = source.CamModel;
            EquipmentType = source.EquipmentType;
            SetDataDic = source.SetDataDic;
            FtpPort = source.FtpPort;
            HttpPort = source.HttpPort;
            IpAddress = source.IpAddress;
            UserName = source.UserName;
            Version = source.Version;
            OffLineFlag = source.OffLineFlag;
            Parent = source.Parent;
            if (source.Parent != null)
            {
                ParentNodeID = source.Parent.NodeID;
                RecorderInfo = source.Parent.RecorderInfo;
            }
            if (source.Nodes != null)
            {
                foreach (EquipmentSettingTreeNodeViewModel child in source.Nodes)
                {
                    Nodes.Add(new AdvancedSettingTreeNodeViewModel(child) { Parent = this, ParentNodeID = NodeID });
                }
            }
        }

        #region tree

        /// <summary>Number of the node in its tree (top nodes of the registration tree are negative).</summary>
        public int NodeID { get; set; }

        /// <summary>Number of the parent node.</summary>
        public int ParentNodeID { get; set; }

        /// <summary>The parent node (the recorder or encoder of a camera), null for a top node.</summary>
        public AdvancedSettingTreeNodeViewModel Parent { get; set; }

        /// <summary>The child nodes (a new list is shown in its tree at once).</summary>
        public ObservableCollection<AdvancedSettingTreeNodeViewModel> Nodes
        {
            get { return _nodes; }
            set { SetProperty(ref _nodes, value); }
        }

        /// <summary>Text shown in the tree.</summary>
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        /// <summary>Icon shown while the node is selected.</summary>
        public Brush IconSelected { get; set; }

        /// <summary>Whether the node shows its children.</summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        /// <summary>Whether the node takes part in the registration being edited.</summary>
        public bool IsSet { get; set; }

        #endregion

        #region device

        /// <summary>The camera of the node.</summary>
        public CameraModel CamModel { get; set; }

        /// <summary>Recording settings of the camera.</summary>
        public AdvancedSettingViewModel AdvancedViewModel { get; set; }

        /// <summary>Channel of the camera in its encoder (0 without a camera).</summary>
        public int EncChannelId
        {
            get { return CamModel == null ? 0 : CamModel.EncChannelId; }
        }

        /// <summary>The node's connection values (HTTP port) as the registration compares them.</summary>
        public DeviceDto MFDto
        {
            get { return new DeviceDto { D002_httpPort = HttpPort }; }
        }

        /// <summary>Number of cameras the recorder takes.</summary>
        public int MaxCh { get; set; }

        /// <summary>HTTPS port of the device.</summary>
        public int securePort { get; set; }

        /// <summary>Whether the recorder's secure communication is on.</summary>
        public bool IsSecure { get; set; }

        /// <summary>Whether the recorder can switch secure communication on.</summary>
        public bool IsSecureActivate { get; set; }

        /// <summary>Whether the camera is registered (to its recorder, or as a camera of its own).</summary>
        public bool IsRegisted
        {
            get { return IsRegistered; }
            set { IsRegistered = value; }
        }

        /// <summary>Whether the device is in the database.</summary>
        public bool IsDBRegistered { get; set; }

        /// <summary>Whether the device's firmware is too old for the settings.</summary>
        public bool VersionErr { get; set; }

        /// <summary>Whether the recorder is a fail-over standby.</summary>
        public bool StandbyErr { get; set; }

        #endregion

        #region settings

        /// <summary>Settings read from the camera (set data keys and values).</summary>
        public Dictionary<string, string> SetDataDic { get; set; }

        /// <summary>CGI requests to send to the device: CGI name, then parameter names and values.</summary>
        public Dictionary<string, Dictionary<string, string>> Cgis { get; set; }

        /// <summary>Recording schedule of the recorder.</summary>
        public ScheduleViewModel SchView { get; set; }

        /// <summary>Whether the schedule was edited.</summary>
        public bool IsEditSchedule { get; set; }

        #endregion

        /// <summary>
        /// A copy of the node for editing: its own settings (a copy of AdvancedViewModel), its own
        /// lists and its own list of the same children, so the original is left as it was. The copy
        /// has no parent until it is placed in a tree (a copied top device is a top node).
        /// </summary>
        public AdvancedSettingTreeNodeViewModel GetCopy()
        {
            AdvancedSettingTreeNodeViewModel copy = (AdvancedSettingTreeNodeViewModel)MemberwiseClone();
            copy.Parent = null;
            copy.Nodes = new ObservableCollection<AdvancedSettingTreeNodeViewModel>(Nodes ?? Enumerable.Empty<AdvancedSettingTreeNodeViewModel>());
            copy.AdvancedViewModel = AdvancedViewModel == null ? null : AdvancedViewModel.GetCopy();
            copy.Cgis = Cgis == null ? null : Cgis.ToDictionary(c => c.Key, c => new Dictionary<string, string>(c.Value));
            copy.SetDataDic = SetDataDic == null ? null : new Dictionary<string, string>(SetDataDic);
            copy.DicChMicModel = DicChMicModel == null ? null : new Dictionary<int, NetworkMicModel>(DicChMicModel);
            copy.DicMicChannelCh = DicMicChannelCh == null ? null : new Dictionary<int, int>(DicMicChannelCh);
            copy.PcMORInfoList = PcMORInfoList == null ? null : new SortedList<int, List<PCMORSettingModel>>(PcMORInfoList);
            return copy;
        }
    }
}
