using System;
using System.ServiceModel;
using System.Threading;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client
{
    /// <summary>
    /// The program's side of the live-monitor callback channel: each notification of the live
    /// monitor raises the event of the same name, to which the operation content subscribes.
    /// Callbacks come on the channel's own threads; each event is raised on the thread that created the client
    /// (the window's), posted to its synchronization context so that the channel's thread never waits for it.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ClientImpl : IClient
    {
        /// <summary>Context of the thread that created the client; none: the events are raised at once.</summary>
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        /// <summary>AVMD frame display chosen in the live monitor.</summary>
        public event Action<ClAVMDFrameVisibleNtyData> ClAVMDFrameVisibleNtyEvent;

        /// <summary>Alarm reset started in the live monitor.</summary>
        public event Action ClAlarmResetNtyEvent;

        /// <summary>Video off started in the live monitor.</summary>
        public event Action<int> ClVideoOffNtyEvent;

        /// <summary>Live monitor closed.</summary>
        public event Action ClLiveCloseNtyEvent;

        /// <summary>Full screen chosen in the live monitor.</summary>
        public event Action<ClFullScreenNtyData> ClFullScreenNtyEvent;

        /// <summary>Monitoring group chosen in (or started through) the live monitor.</summary>
        public event Action<ClGroupChangeNtyData> ClGroupChangeNtyEvent;

        /// <summary>Sequence operation chosen in (or started through) the live monitor.</summary>
        public event Action<ClSequenceNtyData, ClSequenceNtyData.SequenceType> ClSequenceNtyEvent;

        /// <summary>Monitor display chosen in the live monitor.</summary>
        public event Action<int> ClMoniVisibleNtyEvent;

        /// <summary>Network error of a camera.</summary>
        public event Action<ClNetworkErrorNtyData, ClNetworkErrorNtyData.NetworkErrorType> ClNetworkErrorNtyEvent;

        /// <summary>Hardware error of a camera.</summary>
        public event Action<int, int, int> ClHardwareErrorNtyEvent;

        /// <summary>Asks whether a focus camera exists; answered through SvForcusCamExistNty.</summary>
        public event Action ClForcusCamExistChkNtyEvent;

        /// <summary>Movie export flag set in the live monitor.</summary>
        public event Action<int> ClFlgDownloadNtyEvent;

        /// <summary>Image tact judgement.</summary>
        public event Action<bool> ClJudgeContinueNtyEvent;

        /// <summary>Live pop-up of a camera.</summary>
        public event Action<int, int> ClPopupNtyEvent;

        /// <summary>Switches the program to (or from) the setting state.</summary>
        public event Action<bool> ClFormEnableSetNtyEvent;

        /// <summary>Face tracking start.</summary>
        public event Action<int, int> ClFaceTrackStartNtyEvent;

        /// <summary>Exit of the program asked from the live monitor.</summary>
        public event Action ClMainExitNtyEvent;

        /// <summary>Cropping area clicked.</summary>
        public event Action<string> ClCroppingAreaClickNtyEvent;

        /// <summary>Cropping mode of the live monitor (-1: none).</summary>
        public event Action<int> ClJudgeCroppingModeNtyEvent;

        /// <summary>Distortion correction mode from the PC screen.</summary>
        public event Action<int> ClPcMorModeNtyEvent;

        /// <summary>Distortion correction instruction.</summary>
        public event Action<bool> ClDistortionCorrectionNtyEvent;

        /// <summary>Layout to return to after the MOR rectangle edit.</summary>
        public event Action<int> ClMorRectEditPrevAreaModeNtyEvent;

        /// <summary>Image state settled.</summary>
        public event Action<int> ClStateChangeNtyEvent;

        /// <summary>Movie export of a camera.</summary>
        public event Action<int, int> ClDownloadNtyEvent;

        /// <summary>Area selected in the live monitor.</summary>
        public event Action<int, int> ClAreaSelectNtyEvent;

        /// <summary>Area cleared in the live monitor.</summary>
        public event Action<int> ClAreaClearNtyEvent;

        /// <summary>No SD stream for a camera.</summary>
        public event Action<int, int> ClSdStreamErrorNtyEvent;

        /// <summary>Sequence ended in the live monitor.</summary>
        public event Action<ConstantManager.CallControls> ClSequenceCloseNtyEvent;

        /// <summary>Asks the program to keep a change of the number of areas.</summary>
        public event Action<int, int> ClChangeRaiseNumberOfAreaNtyEvent;

        /// <summary>Asks the program for the imaging information of a camera.</summary>
        public event Action<int, int> ClGetEnhancementNtyEvent;

        /// <summary>Answer to SvCamCtlJudgeImaegNty.</summary>
        public event Action<ClCamCtlJudgeImaegNtyData.MethodType, ClCamCtlJudgeImaegNtyData> ClCamCtlJudgeImaegNtyEvent;

        /// <summary>Answer to SvGetStatusNty: the camera state (1: shown, 0: not shown).</summary>
        public event Action<int, int, int> ClGetStatusNtyEvent;

        /// <summary>The camera moved to a preset.</summary>
        public event Action<int> ClPresetSuccessNtyEvent;

        /// <summary>Answer to SvCamTextReq.</summary>
        public event Action<ClCamTextReqNtyData> ClCamTextReqNtyEvent;

        /// <summary>Answer to SvSetSequenceTimerNty: the sequence timer of the tab starts.</summary>
        public event Action<int> ClSetSequenceTimerNtyEvent;

        /// <summary>Exclusion frame of an event cleared.</summary>
        public event Action ClEndExclusionCtlEventNtyEvent;

        /// <summary>Exclusion frame of the operator cleared.</summary>
        public event Action ClEndExclusionCtlGuiNtyEvent;

        /// <summary>Exclusion frame of the external remote control cleared.</summary>
        public event Action ClEndExclusionCtlExternalNtyEvent;

        /// <summary>Asks the program to check its exclusion state.</summary>
        public event Action ClCheckExclusionControlNtyEvent;

        /// <inheritdoc/>
        public void ClAVMDFrameVisibleNty(ClAVMDFrameVisibleNtyData data)
        {
            Deliver(() => ClAVMDFrameVisibleNtyEvent?.Invoke(data));
        }

        /// <inheritdoc/>
        public void ClAlarmResetNty()
        {
            Deliver(() => ClAlarmResetNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClVideoOffNty(int value)
        {
            Deliver(() => ClVideoOffNtyEvent?.Invoke(value));
        }

        /// <inheritdoc/>
        public void ClLiveCloseNty()
        {
            Deliver(() => ClLiveCloseNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClFullScreenNty(ClFullScreenNtyData data)
        {
            Deliver(() => ClFullScreenNtyEvent?.Invoke(data));
        }

        /// <inheritdoc/>
        public void ClGroupChangeNty(ClGroupChangeNtyData data)
        {
            Deliver(() => ClGroupChangeNtyEvent?.Invoke(data));
        }

        /// <inheritdoc/>
        public void ClSequenceNty(ClSequenceNtyData data, ClSequenceNtyData.SequenceType type)
        {
            Deliver(() => ClSequenceNtyEvent?.Invoke(data, type));
        }

        /// <inheritdoc/>
        public void ClMoniVisibleNty(int value)
        {
            Deliver(() => ClMoniVisibleNtyEvent?.Invoke(value));
        }

        /// <inheritdoc/>
        public void ClNetworkErrorNty(ClNetworkErrorNtyData data, ClNetworkErrorNtyData.NetworkErrorType type)
        {
            Deliver(() => ClNetworkErrorNtyEvent?.Invoke(data, type));
        }

        /// <inheritdoc/>
        public void ClHardwareErrorNty(int equipmentId, int cameraId, int state)
        {
            Deliver(() => ClHardwareErrorNtyEvent?.Invoke(equipmentId, cameraId, state));
        }

        /// <inheritdoc/>
        public void ClForcusCamExistChkNty()
        {
            Deliver(() => ClForcusCamExistChkNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClFlgDownloadNty(int flg)
        {
            Deliver(() => ClFlgDownloadNtyEvent?.Invoke(flg));
        }

        /// <inheritdoc/>
        public void ClJudgeContinueNty(bool judge)
        {
            Deliver(() => ClJudgeContinueNtyEvent?.Invoke(judge));
        }

        /// <inheritdoc/>
        public void ClPopupNty(int equipmentId, int cameraId)
        {
            Deliver(() => ClPopupNtyEvent?.Invoke(equipmentId, cameraId));
        }

        /// <inheritdoc/>
        public void ClFormEnableSetNty(bool enable)
        {
            Deliver(() => ClFormEnableSetNtyEvent?.Invoke(enable));
        }

        /// <inheritdoc/>
        public void ClFaceTrackStartNty(int equipmentId, int cameraId)
        {
            Deliver(() => ClFaceTrackStartNtyEvent?.Invoke(equipmentId, cameraId));
        }

        /// <inheritdoc/>
        public void ClMainExitNty()
        {
            Deliver(() => ClMainExitNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClCroppingAreaClickNty(string msgdata)
        {
            Deliver(() => ClCroppingAreaClickNtyEvent?.Invoke(msgdata));
        }

        /// <inheritdoc/>
        public void ClJudgeCroppingModeNty(int mode)
        {
            Deliver(() => ClJudgeCroppingModeNtyEvent?.Invoke(mode));
        }

        /// <inheritdoc/>
        public void ClPcMorModeNty(int mode)
        {
            Deliver(() => ClPcMorModeNtyEvent?.Invoke(mode));
        }

        /// <inheritdoc/>
        public void ClDistortionCorrectionNty(bool correction)
        {
            Deliver(() => ClDistortionCorrectionNtyEvent?.Invoke(correction));
        }

        /// <inheritdoc/>
        public void ClMorRectEditPrevAreaModeNty(int areaMode)
        {
            Deliver(() => ClMorRectEditPrevAreaModeNtyEvent?.Invoke(areaMode));
        }

        /// <inheritdoc/>
        public void ClStateChangeNty(int state)
        {
            Deliver(() => ClStateChangeNtyEvent?.Invoke(state));
        }

        /// <inheritdoc/>
        public void ClDownloadNty(int equipmentId, int cameraId)
        {
            Deliver(() => ClDownloadNtyEvent?.Invoke(equipmentId, cameraId));
        }

        /// <inheritdoc/>
        public void ClAreaSelectNty(int areaMode, int selectArea)
        {
            Deliver(() => ClAreaSelectNtyEvent?.Invoke(areaMode, selectArea));
        }

        /// <inheritdoc/>
        public void ClAreaClearNty(int area)
        {
            Deliver(() => ClAreaClearNtyEvent?.Invoke(area));
        }

        /// <inheritdoc/>
        public void ClSdStreamErrorNty(int equipmentId, int cameraId)
        {
            Deliver(() => ClSdStreamErrorNtyEvent?.Invoke(equipmentId, cameraId));
        }

        /// <inheritdoc/>
        public void ClSequenceCloseNty(ConstantManager.CallControls callControl)
        {
            Deliver(() => ClSequenceCloseNtyEvent?.Invoke(callControl));
        }

        /// <inheritdoc/>
        public void ClChangeRaiseNumberOfAreaNty(int areaMode, int selectArea)
        {
            Deliver(() => ClChangeRaiseNumberOfAreaNtyEvent?.Invoke(areaMode, selectArea));
        }

        /// <inheritdoc/>
        public void ClGetEnhancementNty(int equipmentId, int cameraId)
        {
            Deliver(() => ClGetEnhancementNtyEvent?.Invoke(equipmentId, cameraId));
        }

        /// <inheritdoc/>
        public void ClCamCtlJudgeImaegNty(ClCamCtlJudgeImaegNtyData.MethodType type, ClCamCtlJudgeImaegNtyData data)
        {
            Deliver(() => ClCamCtlJudgeImaegNtyEvent?.Invoke(type, data));
        }

        /// <inheritdoc/>
        public void ClGetStatusNty(int equipmentId, int cameraId, int status)
        {
            Deliver(() => ClGetStatusNtyEvent?.Invoke(equipmentId, cameraId, status));
        }

        /// <inheritdoc/>
        public void ClPresetSuccessNty(int presetId)
        {
            Deliver(() => ClPresetSuccessNtyEvent?.Invoke(presetId));
        }

        /// <inheritdoc/>
        public void ClCamTextReqNty(ClCamTextReqNtyData data)
        {
            Deliver(() => ClCamTextReqNtyEvent?.Invoke(data));
        }

        /// <inheritdoc/>
        public void ClSetSequenceTimerNty(int tabId)
        {
            Deliver(() => ClSetSequenceTimerNtyEvent?.Invoke(tabId));
        }

        /// <inheritdoc/>
        public void ClEndExclusionCtlEventNty()
        {
            Deliver(() => ClEndExclusionCtlEventNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClEndExclusionCtlGuiNty()
        {
            Deliver(() => ClEndExclusionCtlGuiNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClEndExclusionCtlExternalNty()
        {
            Deliver(() => ClEndExclusionCtlExternalNtyEvent?.Invoke());
        }

        /// <inheritdoc/>
        public void ClCheckExclusionControlNty()
        {
            Deliver(() => ClCheckExclusionControlNtyEvent?.Invoke());
        }

        /// <summary>Raises an event on the client's thread without waiting for it (Post, not Send).</summary>
        private void Deliver(Action raise)
        {
            if (_context == null)
            {
                raise();
                return;
            }
            _context.Post(state => raise(), null);
        }
    }
}
