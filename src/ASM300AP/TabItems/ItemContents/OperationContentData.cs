using System;
using System.Collections;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// The state of one operation or live tab, shared by the content and its controllers.
    /// </summary>
    public class OperationContentData : IDisposable
    {
        /// <summary>
        /// Number of image areas of the live-monitor screen.
        /// </summary>
        public const int AREA_COUNT = 64;

        /// <summary>
        /// Most live-monitor processes one tab starts.
        /// </summary>
        public const int MAX_LIVE_IP = 16;

        /// <summary>
        /// Position, size and shown camera of each image area.
        /// </summary>
        public AreaInfo[] _areaInfo = new AreaInfo[AREA_COUNT];

        /// <summary>
        /// Current screen split.
        /// </summary>
        public AreaModeType _areaMode;

        /// <summary>
        /// Selected image area.
        /// </summary>
        public int _selectArea;

        /// <summary>
        /// True while one camera is shown alone.
        /// </summary>
        public bool _singleAreaMode;

        /// <summary>
        /// Last camera group shown (0: none).
        /// </summary>
        public int _lastGroupID;

        /// <summary>
        /// Sequence started at start-up (0: none).
        /// </summary>
        public int _startSequenceSeq;

        /// <summary>
        /// True while the sequence window is shown full screen.
        /// </summary>
        public bool _flgFullScreenForm;

        /// <summary>
        /// True when a sequence must be started again after a network error.
        /// </summary>
        public bool _sequenceRegeneration;

        /// <summary>
        /// Page of the camera control panel (0: control, 1: detail setting, 2 and 3: microphone).
        /// </summary>
        public int cameraControlPanelPage;

        /// <summary>
        /// Time of the recording being played.
        /// </summary>
        public AsDateTime _playTime;

        /// <summary>
        /// Most screens the operation tab may show.
        /// </summary>
        public int _operationMaxScreenNumber = AREA_COUNT;

        /// <summary>
        /// Audio volume sent to the live monitor.
        /// </summary>
        public int _volume;

        /// <summary>
        /// AVMD frame shown (1) or not (0).
        /// </summary>
        public int _avmdFrameValid;

        /// <summary>
        /// AVMD trace line shown (1) or not (0).
        /// </summary>
        public int _traceLineValid;

        /// <summary>
        /// Audio muted (1) or not (0).
        /// </summary>
        public int _mute;

        /// <summary>
        /// True while the camera time is shown over the images.
        /// </summary>
        public bool _cameraTimeDateIsChecked;

        /// <summary>
        /// True while image information is shown.
        /// </summary>
        public bool _imageInformation;

        /// <summary>
        /// True while the PC MOR setting is checked.
        /// </summary>
        public bool _pcMorCheckFlag;

        /// <summary>
        /// True while the MOR state is being changed.
        /// </summary>
        public bool _morStateExec;

        /// <summary>
        /// Cropping judgment in progress (-1: none).
        /// </summary>
        public int _judgeCroppingMode = -1;

        /// <summary>
        /// Cropping mode of the selected area.
        /// </summary>
        public CroppingComponent.CroppingType _croppingMode = CroppingComponent.CroppingType.NONE;

        /// <summary>
        /// True when the selected area shows an image the camera can be controlled from.
        /// </summary>
        public bool _JudgeImage;

        /// <summary>
        /// True while the preset delete list is shown.
        /// </summary>
        public bool _presetDeleteVisible;

        /// <summary>
        /// Presets read from a VI server.
        /// </summary>
        public ArrayList _viPresetList = new ArrayList();

        /// <summary>
        /// Layout of the screens of the current split.
        /// </summary>
        public ScreenComponent _screenComponent = new ScreenComponent(ScreenComponent.AREA_COUNT);

        /// <summary>
        /// True when the HS mode was stopped.
        /// </summary>
        public bool _hsStopFlag;

        /// <summary>
        /// True while the program is closing.
        /// </summary>
        public bool _frmClosingFlg;

        /// <summary>
        /// Key of the recorder searched last.
        /// </summary>
        public string _lastSearchRecorderKey;

        /// <summary>
        /// Live-monitor process showing the selected area.
        /// </summary>
        public int liveMonitorIPIdx;

        /// <summary>
        /// Selected position inside that process.
        /// </summary>
        public int selectPositon;

        /// <summary>
        /// Number of live-monitor processes started.
        /// </summary>
        public int m_IP;

        /// <summary>
        /// Main window handles of the live-monitor processes.
        /// </summary>
        public IntPtr[] appWin = new IntPtr[MAX_LIVE_IP];

        /// <summary>
        /// The live-monitor processes.
        /// </summary>
        public Process[] appProc = new Process[MAX_LIVE_IP];

        /// <summary>
        /// Life-check state of each live-monitor process (1: alive).
        /// </summary>
        public int[] _IPLifeCheck = new int[MAX_LIVE_IP];

        /// <summary>
        /// Constructs the state with empty image areas.
        /// </summary>
        public OperationContentData()
        {
            for (int i = 0; i < AREA_COUNT; i++)
            {
                _areaInfo[i] = new AreaInfo();
            }
        }

        /// <summary>
        /// Play state of the selected area.
        /// </summary>
        public PlayStateType PlayState { get; set; }

        /// <summary>
        /// Tab group id (0: operation, 1-4: live tabs).
        /// </summary>
        public int TabId { get; set; }

        /// <summary>
        /// Camera group shown (0: none).
        /// </summary>
        public int GroupSeq { get; set; }

        /// <summary>
        /// Sequence shown (0: none).
        /// </summary>
        public int SequenceSeq { get; set; }

        /// <summary>
        /// Interval of the sequence shown, in seconds.
        /// </summary>
        public int SequenceInterval { get; set; }

        /// <summary>
        /// What the SD search result shows (0: list, 1: count only).
        /// </summary>
        public int SetSdSearchResultIndispCount { get; set; }

        /// <summary>
        /// Releases the handles of the live-monitor processes.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < appProc.Length; i++)
            {
                if (appProc[i] != null)
                {
                    appProc[i].Dispose();
                    appProc[i] = null;
                }
                appWin[i] = IntPtr.Zero;
                _IPLifeCheck[i] = 0;
            }
            m_IP = 0;
            GC.SuppressFinalize(this);
        }
    }
}
