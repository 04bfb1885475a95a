using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Camera registration, the second step of the device editor: the cameras found (left tree)
    /// are dragged onto the recorders or the cameras group (right tree).
    /// </summary>
    public partial class AdvancedSettingInnerCameraRegister : UserControl
    {
        #region node numbers

        /// <summary>Top node of the cameras that can be registered.</summary>
        private const int AVAILABLE_ROOT_NODE_ID = -1;

        /// <summary>Top node of the recorders.</summary>
        private const int RECORDER_ROOT_NODE_ID = -2;

        /// <summary>Top node of the cameras registered on their own.</summary>
        private const int CAMERA_ROOT_NODE_ID = -3;

        #endregion

        #region fields

        private GoToAddDevice _delegateGoToAddDeviceDisplay;
        private GoToSetUpRecording _delegateGoToSetUpRecordingDisplay;
        private delegateNoticeCompletedGoToCameraRegistScreen _delegateNoticeCompletedGoToCameraRegistScreen;

        /// <summary>The window the editor is in.</summary>
        private Window _window;

        /// <summary>Progress shown while the recorders' settings are read.</summary>
        private EquipmentProgressView _progress;

        /// <summary>The devices chosen in the first step.</summary>
        private List<EquipmentSettingDataModel> _eqSettingInfoList = new List<EquipmentSettingDataModel>();

        /// <summary>Every node of both trees by node number.</summary>
        private Dictionary<int, AdvancedSettingTreeNodeViewModel> _allDeviceDic = new Dictionary<int, AdvancedSettingTreeNodeViewModel>();

        /// <summary>What each device read by this step was read with (address, port, name, account), by what was read.</summary>
        private readonly Dictionary<EquipmentModel, string> _readWith = new Dictionary<EquipmentModel, string>();

        /// <summary>Where the mouse went down on the registration tree (start of a drag).</summary>
        private Point _prevDownPoint;

        private string _PreviewTargetIPAddress = string.Empty;
        private int _PreviewTargetPort;
        private string _PreviewTargetTitle = string.Empty;

        private int _LicenceRecorderMax;
        private int _LicenceCameraMax;
        private int _LicenceEncoderMax;
        private int _LicenceMicMax;

        /// <summary>Cameras, encoders and microphones already registered on their own.</summary>
        private int _RegisteredCamera;
        private int _RegisteredEncoder;
        private int _RegisteredMic;

        /// <summary>Whether the found devices that were not chosen are left unread (and out of the cameras to register).</summary>
        private readonly bool _skipUnregisteredCameras;

        #endregion

        /// <summary>
        /// The step; <paramref name="skipUnregisteredCameras"/> leaves the found devices that were not
        /// chosen unread (false in the device editor: every found camera can be registered).
        /// </summary>
        public AdvancedSettingInnerCameraRegister(bool skipUnregisteredCameras)
        {
            InitializeComponent();
            _skipUnregisteredCameras = skipUnregisteredCameras;
            // The constants give the base limits; the licence key's options may raise them through
            // the ref arguments.
            _LicenceRecorderMax = ConstantManager.Instance.GetAsInt("MaxRecorder");
            _LicenceCameraMax = ConstantManager.Instance.GetAsInt("MaxIndependenceCamera");
            _LicenceEncoderMax = ConstantManager.Instance.GetAsInt("MaxIndependenceEncoder");
            _LicenceMicMax = ConstantManager.Instance.GetAsInt("MaxIndependenceNetworkMic");
            LicenceKeyManage.Instance.GetOptionInfoCountFromRegistKeyInfoOptionList(ref _LicenceRecorderMax,
                ref _LicenceCameraMax, ref _LicenceEncoderMax, ref _LicenceMicMax);
        }

        #region properties

        /// <summary>Next node number to give.</summary>
        private int LatestNodeID { get; set; }

        /// <summary>Whether a changed setting needs the cameras to restart.</summary>
        public bool NeedChildReboot { get; set; }

        /// <summary>
        /// Whether the step is part of the easy setup: the cameras found are put on the recorders'
        /// free channels at once, and take the easy setup's standard recording settings.
        /// </summary>
        public bool IsEasySetting { get; set; }

        /// <summary>Back to the device selection.</summary>
        public GoToAddDevice DelegateGoToAddDeviceDisplay
        {
            set { _delegateGoToAddDeviceDisplay = value; }
        }

        /// <summary>On to the recording setup.</summary>
        public GoToSetUpRecording DelegateGoToSetUpRecordingDisplay
        {
            set { _delegateGoToSetUpRecordingDisplay = value; }
        }

        /// <summary>Tells the device selection that this step is shown.</summary>
        public delegateNoticeCompletedGoToCameraRegistScreen DelegateNoticeCompletedGoToCameraRegistScreen
        {
            set { _delegateNoticeCompletedGoToCameraRegistScreen = value; }
        }

        #endregion

        #region trees

        /// <summary>
        /// Shows the devices of the first step: the recorders (with their cameras) and the cameras
        /// registered on their own on the right, every camera, encoder channel and microphone that
        /// can be registered on the left. The devices found in the first step are read first (their
        /// equipment and cameras, as they report them), with a progress bar.
        /// </summary>
        /// <param name="eqModeList">The devices chosen for registration.</param>
        /// <param name="eqAllList">Every device of the first step.</param>
        /// <param name="window">The window of the editor.</param>
        public void SetEquipmentInfo(List<EquipmentSettingDataModel> eqModeList, List<EquipmentSettingDataModel> eqAllList, Window window)
        {
            _window = window;
            // A null list is taken as empty, so the filter below and the second pass see no
            // devices.
            _eqSettingInfoList = eqAllList ?? new List<EquipmentSettingDataModel>();
            List<EquipmentSettingDataModel> chosen = eqModeList ?? new List<EquipmentSettingDataModel>();
            // A device is read when it has no equipment info yet, or when its address, port, name
            // or account changed since this step read it (see ReadKey); offline devices are never
            // read, and with _skipUnregisteredCameras only the chosen ones are. A device that got
            // its info elsewhere and is not in _readWith is not read again.
            List<EquipmentSettingDataModel> unread = chosen.Union(_eqSettingInfoList)
                .Where(d => (d.RecorderInfo == null || (_readWith.ContainsKey(d.RecorderInfo) && _readWith[d.RecorderInfo] != ReadKey(d)))
                    && !d.OffLineFlag && (!_skipUnregisteredCameras || chosen.Contains(d))).ToList();
            // Nothing to read: the trees are built at once, without a progress bar.
            if (unread.Count == 0)
            {
                SetTrees(chosen);
                return;
            }
            EquipmentCatalogListSetting reader = new EquipmentCatalogListSetting();
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += (sender, e) =>
            {
                _progress.Close();
                foreach (EquipmentSettingDataInfo info in reader.EqSettingInfoList)
                {
                    // The results are written back onto the rows of the first step, so a later
                    // call sees RecorderInfo set and skips them until they are edited.
                    info.Source.RecorderInfo = info.RecorderInfo;
                    info.Source.MacAddress = info.MacAddress;
                    // Keyed by the new equipment info, which is what the filter above looks the
                    // row up by.
                    _readWith[info.RecorderInfo] = ReadKey(info.Source);
                }
                SetTrees(chosen);
            };
            reader.GetEquipmentCatalogListSetting(bw, unread, false, EquipmentCatalogSetting.EditType.New, false, null, false);
            ShowProgressBar(SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0023);
        }

        /// <summary>The values a device is read with: a row edited since it was read is read again.</summary>
        private static string ReadKey(EquipmentSettingDataModel device)
        {
            return string.Join("\n", device.IpAddress, device.HttpPort, device.CameraName, device.UserName, device.Password);
        }

        /// <summary>Builds both trees from the devices of the first step (see <see cref="SetEquipmentInfo"/>).</summary>
        private void SetTrees(List<EquipmentSettingDataModel> eqModeList)
        {
            _allDeviceDic.Clear();
            // Node numbers restart on each build; 0 and the negative numbers stay for the top
            // nodes, so every device or camera node is above 0, which the delete menu relies on.
            LatestNodeID = 1;

            // The top nodes hang under a node of their own (0), which the trees do not show.
            AdvancedSettingTreeNodeViewModel top = NewRoot(0, string.Empty);
            AdvancedSettingTreeNodeViewModel available = NewRoot(AVAILABLE_ROOT_NODE_ID, SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0001);
            AdvancedSettingTreeNodeViewModel recorders = NewRoot(RECORDER_ROOT_NODE_ID, SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0003);
            AdvancedSettingTreeNodeViewModel cameras = NewRoot(CAMERA_ROOT_NODE_ID, SettingResource.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0004);
            AddTreeChildNode(top, available, AVAILABLE_ROOT_NODE_ID);
            AddTreeChildNode(top, recorders, RECORDER_ROOT_NODE_ID);
            AddTreeChildNode(top, cameras, CAMERA_ROOT_NODE_ID);
            // Counts are rebuilt with the trees, so a second call does not add to the first.
            _RegisteredCamera = 0;
            _RegisteredEncoder = 0;
            _RegisteredMic = 0;

            // First pass, over the chosen devices only; a device that was not read (no
            // RecorderInfo, e.g. offline) gets no node.
            foreach (EquipmentSettingDataModel device in eqModeList)
            {
                if (device.RecorderInfo == null)
                {
                    continue;
                }
                AdvancedSettingTreeNodeViewModel node = NewDeviceNode(device);
                if (IsRecorder(device.EquipmentType))
                {
                    node.MaxCh = RecorderChannelCount(device);
                    foreach (CameraModel camera in device.RecorderInfo.CameraList.Values)
                    {
                        AdvancedSettingTreeNodeViewModel child = NewCameraNode(device, camera, EquipmentSettingType.Camera);
                        child.IsRegisted = true;
                        // A recorder's camera is stored in the database exactly when its recorder
                        // is.
                        child.IsDBRegistered = device.IsRegistered;
                        AddTreeChildNode(node, child, LatestNodeID++);
                        SetRecordingSettings(child, EquipmentSettingType.ChildDevice, node);
                        Remember(child);
                    }
                    AddTreeChildNode(recorders, node, node.NodeID);
                }
                else
                {
                    // Only registered non-recorders are counted and put on the right; an
                    // unregistered chosen device shows on the left only if it is also in the full
                    // list.
                    CountRegistered(device);
                    if (device.IsRegistered)
                    {
                        node.IsRegisted = true;
                        node.IsDBRegistered = true;
                        // The first camera the device reports, null when it reports none.
                        node.CamModel = device.RecorderInfo.CameraList.Values.FirstOrDefault();
                        SetRecordingSettings(node, device.EquipmentType, null);
                        AddTreeChildNode(cameras, node, node.NodeID);
                    }
                }
            }

            // Second pass, over every device: only read, unregistered cameras, encoders and
            // microphones go to the left; recorders never do.
            foreach (EquipmentSettingDataModel device in _eqSettingInfoList)
            {
                if (device.RecorderInfo == null || IsRecorder(device.EquipmentType) || device.IsRegistered)
                {
                    continue;
                }
                if (device.EquipmentType == EquipmentSettingType.Encoder)
                {
                    // An encoder is shown with one child per channel, so its channels can be
                    // registered one by one.
                    AdvancedSettingTreeNodeViewModel encoder = NewDeviceNode(device);
                    encoder.CamModel = device.RecorderInfo.CameraList.Values.FirstOrDefault();
                    SetRecordingSettings(encoder, device.EquipmentType, null);
                    foreach (CameraModel camera in device.RecorderInfo.CameraList.Values)
                    {
                        AdvancedSettingTreeNodeViewModel channel = CreateTreeNodeEncorderChItem(device, device.RecorderInfo, camera);
                        AddTreeChildNode(encoder, channel, channel.NodeID);
                    }
                    AddTreeChildNode(available, encoder, encoder.NodeID);
                }
                else
                {
                    AdvancedSettingTreeNodeViewModel camera = NewDeviceNode(device);
                    camera.CamModel = device.RecorderInfo.CameraList.Values.FirstOrDefault();
                    SetRecordingSettings(camera, device.EquipmentType, null);
                    AddTreeChildNode(available, camera, camera.NodeID);
                }
            }

            // The hidden top node is never bound: the left tree shows only the available cameras,
            // the right one the recorders and the cameras of their own.
            CameraTree.ItemsSource = new ObservableCollection<AdvancedSettingTreeNodeViewModel> { available };
            RegistTree.ItemsSource = new ObservableCollection<AdvancedSettingTreeNodeViewModel> { recorders, cameras };
            // Runs after both trees are bound, since it works on the built trees.
            if (IsEasySetting)
            {
                AutoRegistCamera();
            }
            // On the reading path this runs from the completion handler, so the notice always
            // follows the read.
            _delegateNoticeCompletedGoToCameraRegistScreen?.Invoke();
        }

        /// <summary>
        /// Gives a camera node its recording settings, as the recording setup starts from them (the
        /// recorder's settings file is applied to the recorder's own cameras on the way there).
        /// </summary>
        /// <param name="node">The node of the camera.</param>
        /// <param name="type">The kind the settings are made for.</param>
        /// <param name="recorder">The recorder of the camera, null for a device of its own.</param>
        /// <param name="binProperties">The recorder's settings file, or null.</param>
        private void SetRecordingSettings(AdvancedSettingTreeNodeViewModel node, EquipmentSettingType type, AdvancedSettingTreeNodeViewModel recorder,
            RecProperties binProperties = null)
        {
            // No camera means no settings, e.g. a device whose camera list is empty; such a node
            // keeps a null AdvancedViewModel.
            if (node.CamModel == null)
            {
                return;
            }
            AdvancedSettingTreeNodeViewModel device = recorder ?? node;
            // An offline device reports no version, so the newest one known for its model is used,
            // always with two decimals and a dot, e.g. 2.5 becomes "2.50".
            string version = device.OffLineFlag
                ? RecorderSettingManager.Instance.GetRecorderLastVersion(device.ModelName).ToString("0.00", CultureInfo.InvariantCulture)
                : device.Version;
            node.AdvancedViewModel = DeviceSettingAssistant.GetRecorderSettingDataModel(type, node, binProperties, device.OffLineFlag,
                new Dictionary<int, bool>(), IsEasySetting, version,
                recorder == null ? string.Empty : recorder.RecorderInfo == null ? recorder.ModelName : recorder.RecorderInfo.DispCatalogName);
        }

        private AdvancedSettingTreeNodeViewModel NewRoot(int nodeID, string text)
        {
            AdvancedSettingTreeNodeViewModel root = new AdvancedSettingTreeNodeViewModel
            {
                NodeID = nodeID,
                ParentNodeID = 0,
                Text = text,
                IsExpanded = true,
            };
            _allDeviceDic[nodeID] = root;
            return root;
        }

        private void Remember(AdvancedSettingTreeNodeViewModel node)
        {
            _allDeviceDic[node.NodeID] = node;
        }

        /// <summary>The item showing a node of the registration tree, at any depth; null while it is not shown.</summary>
        private TreeViewItem ContainerFromNode(AdvancedSettingTreeNodeViewModel node)
        {
            // Walks up to a node hanging under the hidden top node (0) or under none, which
            // RegistTree holds directly; an item inside a collapsed or not yet generated parent
            // has no container, so null is passed up.
            ItemsControl owner = node.Parent == null || node.Parent.NodeID == 0 ? RegistTree : ContainerFromNode(node.Parent);
            return owner == null ? null : owner.ItemContainerGenerator.ContainerFromItem(node) as TreeViewItem;
        }

        private static bool IsRecorder(EquipmentSettingType type)
        {
            return type == EquipmentSettingType.Recorder || type == EquipmentSettingType.MainSVR || type == EquipmentSettingType.StorageArchiever;
        }

        private void CountRegistered(EquipmentSettingDataModel device)
        {
            if (!device.IsRegistered)
            {
                return;
            }
            switch (device.EquipmentType)
            {
                case EquipmentSettingType.Encoder:
                    _RegisteredEncoder++;
                    break;
                case EquipmentSettingType.NetworkMic:
                    _RegisteredMic++;
                    break;
                default:
                    _RegisteredCamera++;
                    break;
            }
        }

        /// <summary>Channels of a recorder: those of its model in the camera setting table, at least the cameras it has.</summary>
        private static int RecorderChannelCount(EquipmentSettingDataModel device)
        {
            int modelID = DeviceSettingAssistant.GetRecorderModelIDForSetBin(device.RecorderInfo.DispCatalogName);
            // Model 20011 gives 128 channels, other models from 20000 up give 32, lower ones 16; a
            // recorder that already has more cameras keeps that count, e.g. a 16-channel model
            // with 20 cameras gives 20.
            int channels = modelID == 20011 ? 128 : modelID >= 20000 ? 32 : 16;
            return Math.Max(channels, device.RecorderInfo.CameraList.Count);
        }

        /// <summary>A node of a device of the first step (its data is copied from the device).</summary>
        private AdvancedSettingTreeNodeViewModel NewDeviceNode(EquipmentSettingDataModel device)
        {
            AdvancedSettingTreeNodeViewModel node = new AdvancedSettingTreeNodeViewModel
            {
                NodeID = LatestNodeID++,
                Text = string.IsNullOrEmpty(device.CameraName) ? device.ModelName : device.CameraName,
                EquipmentType = device.EquipmentType,
                ModelName = device.ModelName,
                Version = device.Version,
                CameraName = device.CameraName,
                SerialNo = device.SerialNo,
                MacAddress = device.MacAddress,
                IpAddress = device.IpAddress,
                HttpPort = device.HttpPort,
                FtpPort = device.FtpPort,
                UserName = device.UserName,
                Password = device.Password,
                Authentication = device.Authentication,
                SslFlag = device.SslFlag,
                ProxyFlag = device.ProxyFlag,
                InterNetMode = device.InterNetMode,
                TimeSync = device.TimeSync,
                OffLineFlag = device.OffLineFlag,
                IsChangeEquipment = device.IsChangeEquipment,
                RecorderInfo = device.RecorderInfo,
                OnLineEquipmentId = device.OnLineEquipmentId,
                OffLineEquipmentId = device.OffLineEquipmentId,
                TimeSyncSettingInfo = device.TimeSyncSettingInfo ?? new TimeSyncSettingDataModel(),
                CipherInfoData = device.CipherInfoData,
                SecureInfoData = device.SecureInfoData,
                Icon = device.Icon,
            };
            // The node keeps its own default where the device has none.
            if (device.DicChMicModel != null)
            {
                node.DicChMicModel = device.DicChMicModel;
            }
            if (device.DicMicChannelCh != null)
            {
                node.DicMicChannelCh = device.DicMicChannelCh;
            }
            if (device.PcMORInfoList != null)
            {
                node.PcMORInfoList = device.PcMORInfoList;
            }
            node.IsRegisted = device.IsRegistered;
            node.IsChecked = device.IsChecked;
            Remember(node);
            return node;
        }

        /// <summary>A node of a camera of a device (its recorder or its encoder).</summary>
        private AdvancedSettingTreeNodeViewModel NewCameraNode(EquipmentSettingDataModel device, CameraModel camera, EquipmentSettingType type)
        {
            Dictionary<string, string> setData = null;
            if (device.SetDataList != null)
            {
                // setData stays null when the device has no data for this channel.
                device.SetDataList.TryGetValue(camera.ChannelId, out setData);
            }
            return new AdvancedSettingTreeNodeViewModel
            {
                Text = camera.CameraName,
                EquipmentType = type,
                ModelName = camera.DispCatalogName,
                Version = camera.VersionNo,
                CameraName = camera.CameraName,
                SerialNo = device.SerialNo,
                MacAddress = device.MacAddress,
                IpAddress = string.IsNullOrEmpty(camera.IPAddress) ? device.IpAddress : camera.IPAddress,
                HttpPort = camera.HttpPortNo == 0 ? device.HttpPort : camera.HttpPortNo,
                UserName = camera.CameraLogId,
                Password = camera.CameraLogPass,
                Authentication = (int)camera.Authentication,
                SslFlag = camera.Ssl == 1,
                OffLineFlag = device.OffLineFlag,
                CamModel = camera,
                SetDataDic = setData,
                Icon = ResourceAssistant.GetCameraIcon(camera.PanTiltType),
                IconSelected = ResourceAssistant.GetCameraSelectedIcon(camera.PanTiltType),
            };
        }

        /// <summary>A node of a channel of an encoder.</summary>
        private AdvancedSettingTreeNodeViewModel CreateTreeNodeEncorderChItem(EquipmentSettingDataModel serverDeviceInfo, EquipmentModel recorderInfo, CameraModel subItem)
        {
            AdvancedSettingTreeNodeViewModel node = NewCameraNode(serverDeviceInfo, subItem, EquipmentSettingType.Encoder);
            // Encoder channels are reached through the encoder itself, so its address, port and
            // account replace the camera's.
            node.NodeID = LatestNodeID++;
            node.RecorderInfo = recorderInfo;
            node.UserName = serverDeviceInfo.UserName;
            node.Password = serverDeviceInfo.Password;
            node.IpAddress = serverDeviceInfo.IpAddress;
            node.HttpPort = serverDeviceInfo.HttpPort;
            node.Text = GetEncoderChCameraTitle(node);
            SetRecordingSettings(node, EquipmentSettingType.Encoder, null);
            Remember(node);
            return node;
        }

        /// <summary>Name of an encoder channel: the camera's name, else the model and the channel ("WJ-GXE500 Ch2").</summary>
        private string GetEncoderChCameraTitle(AdvancedSettingTreeNodeViewModel node)
        {
            if (node.CamModel != null && !string.IsNullOrEmpty(node.CamModel.CameraName))
            {
                return node.CamModel.CameraName;
            }
            string model = node.RecorderInfo != null ? node.RecorderInfo.DispCatalogName : node.ModelName;
            int channel = node.CamModel != null ? node.CamModel.EncChannelId : 0;
            return string.Format(CultureInfo.InvariantCulture, "{0} Ch{1}", model, channel);
        }

        #endregion

        #region buttons and menu

        /// <summary>Back to the device selection.</summary>
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
            _delegateGoToAddDeviceDisplay?.Invoke();
        }

        /// <summary>
        /// On to the recording setup with the registered recorders and cameras: the recorders'
        /// settings files are read, each camera gets its recording settings.
        /// </summary>
        private void NextBtn_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<AdvancedSettingTreeNodeViewModel> targets = GetRegistTargetList();
            Dictionary<string, RecorderBinModel> binInfo = new Dictionary<string, RecorderBinModel>();
            foreach (AdvancedSettingTreeNodeViewModel device in targets)
            {
                RecorderBinModel bin = null;
                // Only the Recorder kind has a settings file read, and only with a MAC address,
                // which names the local file and keys binInfo; a recorder whose file could not be
                // read is still keyed, with null.
                if (device.EquipmentType == EquipmentSettingType.Recorder && !string.IsNullOrEmpty(device.MacAddress))
                {
                    bin = ReadRecorderSetting(device);
                    binInfo[device.MacAddress] = bin;
                }
                // A device with no children (a camera of its own, or an empty recorder) only gets
                // settings if it has none yet.
                if (device.Nodes.Count == 0)
                {
                    if (device.AdvancedViewModel == null)
                    {
                        SetRecordingSettings(device, device.EquipmentType, null);
                    }
                    continue;
                }
                foreach (AdvancedSettingTreeNodeViewModel camera in device.Nodes)
                {
                    // the recorder's own cameras take their settings from its file
                    if (camera.AdvancedViewModel == null || (bin != null && camera.IsRegisted))
                    {
                        SetRecordingSettings(camera, EquipmentSettingType.ChildDevice, device, bin == null ? null : bin.BinProperties);
                    }
                    // Still null when the camera has no camera model.
                    if (camera.AdvancedViewModel != null)
                    {
                        camera.AdvancedViewModel.ParentDeviceInfo = device;
                    }
                }
            }
            // Two lists of the same nodes: the receiver can change one list without the other, but
            // the nodes are shared.
            List<AdvancedSettingTreeNodeViewModel> treeInfoList = targets.ToList();
            List<AdvancedSettingTreeNodeViewModel> eqList = targets.ToList();
            _delegateGoToSetUpRecordingDisplay?.Invoke(treeInfoList, binInfo, eqList);
        }

        /// <summary>
        /// A recorder's settings file: downloaded from the recorder when it is reached, else the
        /// one kept beside the program.
        /// </summary>
        private static RecorderBinModel ReadRecorderSetting(AdvancedSettingTreeNodeViewModel recorder)
        {
            string path = RecorderBinFile.LocalPath(recorder.MacAddress);
            RecorderBinModel bin = null;
            // An offline recorder is not contacted; the local file is used instead.
            if (!recorder.OffLineFlag)
            {
                HttpConnection connection = new HttpConnection(recorder.IpAddress, recorder.HttpPort, null, 0, false, recorder.UserName,
                    SecureStringConverter.Encode(recorder.Password), recorder.SslFlag, (HttpConnection.AuthenticationType)recorder.Authentication);
                bin = RecorderBinFile.Download(connection, path);
            }
            // A failed download also falls back to the local file; the result can still be null.
            if (bin == null)
            {
                bool needDownload;
                bin = new RecorderBinFileComponent().ReadBinFile(recorder.ModelName, recorder.Version, path, out needDownload);
                if (needDownload)
                {
                    // needDownload means no matching file was found locally, so the camera
                    // settings start without one.
                    APLog.PrintEx("ASM300", APLog.LogLevel.WARN, "No recording settings of " + recorder.IpAddress);
                }
            }
            return bin;
        }

        /// <summary>A press on the cameras tree may start dragging the chosen camera.</summary>
        private void CameraTree_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Removed before added so that repeated presses never attach the handler twice.
            CameraTree.MouseMove -= CameraTree_MouseMove;
            CameraTree.MouseMove += CameraTree_MouseMove;
        }

        /// <summary>Releasing the button ends a possible drag.</summary>
        private void CameraTree_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CameraTree.MouseMove -= CameraTree_MouseMove;
        }

        /// <summary>Takes a camera that is not registered yet off the registration tree.</summary>
        private void ContextDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            AdvancedSettingTreeNodeViewModel node = RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            // Top nodes (0 and below) and nodes without a parent are never removed.
            if (node == null || node.NodeID <= 0 || node.Parent == null)
            {
                return;
            }
            node.Parent.Nodes.Remove(node);
        }

        /// <summary>Takes every camera off the chosen recorder.</summary>
        private void ContextAllDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            AdvancedSettingTreeNodeViewModel node = RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            // Only the Recorder kind; the other recorder kinds keep their cameras.
            if (node == null || node.EquipmentType != EquipmentSettingType.Recorder)
            {
                return;
            }
            node.Nodes.Clear();
        }

        #endregion
    }
}
