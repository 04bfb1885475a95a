using System.Collections.Generic;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Operations of the context menu of the device tree: the equipment's web page and the reset of a camera's error icon.
    /// </summary>
    public class EquipmentContextMenuControl
    {
        private readonly OperationContent _owner;

        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public EquipmentContextMenuControl(OperationContent owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Address of the web page of a piece of equipment.
        /// </summary>
        /// <param name="ipAddress">Its IP address or host name.</param>
        /// <param name="port">Its HTTP port (0 or 80: the default).</param>
        /// <returns>The URL.</returns>
        public static string GetBrowserUrl(string ipAddress, int port)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }
            string host = ipAddress.Contains(":") && !ipAddress.StartsWith("[") ? "[" + ipAddress + "]" : ipAddress;
            return port == 0 || port == 80 ? "http://" + host + "/" : "http://" + host + ":" + port + "/";
        }

        /// <summary>
        /// Opens the web page of the equipment of a tree item (of the network microphone linked to its camera when asked).
        /// </summary>
        /// <param name="target">The tree item.</param>
        /// <param name="microphone">True for the microphone page.</param>
        public void StartBrowser(AsmTreeViewModel target, bool microphone)
        {
            if (target == null || target.EquipmentID == 0)
            {
                return;
            }
            int equipmentId = target.EquipmentID;
            if (microphone)
            {
                NetworkMicModel mic = null;
                CameraModel micCamera = null;
                if (ASDBRemoteObjectManager.Instance.ASDB.GetMicLinkageInfo(target.CameraID, ref mic, true) != 0 || mic == null
                    || ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(mic.NetworkMicId, ref micCamera) != 0 || micCamera == null)
                {
                    return;
                }
                equipmentId = micCamera.EquipmentId;
            }
            EquipmentModel equipment = null;
            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipment) != 0 || equipment == null)
            {
                return;
            }
            string url = GetBrowserUrl(equipment.IPAddress, equipment.HttpPortNo);
            if (url == null)
            {
                return;
            }
            APLog.Print("EquipmentContextMenuControl", APLog.LogLevel.Debug, "StartBrowser() " + url + (microphone ? " (microphone)" : string.Empty));
            Process.Start(url);
        }

        /// <summary>
        /// Clears the error icon of a camera in the device tree.
        /// </summary>
        /// <param name="cameraId">The camera.</param>
        public void ResetEquipmentTreeCameraIcon(int cameraId)
        {
            Reset(_owner.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, cameraId);
        }

        private static void Reset(IEnumerable<AsmTreeViewModel> items, int cameraId)
        {
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if (item.CameraID == cameraId)
                {
                    item.IsError = false;
                }
                Reset(item.Items, cameraId);
            }
        }
    }
}
