using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// A camera as read from a device, before it becomes a node of the device editor's trees
    /// (see <see cref="AdvancedSettingTreeNodeViewModel(EquipmentSettingTreeNodeViewModel)"/>).
    /// </summary>
    public class EquipmentSettingTreeNodeViewModel
    {
        /// <summary>Icon of the camera type.</summary>
        public Brush Icon { get; set; }

        /// <summary>Icon of the camera type while selected.</summary>
        public Brush IconSelected { get; set; }

        /// <summary>Text shown in the tree.</summary>
        public string Text { get; set; }

        /// <summary>Whether the camera is registered to its recorder.</summary>
        public bool IsRegisted { get; set; }

        /// <summary>Child nodes.</summary>
        public ObservableCollection<EquipmentSettingTreeNodeViewModel> Nodes { get; set; }

        /// <summary>The camera.</summary>
        public CameraModel CamModel { get; set; }

        /// <summary>Kind of the device.</summary>
        public EquipmentSettingType EquipmentType { get; set; }

        /// <summary>Settings read from the device.</summary>
        public Dictionary<string, string> SetDataDic { get; set; }

        /// <summary>FTP port.</summary>
        public int FtpPort { get; set; }

        /// <summary>HTTP port.</summary>
        public int HttpPort { get; set; }

        /// <summary>IP address.</summary>
        public string IpAddress { get; set; }

        /// <summary>User name of the device.</summary>
        public string UserName { get; set; }

        /// <summary>Firmware version.</summary>
        public string Version { get; set; }

        /// <summary>Whether the device is registered offline.</summary>
        public bool OffLineFlag { get; set; }

        /// <summary>The node of the recorder the camera belongs to.</summary>
        public AdvancedSettingTreeNodeViewModel Parent { get; set; }
    }
}
