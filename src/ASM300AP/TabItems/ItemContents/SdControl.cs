using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Play of the recordings on the SD memory cards of the cameras (edge recording).
    /// </summary>
    public class SdControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public SdControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// Connects the control to the tab's live-monitor processes.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
        }

        /// <summary>
        /// Plays the SD recording of a camera from a time.
        /// </summary>
        /// <param name="imageInfo">The camera.</param>
        /// <param name="playTime">Time to play from.</param>
        /// <param name="status">How the recording was searched.</param>
        /// <param name="sdStream">Stream of the recording (null: the first).</param>
        public void EdgeRecording(ImageInfo imageInfo, AsDateTime playTime, SdSearchStatus status, int? sdStream)
        {
            _G._playTime = playTime;
            _G.PlayState = PlayStateType.SD;
            LiveIP_Assist.WcfCtl.SdgeRecordingNty(imageInfo.equipmentID, imageInfo.cameraCH, imageInfo.cameraID,
                playTime.Gmt, playTime.TimeZone, playTime.Summertime ? 1 : 0, (int)status, sdStream ?? 0, 0);
        }
    }
}
