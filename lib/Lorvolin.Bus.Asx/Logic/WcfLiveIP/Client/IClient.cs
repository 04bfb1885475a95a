using System.ServiceModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client
{
    /// <summary>
    /// Callback contract of the live-monitor service: what the live monitor tells the program.
    /// </summary>
    public interface IClient
    {
        /// <summary>AVMD frame display chosen in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClAVMDFrameVisibleNty(ClAVMDFrameVisibleNtyData data);

        /// <summary>Alarm reset started in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClAlarmResetNty();

        /// <summary>Video off started in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClVideoOffNty(int value);

        /// <summary>Live monitor closed.</summary>
        [OperationContract(IsOneWay = true)]
        void ClLiveCloseNty();

        /// <summary>Full screen chosen in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClFullScreenNty(ClFullScreenNtyData data);

        /// <summary>Monitoring group chosen in (or started through) the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClGroupChangeNty(ClGroupChangeNtyData data);

        /// <summary>Sequence operation chosen in (or started through) the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClSequenceNty(ClSequenceNtyData data, ClSequenceNtyData.SequenceType type);

        /// <summary>Monitor display chosen in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClMoniVisibleNty(int value);

        /// <summary>Network error of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClNetworkErrorNty(ClNetworkErrorNtyData data, ClNetworkErrorNtyData.NetworkErrorType type);

        /// <summary>Hardware error of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClHardwareErrorNty(int equipmentId, int cameraId, int state);

        /// <summary>Asks whether a focus camera exists; answered through SvForcusCamExistNty.</summary>
        [OperationContract(IsOneWay = true)]
        void ClForcusCamExistChkNty();

        /// <summary>Movie export flag set in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClFlgDownloadNty(int flg);

        /// <summary>Image tact judgement.</summary>
        [OperationContract(IsOneWay = true)]
        void ClJudgeContinueNty(bool judge);

        /// <summary>Live pop-up of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClPopupNty(int equipmentId, int cameraId);

        /// <summary>Switches the program to (or from) the setting state.</summary>
        [OperationContract(IsOneWay = true)]
        void ClFormEnableSetNty(bool enable);

        /// <summary>Face tracking start.</summary>
        [OperationContract(IsOneWay = true)]
        void ClFaceTrackStartNty(int equipmentId, int cameraId);

        /// <summary>Exit of the program asked from the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClMainExitNty();

        /// <summary>Cropping area clicked.</summary>
        [OperationContract(IsOneWay = true)]
        void ClCroppingAreaClickNty(string msgdata);

        /// <summary>Cropping mode of the live monitor (-1: none).</summary>
        [OperationContract(IsOneWay = true)]
        void ClJudgeCroppingModeNty(int mode);

        /// <summary>Distortion correction mode from the PC screen.</summary>
        [OperationContract(IsOneWay = true)]
        void ClPcMorModeNty(int mode);

        /// <summary>Distortion correction instruction.</summary>
        [OperationContract(IsOneWay = true)]
        void ClDistortionCorrectionNty(bool correction);

        /// <summary>Layout to return to after the MOR rectangle edit.</summary>
        [OperationContract(IsOneWay = true)]
        void ClMorRectEditPrevAreaModeNty(int areaMode);

        /// <summary>Image state settled.</summary>
        [OperationContract(IsOneWay = true)]
        void ClStateChangeNty(int state);

        /// <summary>Movie export of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClDownloadNty(int equipmentId, int cameraId);

        /// <summary>Area selected in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClAreaSelectNty(int areaMode, int selectArea);

        /// <summary>Area cleared in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClAreaClearNty(int area);

        /// <summary>No SD stream for a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClSdStreamErrorNty(int equipmentId, int cameraId);

        /// <summary>Sequence ended in the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void ClSequenceCloseNty(ConstantManager.CallControls callControl);

        /// <summary>Asks the program to keep a change of the number of areas.</summary>
        [OperationContract(IsOneWay = true)]
        void ClChangeRaiseNumberOfAreaNty(int areaMode, int selectArea);

        /// <summary>Asks the program for the imaging information of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void ClGetEnhancementNty(int equipmentId, int cameraId);

        /// <summary>Answer to SvCamCtlJudgeImaegNty.</summary>
        [OperationContract(IsOneWay = true)]
        void ClCamCtlJudgeImaegNty(ClCamCtlJudgeImaegNtyData.MethodType type, ClCamCtlJudgeImaegNtyData data);

        /// <summary>Answer to SvGetStatusNty: the camera state (1: shown, 0: not shown).</summary>
        [OperationContract(IsOneWay = true)]
        void ClGetStatusNty(int equipmentId, int cameraId, int status);

        /// <summary>The camera moved to a preset.</summary>
        [OperationContract(IsOneWay = true)]
        void ClPresetSuccessNty(int presetId);

        /// <summary>Answer to SvCamTextReq.</summary>
        [OperationContract(IsOneWay = true)]
        void ClCamTextReqNty(ClCamTextReqNtyData data);

        /// <summary>Answer to SvSetSequenceTimerNty: the sequence timer of the tab starts.</summary>
        [OperationContract(IsOneWay = true)]
        void ClSetSequenceTimerNty(int tabId);

        /// <summary>Exclusion frame of an event cleared.</summary>
        [OperationContract(IsOneWay = true)]
        void ClEndExclusionCtlEventNty();

        /// <summary>Exclusion frame of the operator cleared.</summary>
        [OperationContract(IsOneWay = true)]
        void ClEndExclusionCtlGuiNty();

        /// <summary>Exclusion frame of the external remote control cleared.</summary>
        [OperationContract(IsOneWay = true)]
        void ClEndExclusionCtlExternalNty();

        /// <summary>Asks the program to check its exclusion state.</summary>
        [OperationContract(IsOneWay = true)]
        void ClCheckExclusionControlNty();
    }
}
