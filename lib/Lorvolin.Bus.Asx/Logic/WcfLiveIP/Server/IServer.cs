using System.ServiceModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server
{
    /// <summary>
    /// Service of the live-monitor process (the video renderer of the operation and live tabs):
    /// what the program tells it and asks it. Notifications are one-way; the live monitor answers
    /// some of them through the callback contract <see cref="IClient"/>.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IClient))]
    public interface IServer
    {
        /// <summary>Opens the session of the program with the live monitor; the live monitor keeps the callback channel of the caller.</summary>
        [OperationContract]
        void Initialize();

        /// <summary>Clears the exclusion frame of the external remote control; answered through ClEndExclusionCtlExternalNty.</summary>
        [OperationContract(IsOneWay = true)]
        void EndExclusionCtlExternalNty();

        /// <summary>Clears the exclusion frame of the operator; answered through ClEndExclusionCtlGuiNty.</summary>
        [OperationContract(IsOneWay = true)]
        void EndExclusionCtlGuiNty();

        /// <summary>Clears the exclusion frame of an event; answered through ClEndExclusionCtlEventNty.</summary>
        [OperationContract(IsOneWay = true)]
        void EndExclusionCtlEventNty();

        /// <summary>Closes the context menu of the image area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCloseContextMenuEventNty();

        /// <summary>Audio output.</summary>
        [OperationContract(IsOneWay = true)]
        void SvExtractionAudioNty(SvExtractionAudioNtyData.AudioType type, SvExtractionAudioNtyData data);

        /// <summary>Cropping area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCroppingNty(SvCroppingNtyData.CroppingAreaType type, SvCroppingNtyData data);

        /// <summary>Volume.</summary>
        [OperationContract(IsOneWay = true)]
        void SvVolumeNty(SvVolumeNtyData.VolumeType type, SvVolumeNtyData data);

        /// <summary>Preset linkage reservation.</summary>
        [OperationContract(IsOneWay = true)]
        void SvPresetLinkageNty(SvPresetLinkageNtyData data);

        /// <summary>Selects the area showing a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void SvChangeSelectAreaNty(SvChangeSelectAreaNtyData data);

        /// <summary>Fisheye distortion correction mode.</summary>
        [OperationContract(IsOneWay = true)]
        void SvClearFisheyeDecNty(SvClearFisheyeDecNtyData data);

        /// <summary>Selected camera.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSelectCamIdNty(SvSelectCamIdNtyData data);

        /// <summary>PC MOR mode.</summary>
        [OperationContract(IsOneWay = true)]
        void SvMorPcNty(SvMorPcNtyData.MorPcType type, SvMorPcNtyData data);

        /// <summary>Sequence timer start of a tab; answered through ClSetSequenceTimerNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetSequenceTimerNty(int tabId);

        /// <summary>Resumes (true) or suspends (false) the drawing of the images.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaImageNty(bool flg);

        /// <summary>Stops all areas and sets the play state.</summary>
        [OperationContract(IsOneWay = true)]
        void SvStopAllAreaNty(int value, bool isClose);

        /// <summary>Live start of a camera in an area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvLiveStartNty(SvLiveStartNtyData.LiveType type, SvLiveStartNtyData data);

        /// <summary>Reset (mute...).</summary>
        [OperationContract(IsOneWay = true)]
        void SvResetSelNty(SvResetSelNtyData.ResetType type, SvResetSelNtyData data);

        /// <summary>Asks whether the PC MOR mode is set.</summary>
        [OperationContract]
        SvJudgePcMorModeReqDataRes SvJudgePcMorModeReq();

        /// <summary>Asks whether an area is distortion-corrected.</summary>
        [OperationContract]
        SvDistortionCorrectionReqDataRes SvDistortionCorrectionReq(SvDistortionCorrectionReqData data);

        /// <summary>Area change.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaChangeNty();

        /// <summary>Monitoring group change.</summary>
        [OperationContract(IsOneWay = true)]
        void SvGroupChangeNty(SvGroupChangeNtyData data);

        /// <summary>Sequence operation.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSequenceNty(SvSequenceNtyData data, SvSequenceNtyData.SequenceType type);

        /// <summary>Monitor display switch.</summary>
        [OperationContract(IsOneWay = true)]
        void SvMoniCheckNty(SvMoniCheckNtyData.MoniCheckType type, SvMoniCheckNtyData data);

        /// <summary>Camera date display.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamDateChangeNty(SvCamDateChangeNtyData data);

        /// <summary>Full screen (1) or normal (0).</summary>
        [OperationContract(IsOneWay = true)]
        void SvFullScreenNty(int value);

        /// <summary>Video off.</summary>
        [OperationContract(IsOneWay = true)]
        void SvVideoOffNty(SvVideoOffNtyData.VideoOffType type, SvVideoOffNtyData data);

        /// <summary>Camera layout (1: cameras assigned, 0: none).</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamLayoutNty(int value);

        /// <summary>Alarm automatic return.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAlarmAutoRetNty(SvAlarmAutoRetNtyData data);

        /// <summary>Still picture.</summary>
        [OperationContract(IsOneWay = true)]
        void SvStillPictureNty(SvStillPictureNtyData.PicutureType type, SvStillPictureNtyData data);

        /// <summary>Camera wiper.</summary>
        [OperationContract(IsOneWay = true)]
        void SvWiperNty(SvWiperNtyData.Type type, SvWiperNtyData data);

        /// <summary>Video clear.</summary>
        [OperationContract(IsOneWay = true)]
        void SvVideoClearNty(SvVideoClearNtyData data);

        /// <summary>Redraws the image area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaRefleshNty(bool visible);

        /// <summary>Recorder command.</summary>
        [OperationContract(IsOneWay = true)]
        void SvHddCommandNty(SvHddCommandNtyData.CommandType type, SvHddCommandNtyData data);

        /// <summary>Camera text request; answered through ClCamTextReqNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamTextReq(SvCamTextReqData data);

        /// <summary>Movie export flag.</summary>
        [OperationContract(IsOneWay = true)]
        void SvFlgDownloadNty(SvFlgDownloadNtyData data);

        /// <summary>Camera date and time request.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamDateTimeReq(SvCamDateTimeReqData data);

        /// <summary>SD backup.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSdBackupNty(SvSdBackupNtyData data);

        /// <summary>Sound.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSoundNty(SvSoundNtyData.SoundType type, SvSoundNtyData data);

        /// <summary>Removes a camera from the areas and restarts the display.</summary>
        [OperationContract(IsOneWay = true)]
        void SvDelAndRestartNty(SvDelAndRestartNtyData data);

        /// <summary>Removes a camera from the areas.</summary>
        [OperationContract(IsOneWay = true)]
        void SvDelAreaImageInfoNty(SvDelAndRestartNtyData data);

        /// <summary>Restarts a camera that failed.</summary>
        [OperationContract(IsOneWay = true)]
        void SvRestartNogoodNty(SvRestartNogoodNtyData data);

        /// <summary>Restart of the display of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void SvMoniRestartNty(SvMoniRestartNtyData.RestartType type, SvMoniRestartNtyData data);

        /// <summary>Alarm linkage.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAlarmLinkageNty(int value);

        /// <summary>AVMD display switch.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAvmdCheckNty(SvAvmdCheckNtyData.AvmdType type, SvAvmdCheckNtyData data);

        /// <summary>Face frame display.</summary>
        [OperationContract(IsOneWay = true)]
        void SvFaceflameCheckNty(SvFaceflameCheckNtyData data);

        /// <summary>Event mode switch.</summary>
        [OperationContract(IsOneWay = true)]
        void SvEvmodeCheckNty(SvEvmodeCheckNtyData.EvmodeCheckType type, SvEvmodeCheckNtyData data);

        /// <summary>Restarts all areas.</summary>
        [OperationContract(IsOneWay = true)]
        void SvRestartAllAreaNty(SvRestartAllAreaNtyData data);

        /// <summary>Equipment health check.</summary>
        [OperationContract(IsOneWay = true)]
        void SvHealthCheckNty(SvHealthCheckNtyData.HealthCheckSetType type, SvHealthCheckNtyData data);

        /// <summary>Clears the exclusion of the equipment.</summary>
        [OperationContract(IsOneWay = true)]
        void SvEquipExclusionClearNty();

        /// <summary>Clears the image area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvImageAreaClearNty();

        /// <summary>Sequence state.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSequenceStateNty(SvSequenceStateNtyData data);

        /// <summary>Decryption key of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetCipherKeyNty(SvSetCipherKeyNtyData data);

        /// <summary>Display of the image information.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetImageInfoDisplayNty(SvSetImageInfoDisplayNtyData data);

        /// <summary>Fisheye camera control.</summary>
        [OperationContract(IsOneWay = true)]
        void SvFisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType type, SvFisheyeCtlNtyData data);

        /// <summary>Closes the pan and tilt control of an ASR500.</summary>
        [OperationContract(IsOneWay = true)]
        void SvASR500PantiltCloseNty();

        /// <summary>Life check; -1 means not alive.</summary>
        [OperationContract]
        int SvLifeCheckReq();

        /// <summary>Clears an area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaClearNty(SvAreaClearNtyData data);

        /// <summary>Selects an area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaSelectNty(SvAreaSelectNtyData data);

        /// <summary>Camera super-dynamic.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamSuperdynamicNty(SvCamSuperdynamicNtyData.SuperdynamicType type, SvCamSuperdynamicNtyData data);

        /// <summary>Camera automatic back-focus.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamAutoBackForcusNty(SvCamAutoBackForcusNtyData data);

        /// <summary>Camera compensation.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamCompensationNty(SvCamCompensationNtyData.CompensationType type, SvCamCompensationNtyData data);

        /// <summary>Continued playback.</summary>
        [OperationContract(IsOneWay = true)]
        void SvPlayContinueNty(SvPlayContinueNtyData data);

        /// <summary>Camera privacy mode.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamPrivacyModeNty(SvCamPrivacyModeNtyData.PrivacyModeType type, SvCamPrivacyModeNtyData data);

        /// <summary>Playback of an edge (SD) recording.</summary>
        [OperationContract(IsOneWay = true)]
        void SvEdgeRecordingNty(SvEdgeRecordingNtyData data);

        /// <summary>Control of an edge recording playback.</summary>
        [OperationContract(IsOneWay = true)]
        void SvEdgeRecordingCtlNty(SvEdgeRecordingCtlNtyData data);

        /// <summary>SD recording control.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSdRecordingCtlNty(SvSdRecordingCtlNtyData.SdRecordingType type, SvSdRecordingCtlNtyData data);

        /// <summary>Visibility enhancement.</summary>
        [OperationContract(IsOneWay = true)]
        void SvVisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType type, SvVisibleEnhancementNtyData data);

        /// <summary>Image sending.</summary>
        [OperationContract(IsOneWay = true)]
        void SvImageSendNty(SvImageSendNtyData.SendType type);

        /// <summary>Closes the live monitor.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCloseNty();

        /// <summary>Clears an area showing a search result.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAreaClearSearchNty(SvAreaClearSearchNtyData data);

        /// <summary>Live display of an alarm.</summary>
        [OperationContract(IsOneWay = true)]
        void SvLiveAlarmExecNty(SvLiveAlarmExecNtyData data);

        /// <summary>Image information (layout and cameras) of all areas.</summary>
        [OperationContract(IsOneWay = true)]
        void SvImageInfoNty(SvImageInfoNtyData data);

        /// <summary>Camera zoom.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamZoomNty(SvCamZoomNtyData.ZoomType type, SvCamZoomNtyData data);

        /// <summary>Camera focus.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamFocusNty(SvCamFocusNtyData.FocusType type, SvCamFocusNtyData data);

        /// <summary>Camera automatic movement.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamAutoMoveNty(SvCamAutoMoveNtyData.MoveType type, SvCamAutoMoveNtyData data);

        /// <summary>Camera brightness.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamLumiNty(SvCamLumiNtyData.LumiType type, SvCamLumiNtyData data);

        /// <summary>Camera preset; a move to a preset is answered through ClPresetSuccessNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamPresetReq(SvCamPresetReqData.PresetType type, SvCamPresetReqData data);

        /// <summary>Camera AUX output.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamAuxNty(SvCamAuxNtyData.AuxType type, SvCamAuxNtyData data);

        /// <summary>Camera pan and tilt.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType type, SvCamPantiltNtyData data);

        /// <summary>Asks whether an area shows a camera image.</summary>
        [OperationContract]
        SvJudgeImaegReqDataRes SvJudgeImaegReq(SvJudgeImaegReqData data);

        /// <summary>Asks whether an area shows the controlled camera; answered through ClCamCtlJudgeImaegNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamCtlJudgeImaegNty(ClCamCtlJudgeImaegNtyData.MethodType type, SvCamCtlJudgeImaegNtyData data);

        /// <summary>Change of the number of areas of the focus layout.</summary>
        [OperationContract(IsOneWay = true)]
        void SvChangeRaiseNumberOfAreaNty(SvChangeRaiseNumberOfAreaData data);

        /// <summary>Camera text.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCamTextNty(string text);

        /// <summary>Playback of a search result.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSearchPlayNty(SvSearchPlayNtyData.SearchPlayType type, SvSearchPlayNtyData data);

        /// <summary>Playback time.</summary>
        [OperationContract(IsOneWay = true)]
        void SvPlayTimeNty(SvPlayTimeNtyData data);

        /// <summary>Playback of all areas from one time.</summary>
        [OperationContract(IsOneWay = true)]
        void SvPlayMultiNty(SvPlayMultiNtyData data);

        /// <summary>Stops the display of a camera.</summary>
        [OperationContract(IsOneWay = true)]
        void SvStopAreaNty(SvStopAreaNtyData data);

        /// <summary>Pan and tilt from a controller.</summary>
        [OperationContract(IsOneWay = true)]
        void SvCtrlerPantiltNty(SvCtrlerPantiltNtyData.PantiltType type, SvCtrlerPantiltNtyData data);

        /// <summary>Direct first play.</summary>
        [OperationContract(IsOneWay = true)]
        void SvDirectFirstPlayNty(SvDirectFirstPlayNtyData data);

        /// <summary>Answer to ClForcusCamExistChkNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvForcusCamExistNty(SvForcusCamExistNtyData data);

        /// <summary>Context menu switch.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType type);

        /// <summary>Camera state request; answered through ClGetStatusNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvGetStatusNty(SvGetStatusReqData data);

        /// <summary>Alarm frame display.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAlarmFrameNty(SvAlarmFrameNtyData data);

        /// <summary>Clear frame display.</summary>
        [OperationContract(IsOneWay = true)]
        void SvClearFrameNty(SvClearFrameNtyData data);

        /// <summary>Screen mode.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetSeqModeNty(int screenMode);

        /// <summary>Imaging information of an area.</summary>
        [OperationContract(IsOneWay = true)]
        void SvGetEnhancementNty(SvGetEnhancementNtyData data);

        /// <summary>Display scale.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetDisplayScaleNty(double scale);

        /// <summary>Group start; answered through ClGroupChangeNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetStartGroupNty(SvSetStartGroupNtyData data);

        /// <summary>Sequence start; answered through ClSequenceNty.</summary>
        [OperationContract(IsOneWay = true)]
        void SvSetStartSequenceNty(SvSetStartSequenceNtyData data);

        /// <summary>Audio stop.</summary>
        [OperationContract(IsOneWay = true)]
        void SvAudioStopNty(SvAudioStopNtyData.AudioStatus status);

        /// <summary>Menu panel open or closed.</summary>
        [OperationContract(IsOneWay = true)]
        void SvMenuPanelNty(bool open);
    }
}
