using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>
    /// The recording and camera settings of one camera in the device editor: the value of each
    /// setting, the choices the combo boxes offer (tables with the columns Text and Value) and the
    /// callbacks the editor sets to hear of a changed value.
    /// </summary>
    public class AdvancedSettingViewModel : INotifyPropertyChanged
    {
        #region kinds of values

        /// <summary>Image pattern of a multi-image camera (CameraModel.FourStreamMode: 9 the four-stream mode).</summary>
        public enum ImagePatternType
        {
            NORMAL = 0,
            MODE9 = 9,
            USER9 = 2,
            CLIP = 3,
        }

        /// <summary>Where the live picture is taken from (values of Live).</summary>
        public enum LiveTargetType
        {
            UnSelect = 0,
            Port = 1,
            Recorder = 2,
            CGI = 3,
        }

        /// <summary>Image mode of a multi-image camera (values of FourStreamMode).</summary>
        public enum FourStreamModeType
        {
            NONE = 0,
        }

        /// <summary>Bit rate control period in hours (values of StreamNControlPeriod).</summary>
        public enum StreamControlPeriodType
        {
            Period1Hour = 1,
            Period6Hours = 6,
            Period1Day = 24,
            Period1Week = 168,
        }

        /// <summary>Internet mode (values of InterNetMode).</summary>
        public enum InternetModeType
        {
            IP = 1,
            CGI = 2,
        }

        /// <summary>Motion object removal (values of MOR).</summary>
        public enum MODModeType
        {
            ON = 1,
            OFF = 2,
        }

        /// <summary>Initial learning rate of motion object removal at 60 Hz, 50 Hz or without (values of MORInit).</summary>
        public enum MORInitType
        {
            _30FPS_60Hz = 4,
            _60FPS_60Hz = 7,
            _100FPS_60Hz = 13,
            _200FPS_60Hz = 26,
            _300FPS_60Hz = 38,
            _30FPS_50Hz = 20,
            _60FPS_50Hz = 38,
            _100FPS_50Hz = 65,
            _33FPS_OFF = 65,
        }

        /// <summary>Normal learning rate of motion object removal at 60 Hz, 50 Hz or without (values of MORNormal).</summary>
        public enum MORNormalType
        {
            _100FPS_60Hz = 4,
            _180FPS_60Hz = 7,
            _240FPS_60Hz = 10,
            _300FPS_60Hz = 13,
            _600FPS_60Hz = 26,
            _900FPS_60Hz = 38,
            _1200FPS_60Hz = 52,
            _1500FPS_60Hz = 65,
            _100FPS_50Hz = 20,
            _180FPS_50Hz = 38,
            _240FPS_50Hz = 52,
            _300FPS_50Hz = 65,
            _100FPS_OFF = 65,
        }

        /// <summary>HTTPS (values of SSL).</summary>
        public enum SslModeType
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>Whether a setting can be changed (values of LiveIsEnabled).</summary>
        public enum SslSupportModeType
        {
            ENABLED = 1,
        }

        #endregion

        #region settings with a callback

        private int _aVTimingCorrection;
        /// <summary>Sound and picture timing correction of a network microphone (1 on, 2 off).</summary>
        public int AVTimingCorrection
        {
            get { return _aVTimingCorrection; }
            set
            {
                if (_aVTimingCorrection == value)
                {
                    return;
                }
                _aVTimingCorrection = value;
                OnPropertyChanged();
                AVTimingCorrection_ValueChanged?.Invoke(this);
            }
        }

        private int _amountOfLightControl;
        /// <summary>Light control mode.</summary>
        public int AmountOfLightControl
        {
            get { return _amountOfLightControl; }
            set
            {
                if (_amountOfLightControl == value)
                {
                    return;
                }
                _amountOfLightControl = value;
                OnPropertyChanged();
                AmountOfLightControl_ValueChanged?.Invoke(this);
            }
        }

        private int _audioRecording;
        /// <summary>Whether the camera's sound is recorded.</summary>
        public int AudioRecording
        {
            get { return _audioRecording; }
            set
            {
                if (_audioRecording == value)
                {
                    return;
                }
                _audioRecording = value;
                OnPropertyChanged();
                AudioRecording_ValueChanged?.Invoke(this);
            }
        }

        private int _authentication;
        /// <summary>Authentication of the camera (HttpConnection.AuthenticationType).</summary>
        public int Authentication
        {
            get { return _authentication; }
            set
            {
                if (_authentication == value)
                {
                    return;
                }
                _authentication = value;
                OnPropertyChanged();
                Authentication_ValueChanged?.Invoke(this);
            }
        }

        private int _autoSlowShutter;
        /// <summary>Automatic slow shutter.</summary>
        public int AutoSlowShutter
        {
            get { return _autoSlowShutter; }
            set
            {
                if (_autoSlowShutter == value)
                {
                    return;
                }
                _autoSlowShutter = value;
                OnPropertyChanged();
                AutoSlowShutter_ValueChanged?.Invoke(this);
            }
        }

        private int _autoTracking;
        /// <summary>Automatic tracking.</summary>
        public int AutoTracking
        {
            get { return _autoTracking; }
            set
            {
                if (_autoTracking == value)
                {
                    return;
                }
                _autoTracking = value;
                OnPropertyChanged();
                AutoTracking_ValueChanged?.Invoke(this);
            }
        }

        private int _backLightCorrection;
        /// <summary>Back light correction.</summary>
        public int BackLightCorrection
        {
            get { return _backLightCorrection; }
            set
            {
                if (_backLightCorrection == value)
                {
                    return;
                }
                _backLightCorrection = value;
                OnPropertyChanged();
                BackLightCorrection_ValueChanged?.Invoke(this);
            }
        }

        private int _cipher;
        /// <summary>Whether the stream is enciphered.</summary>
        public int Cipher
        {
            get { return _cipher; }
            set
            {
                if (_cipher == value)
                {
                    return;
                }
                _cipher = value;
                OnPropertyChanged();
                Cipher_ValueChanged?.Invoke(this);
            }
        }

        private int _compressionTechnology;
        /// <summary>Compression (CompressType).</summary>
        public int CompressionTechnology
        {
            get { return _compressionTechnology; }
            set
            {
                if (_compressionTechnology == value)
                {
                    return;
                }
                _compressionTechnology = value;
                OnPropertyChanged();
                Compression_ValueChanged?.Invoke(this);
            }
        }

        private int _darkCorrection;
        /// <summary>Dark area correction.</summary>
        public int DarkCorrection
        {
            get { return _darkCorrection; }
            set
            {
                if (_darkCorrection == value)
                {
                    return;
                }
                _darkCorrection = value;
                OnPropertyChanged();
                DarkCorrection_ValueChanged?.Invoke(this);
            }
        }

        private int _fourStreamMode;
        /// <summary>Image mode of a multi-image camera (fisheye, panorama, four streams...).</summary>
        public int FourStreamMode
        {
            get { return _fourStreamMode; }
            set
            {
                if (_fourStreamMode == value)
                {
                    return;
                }
                _fourStreamMode = value;
                OnPropertyChanged();
                ImagePattern_ValueChanged?.Invoke(this);
            }
        }

        private int _imageQuality;
        /// <summary>Picture quality.</summary>
        public int ImageQuality
        {
            get { return _imageQuality; }
            set
            {
                if (_imageQuality == value)
                {
                    return;
                }
                _imageQuality = value;
                OnPropertyChanged();
                ImageQuality_ValueChanged?.Invoke(this);
            }
        }

        private int _installationMethod;
        /// <summary>Installation (upside down or not).</summary>
        public int InstallationMethod
        {
            get { return _installationMethod; }
            set
            {
                if (_installationMethod == value)
                {
                    return;
                }
                _installationMethod = value;
                OnPropertyChanged();
                InstallationMethod_ValueChanged?.Invoke(this);
            }
        }

        private int _interNetMode;
        /// <summary>Internet mode (InternetModeType).</summary>
        public int InterNetMode
        {
            get { return _interNetMode; }
            set
            {
                if (_interNetMode == value)
                {
                    return;
                }
                _interNetMode = value;
                OnPropertyChanged();
                InternetMode_ValueChanged?.Invoke(this);
            }
        }

        private int _jpegResolution;
        /// <summary>JPEG resolution.</summary>
        public int JpegResolution
        {
            get { return _jpegResolution; }
            set
            {
                if (_jpegResolution == value)
                {
                    return;
                }
                _jpegResolution = value;
                OnPropertyChanged();
                JpegResolution_ValueChanged?.Invoke(this);
            }
        }

        private int _live;
        /// <summary>Where the live picture is taken from (LiveTargetType).</summary>
        public int Live
        {
            get { return _live; }
            set
            {
                if (_live == value)
                {
                    return;
                }
                _live = value;
                OnPropertyChanged();
                LiveTarget_ValueChanged?.Invoke(this);
            }
        }

        private int _lumpDisp;
        /// <summary>Indicator lamp.</summary>
        public int LumpDisp
        {
            get { return _lumpDisp; }
            set
            {
                if (_lumpDisp == value)
                {
                    return;
                }
                _lumpDisp = value;
                OnPropertyChanged();
                LumpDisp_ValueChanged?.Invoke(this);
            }
        }

        private int _mOR;
        /// <summary>PC motion object removal (MODModeType).</summary>
        public int MOR
        {
            get { return _mOR; }
            set
            {
                if (_mOR == value)
                {
                    return;
                }
                _mOR = value;
                OnPropertyChanged();
                MOR_ValueChanged?.Invoke(this);
            }
        }

        private int _mORInit;
        /// <summary>Initial learning rate of motion object removal (MORInitType).</summary>
        public int MORInit
        {
            get { return _mORInit; }
            set
            {
                if (_mORInit == value)
                {
                    return;
                }
                _mORInit = value;
                OnPropertyChanged();
                MORInit_ValueChanged?.Invoke(this);
            }
        }

        private int _mORNormal;
        /// <summary>Normal learning rate of motion object removal (MORNormalType).</summary>
        public int MORNormal
        {
            get { return _mORNormal; }
            set
            {
                if (_mORNormal == value)
                {
                    return;
                }
                _mORNormal = value;
                OnPropertyChanged();
                MORNormal_ValueChanged?.Invoke(this);
            }
        }

        private int _micSensitivity;
        /// <summary>Microphone sensitivity.</summary>
        public int MicSensitivity
        {
            get { return _micSensitivity; }
            set
            {
                if (_micSensitivity == value)
                {
                    return;
                }
                _micSensitivity = value;
                OnPropertyChanged();
                MicSensitivity_ValueChanged?.Invoke(this);
            }
        }

        private int _mikami;
        /// <summary>Swivel control (1 on, 2 off).</summary>
        public int Mikami
        {
            get { return _mikami; }
            set
            {
                if (_mikami == value)
                {
                    return;
                }
                _mikami = value;
                OnPropertyChanged();
                Mikami_ValueChanged?.Invoke(this);
            }
        }

        private int _osdNameDisp;
        /// <summary>Whether the camera name is shown on the picture.</summary>
        public int OsdNameDisp
        {
            get { return _osdNameDisp; }
            set
            {
                if (_osdNameDisp == value)
                {
                    return;
                }
                _osdNameDisp = value;
                OnPropertyChanged();
                OsdNameDisp_ValueChanged?.Invoke(this);
            }
        }

        private int _osdNameDispPos;
        /// <summary>Position of the camera name on the picture.</summary>
        public int OsdNameDispPos
        {
            get { return _osdNameDispPos; }
            set
            {
                if (_osdNameDispPos == value)
                {
                    return;
                }
                _osdNameDispPos = value;
                OnPropertyChanged();
                OsdNameDispPos_ValueChanged?.Invoke(this);
            }
        }

        private int _panTiltFlip;
        /// <summary>Endless pan and tilt.</summary>
        public int PanTiltFlip
        {
            get { return _panTiltFlip; }
            set
            {
                if (_panTiltFlip == value)
                {
                    return;
                }
                _panTiltFlip = value;
                OnPropertyChanged();
                PanTiltFlip_ValueChanged?.Invoke(this);
            }
        }

        private int _rate;
        /// <summary>Frame rate.</summary>
        public int Rate
        {
            get { return _rate; }
            set
            {
                if (_rate == value)
                {
                    return;
                }
                _rate = value;
                OnPropertyChanged();
                Rate_ValueChanged?.Invoke(this);
            }
        }

        private int _refreshInterval;
        /// <summary>Refresh interval of the stream.</summary>
        public int RefreshInterval
        {
            get { return _refreshInterval; }
            set
            {
                if (_refreshInterval == value)
                {
                    return;
                }
                _refreshInterval = value;
                OnPropertyChanged();
                RefreshInterval_ValueChanged?.Invoke(this);
            }
        }

        private int _smartCoding;
        /// <summary>Smart coding (0 off, 1 on).</summary>
        public int SmartCoding
        {
            get { return _smartCoding; }
            set
            {
                if (_smartCoding == value)
                {
                    return;
                }
                _smartCoding = value;
                OnPropertyChanged();
                SmartCoding_ValueChanged?.Invoke(this);
            }
        }

        private int _sSL;
        /// <summary>HTTPS (SslModeType).</summary>
        public int SSL
        {
            get { return _sSL; }
            set
            {
                if (_sSL == value)
                {
                    return;
                }
                _sSL = value;
                OnPropertyChanged();
                Ssl_ValueChanged?.Invoke(this);
            }
        }

        private int _stream1ClientMaxBitRate;
        /// <summary>Stream 1 client bit rate limit.</summary>
        public int Stream1ClientMaxBitRate
        {
            get { return _stream1ClientMaxBitRate; }
            set
            {
                if (_stream1ClientMaxBitRate == value)
                {
                    return;
                }
                _stream1ClientMaxBitRate = value;
                OnPropertyChanged();
                Stream1ClientMaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream1ControlPeriod;
        /// <summary>Stream 1 bit rate control period (StreamControlPeriodType).</summary>
        public int Stream1ControlPeriod
        {
            get { return _stream1ControlPeriod; }
            set
            {
                if (_stream1ControlPeriod == value)
                {
                    return;
                }
                _stream1ControlPeriod = value;
                OnPropertyChanged();
                Stream1ControlPeriod_ValueChanged?.Invoke(this);
            }
        }

        private int _stream1MaxBitRate;
        /// <summary>Stream 1 maximum bit rate.</summary>
        public int Stream1MaxBitRate
        {
            get { return _stream1MaxBitRate; }
            set
            {
                if (_stream1MaxBitRate == value)
                {
                    return;
                }
                _stream1MaxBitRate = value;
                OnPropertyChanged();
                Stream1MaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream1Resolution;
        /// <summary>Stream 1 resolution ID.</summary>
        public int Stream1Resolution
        {
            get { return _stream1Resolution; }
            set
            {
                if (_stream1Resolution == value)
                {
                    return;
                }
                _stream1Resolution = value;
                OnPropertyChanged();
                Stream1Resolution_ValueChanged?.Invoke(this);
            }
        }

        private int _stream2ClientMaxBitRate;
        /// <summary>Stream 2 client bit rate limit.</summary>
        public int Stream2ClientMaxBitRate
        {
            get { return _stream2ClientMaxBitRate; }
            set
            {
                if (_stream2ClientMaxBitRate == value)
                {
                    return;
                }
                _stream2ClientMaxBitRate = value;
                OnPropertyChanged();
                Stream2ClientMaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream2ControlPeriod;
        /// <summary>Stream 2 bit rate control period (StreamControlPeriodType).</summary>
        public int Stream2ControlPeriod
        {
            get { return _stream2ControlPeriod; }
            set
            {
                if (_stream2ControlPeriod == value)
                {
                    return;
                }
                _stream2ControlPeriod = value;
                OnPropertyChanged();
                Stream2ControlPeriod_ValueChanged?.Invoke(this);
            }
        }

        private int _stream2MaxBitRate;
        /// <summary>Stream 2 maximum bit rate.</summary>
        public int Stream2MaxBitRate
        {
            get { return _stream2MaxBitRate; }
            set
            {
                if (_stream2MaxBitRate == value)
                {
                    return;
                }
                _stream2MaxBitRate = value;
                OnPropertyChanged();
                Stream2MaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream2Resolution;
        /// <summary>Stream 2 resolution ID.</summary>
        public int Stream2Resolution
        {
            get { return _stream2Resolution; }
            set
            {
                if (_stream2Resolution == value)
                {
                    return;
                }
                _stream2Resolution = value;
                OnPropertyChanged();
                Stream2Resolution_ValueChanged?.Invoke(this);
            }
        }

        private int _stream3ClientMaxBitRate;
        /// <summary>Stream 3 client bit rate limit.</summary>
        public int Stream3ClientMaxBitRate
        {
            get { return _stream3ClientMaxBitRate; }
            set
            {
                if (_stream3ClientMaxBitRate == value)
                {
                    return;
                }
                _stream3ClientMaxBitRate = value;
                OnPropertyChanged();
                Stream3ClientMaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream3ControlPeriod;
        /// <summary>Stream 3 bit rate control period (StreamControlPeriodType).</summary>
        public int Stream3ControlPeriod
        {
            get { return _stream3ControlPeriod; }
            set
            {
                if (_stream3ControlPeriod == value)
                {
                    return;
                }
                _stream3ControlPeriod = value;
                OnPropertyChanged();
                Stream3ControlPeriod_ValueChanged?.Invoke(this);
            }
        }

        private int _stream3MaxBitRate;
        /// <summary>Stream 3 maximum bit rate.</summary>
        public int Stream3MaxBitRate
        {
            get { return _stream3MaxBitRate; }
            set
            {
                if (_stream3MaxBitRate == value)
                {
                    return;
                }
                _stream3MaxBitRate = value;
                OnPropertyChanged();
                Stream3MaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream3Resolution;
        /// <summary>Stream 3 resolution ID.</summary>
        public int Stream3Resolution
        {
            get { return _stream3Resolution; }
            set
            {
                if (_stream3Resolution == value)
                {
                    return;
                }
                _stream3Resolution = value;
                OnPropertyChanged();
                Stream3Resolution_ValueChanged?.Invoke(this);
            }
        }

        private int _stream4ClientMaxBitRate;
        /// <summary>Stream 4 client bit rate limit.</summary>
        public int Stream4ClientMaxBitRate
        {
            get { return _stream4ClientMaxBitRate; }
            set
            {
                if (_stream4ClientMaxBitRate == value)
                {
                    return;
                }
                _stream4ClientMaxBitRate = value;
                OnPropertyChanged();
                Stream4ClientMaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream4ControlPeriod;
        /// <summary>Stream 4 bit rate control period (StreamControlPeriodType).</summary>
        public int Stream4ControlPeriod
        {
            get { return _stream4ControlPeriod; }
            set
            {
                if (_stream4ControlPeriod == value)
                {
                    return;
                }
                _stream4ControlPeriod = value;
                OnPropertyChanged();
                Stream4ControlPeriod_ValueChanged?.Invoke(this);
            }
        }

        private int _stream4MaxBitRate;
        /// <summary>Stream 4 maximum bit rate.</summary>
        public int Stream4MaxBitRate
        {
            get { return _stream4MaxBitRate; }
            set
            {
                if (_stream4MaxBitRate == value)
                {
                    return;
                }
                _stream4MaxBitRate = value;
                OnPropertyChanged();
                Stream4MaxBitRate_ValueChanged?.Invoke(this);
            }
        }

        private int _stream4Resolution;
        /// <summary>Stream 4 resolution ID.</summary>
        public int Stream4Resolution
        {
            get { return _stream4Resolution; }
            set
            {
                if (_stream4Resolution == value)
                {
                    return;
                }
                _stream4Resolution = value;
                OnPropertyChanged();
                Stream4Resolution_ValueChanged?.Invoke(this);
            }
        }

        private int _streamType;
        /// <summary>Stream type.</summary>
        public int StreamType
        {
            get { return _streamType; }
            set
            {
                if (_streamType == value)
                {
                    return;
                }
                _streamType = value;
                OnPropertyChanged();
                StreamType_ValueChanged?.Invoke(this);
            }
        }

        private int _streamingMode1;
        /// <summary>Stream 1 transmission priority.</summary>
        public int StreamingMode1
        {
            get { return _streamingMode1; }
            set
            {
                if (_streamingMode1 == value)
                {
                    return;
                }
                _streamingMode1 = value;
                OnPropertyChanged();
                StreamingMode1_ValueChanged?.Invoke(this);
            }
        }

        private int _streamingMode2;
        /// <summary>Stream 2 transmission priority.</summary>
        public int StreamingMode2
        {
            get { return _streamingMode2; }
            set
            {
                if (_streamingMode2 == value)
                {
                    return;
                }
                _streamingMode2 = value;
                OnPropertyChanged();
                StreamingMode2_ValueChanged?.Invoke(this);
            }
        }

        private int _streamingMode3;
        /// <summary>Stream 3 transmission priority.</summary>
        public int StreamingMode3
        {
            get { return _streamingMode3; }
            set
            {
                if (_streamingMode3 == value)
                {
                    return;
                }
                _streamingMode3 = value;
                OnPropertyChanged();
                StreamingMode3_ValueChanged?.Invoke(this);
            }
        }

        private int _streamingMode4;
        /// <summary>Stream 4 transmission priority.</summary>
        public int StreamingMode4
        {
            get { return _streamingMode4; }
            set
            {
                if (_streamingMode4 == value)
                {
                    return;
                }
                _streamingMode4 = value;
                OnPropertyChanged();
                StreamingMode4_ValueChanged?.Invoke(this);
            }
        }

        private int _superDynamic_WideDynamic;
        /// <summary>Super dynamic / wide dynamic range.</summary>
        public int SuperDynamic_WideDynamic
        {
            get { return _superDynamic_WideDynamic; }
            set
            {
                if (_superDynamic_WideDynamic == value)
                {
                    return;
                }
                _superDynamic_WideDynamic = value;
                OnPropertyChanged();
                SuperDynamic_WideDynamic_ValueChanged?.Invoke(this);
            }
        }

        private int _switchingBlackAndWhite;
        /// <summary>Black and white switching.</summary>
        public int SwitchingBlackAndWhite
        {
            get { return _switchingBlackAndWhite; }
            set
            {
                if (_switchingBlackAndWhite == value)
                {
                    return;
                }
                _switchingBlackAndWhite = value;
                OnPropertyChanged();
                SwitchingBlackAndWhite_ValueChanged?.Invoke(this);
            }
        }

        private int _timeDisp;
        /// <summary>Time shown on the picture (0 off, 1 12h, 2 24h).</summary>
        public int TimeDisp
        {
            get { return _timeDisp; }
            set
            {
                if (_timeDisp == value)
                {
                    return;
                }
                _timeDisp = value;
                OnPropertyChanged();
                TimeDisp_ValueChanged?.Invoke(this);
            }
        }

        private int _vmdAlarm;
        /// <summary>Motion detection alarm.</summary>
        public int VmdAlarm
        {
            get { return _vmdAlarm; }
            set
            {
                if (_vmdAlarm == value)
                {
                    return;
                }
                _vmdAlarm = value;
                OnPropertyChanged();
                VmdAlarm_ValueChanged?.Invoke(this);
            }
        }

        private int _vmdSensitivity;
        /// <summary>Motion detection sensitivity.</summary>
        public int VmdSensitivity
        {
            get { return _vmdSensitivity; }
            set
            {
                if (_vmdSensitivity == value)
                {
                    return;
                }
                _vmdSensitivity = value;
                OnPropertyChanged();
                VmdSensitivity_ValueChanged?.Invoke(this);
            }
        }

        private bool _isChecked;
        /// <summary>Whether the camera is ticked for setting.</summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value)
                {
                    return;
                }
                _isChecked = value;
                OnPropertyChanged();
                Check_ValueChanged?.Invoke(this);
            }
        }

        private int _linkedCamera;
        /// <summary>Node ID of the camera a network microphone is linked to.</summary>
        public int LinkedCamera
        {
            get { return _linkedCamera; }
            set
            {
                if (_linkedCamera == value)
                {
                    return;
                }
                LinkedCamera_PreviewValueChange?.Invoke(this);
                _linkedCamera = value;
                OnPropertyChanged();
                LinkedCamera_ValueChanged?.Invoke(this);
            }
        }

        #endregion

        #region callbacks

        /// <summary>Called after AVTimingCorrection changed.</summary>
        public Action<AdvancedSettingViewModel> AVTimingCorrection_ValueChanged { get; set; }

        /// <summary>Called after AmountOfLightControl changed.</summary>
        public Action<AdvancedSettingViewModel> AmountOfLightControl_ValueChanged { get; set; }

        /// <summary>Called after AudioRecording changed.</summary>
        public Action<AdvancedSettingViewModel> AudioRecording_ValueChanged { get; set; }

        /// <summary>Called after Authentication changed.</summary>
        public Action<AdvancedSettingViewModel> Authentication_ValueChanged { get; set; }

        /// <summary>Called after AutoSlowShutter changed.</summary>
        public Action<AdvancedSettingViewModel> AutoSlowShutter_ValueChanged { get; set; }

        /// <summary>Called after AutoTracking changed.</summary>
        public Action<AdvancedSettingViewModel> AutoTracking_ValueChanged { get; set; }

        /// <summary>Called after BackLightCorrection changed.</summary>
        public Action<AdvancedSettingViewModel> BackLightCorrection_ValueChanged { get; set; }

        /// <summary>Called after Cipher changed.</summary>
        public Action<AdvancedSettingViewModel> Cipher_ValueChanged { get; set; }

        /// <summary>Called after CompressionTechnology changed.</summary>
        public Action<AdvancedSettingViewModel> Compression_ValueChanged { get; set; }

        /// <summary>Called after DarkCorrection changed.</summary>
        public Action<AdvancedSettingViewModel> DarkCorrection_ValueChanged { get; set; }

        /// <summary>Called after FourStreamMode changed.</summary>
        public Action<AdvancedSettingViewModel> ImagePattern_ValueChanged { get; set; }

        /// <summary>Called after ImageQuality changed.</summary>
        public Action<AdvancedSettingViewModel> ImageQuality_ValueChanged { get; set; }

        /// <summary>Called after InstallationMethod changed.</summary>
        public Action<AdvancedSettingViewModel> InstallationMethod_ValueChanged { get; set; }

        /// <summary>Called after InterNetMode changed.</summary>
        public Action<AdvancedSettingViewModel> InternetMode_ValueChanged { get; set; }

        /// <summary>Called after JpegResolution changed.</summary>
        public Action<AdvancedSettingViewModel> JpegResolution_ValueChanged { get; set; }

        /// <summary>Called after Live changed.</summary>
        public Action<AdvancedSettingViewModel> LiveTarget_ValueChanged { get; set; }

        /// <summary>Called after LumpDisp changed.</summary>
        public Action<AdvancedSettingViewModel> LumpDisp_ValueChanged { get; set; }

        /// <summary>Called after MOR changed.</summary>
        public Action<AdvancedSettingViewModel> MOR_ValueChanged { get; set; }

        /// <summary>Called after MORInit changed.</summary>
        public Action<AdvancedSettingViewModel> MORInit_ValueChanged { get; set; }

        /// <summary>Called after MORNormal changed.</summary>
        public Action<AdvancedSettingViewModel> MORNormal_ValueChanged { get; set; }

        /// <summary>Called after MicSensitivity changed.</summary>
        public Action<AdvancedSettingViewModel> MicSensitivity_ValueChanged { get; set; }

        /// <summary>Called after Mikami changed.</summary>
        public Action<AdvancedSettingViewModel> Mikami_ValueChanged { get; set; }

        /// <summary>Called after OsdNameDisp changed.</summary>
        public Action<AdvancedSettingViewModel> OsdNameDisp_ValueChanged { get; set; }

        /// <summary>Called after OsdNameDispPos changed.</summary>
        public Action<AdvancedSettingViewModel> OsdNameDispPos_ValueChanged { get; set; }

        /// <summary>Called after PanTiltFlip changed.</summary>
        public Action<AdvancedSettingViewModel> PanTiltFlip_ValueChanged { get; set; }

        /// <summary>Called after Rate changed.</summary>
        public Action<AdvancedSettingViewModel> Rate_ValueChanged { get; set; }

        /// <summary>Called after RefreshInterval changed.</summary>
        public Action<AdvancedSettingViewModel> RefreshInterval_ValueChanged { get; set; }

        /// <summary>Called after SmartCoding changed.</summary>
        public Action<AdvancedSettingViewModel> SmartCoding_ValueChanged { get; set; }

        /// <summary>Called after SSL changed.</summary>
        public Action<AdvancedSettingViewModel> Ssl_ValueChanged { get; set; }

        /// <summary>Called after Stream1ClientMaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream1ClientMaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream1ControlPeriod changed.</summary>
        public Action<AdvancedSettingViewModel> Stream1ControlPeriod_ValueChanged { get; set; }

        /// <summary>Called after Stream1MaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream1MaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream1Resolution changed.</summary>
        public Action<AdvancedSettingViewModel> Stream1Resolution_ValueChanged { get; set; }

        /// <summary>Called after Stream2ClientMaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream2ClientMaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream2ControlPeriod changed.</summary>
        public Action<AdvancedSettingViewModel> Stream2ControlPeriod_ValueChanged { get; set; }

        /// <summary>Called after Stream2MaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream2MaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream2Resolution changed.</summary>
        public Action<AdvancedSettingViewModel> Stream2Resolution_ValueChanged { get; set; }

        /// <summary>Called after Stream3ClientMaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream3ClientMaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream3ControlPeriod changed.</summary>
        public Action<AdvancedSettingViewModel> Stream3ControlPeriod_ValueChanged { get; set; }

        /// <summary>Called after Stream3MaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream3MaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream3Resolution changed.</summary>
        public Action<AdvancedSettingViewModel> Stream3Resolution_ValueChanged { get; set; }

        /// <summary>Called after Stream4ClientMaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream4ClientMaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream4ControlPeriod changed.</summary>
        public Action<AdvancedSettingViewModel> Stream4ControlPeriod_ValueChanged { get; set; }

        /// <summary>Called after Stream4MaxBitRate changed.</summary>
        public Action<AdvancedSettingViewModel> Stream4MaxBitRate_ValueChanged { get; set; }

        /// <summary>Called after Stream4Resolution changed.</summary>
        public Action<AdvancedSettingViewModel> Stream4Resolution_ValueChanged { get; set; }

        /// <summary>Called after StreamType changed.</summary>
        public Action<AdvancedSettingViewModel> StreamType_ValueChanged { get; set; }

        /// <summary>Called after StreamingMode1 changed.</summary>
        public Action<AdvancedSettingViewModel> StreamingMode1_ValueChanged { get; set; }

        /// <summary>Called after StreamingMode2 changed.</summary>
        public Action<AdvancedSettingViewModel> StreamingMode2_ValueChanged { get; set; }

        /// <summary>Called after StreamingMode3 changed.</summary>
        public Action<AdvancedSettingViewModel> StreamingMode3_ValueChanged { get; set; }

        /// <summary>Called after StreamingMode4 changed.</summary>
        public Action<AdvancedSettingViewModel> StreamingMode4_ValueChanged { get; set; }

        /// <summary>Called after SuperDynamic_WideDynamic changed.</summary>
        public Action<AdvancedSettingViewModel> SuperDynamic_WideDynamic_ValueChanged { get; set; }

        /// <summary>Called after SwitchingBlackAndWhite changed.</summary>
        public Action<AdvancedSettingViewModel> SwitchingBlackAndWhite_ValueChanged { get; set; }

        /// <summary>Called after TimeDisp changed.</summary>
        public Action<AdvancedSettingViewModel> TimeDisp_ValueChanged { get; set; }

        /// <summary>Called after VmdAlarm changed.</summary>
        public Action<AdvancedSettingViewModel> VmdAlarm_ValueChanged { get; set; }

        /// <summary>Called after VmdSensitivity changed.</summary>
        public Action<AdvancedSettingViewModel> VmdSensitivity_ValueChanged { get; set; }

        /// <summary>Called after IsChecked changed.</summary>
        public Action<AdvancedSettingViewModel> Check_ValueChanged { get; set; }

        /// <summary>Called before LinkedCamera changes (LinkedCamera still holds the old value).</summary>
        public Action<AdvancedSettingViewModel> LinkedCamera_PreviewValueChange { get; set; }

        /// <summary>Called after LinkedCamera changed.</summary>
        public Action<AdvancedSettingViewModel> LinkedCamera_ValueChanged { get; set; }

        #endregion

        #region choices

        private DataTable _aVTimingCorrectionItem;
        /// <summary>Choices of AVTimingCorrection (columns Text and Value).</summary>
        public DataTable AVTimingCorrectionItem
        {
            get { return _aVTimingCorrectionItem; }
            set { _aVTimingCorrectionItem = value; OnPropertyChanged(); }
        }

        private DataTable _amountOfLightControlItem;
        /// <summary>Choices of AmountOfLightControl (columns Text and Value).</summary>
        public DataTable AmountOfLightControlItem
        {
            get { return _amountOfLightControlItem; }
            set { _amountOfLightControlItem = value; OnPropertyChanged(); }
        }

        private DataTable _audioRecordingItem;
        /// <summary>Choices of AudioRecording (columns Text and Value).</summary>
        public DataTable AudioRecordingItem
        {
            get { return _audioRecordingItem; }
            set { _audioRecordingItem = value; OnPropertyChanged(); }
        }

        private DataTable _authenticationItem;
        /// <summary>Choices of Authentication (columns Text and Value).</summary>
        public DataTable AuthenticationItem
        {
            get { return _authenticationItem; }
            set { _authenticationItem = value; OnPropertyChanged(); }
        }

        private DataTable _autoSlowShutterItem;
        /// <summary>Choices of AutoSlowShutter (columns Text and Value).</summary>
        public DataTable AutoSlowShutterItem
        {
            get { return _autoSlowShutterItem; }
            set { _autoSlowShutterItem = value; OnPropertyChanged(); }
        }

        private DataTable _autoTrackingItem;
        /// <summary>Choices of AutoTracking (columns Text and Value).</summary>
        public DataTable AutoTrackingItem
        {
            get { return _autoTrackingItem; }
            set { _autoTrackingItem = value; OnPropertyChanged(); }
        }

        private DataTable _backLightCorrectionItem;
        /// <summary>Choices of BackLightCorrection (columns Text and Value).</summary>
        public DataTable BackLightCorrectionItem
        {
            get { return _backLightCorrectionItem; }
            set { _backLightCorrectionItem = value; OnPropertyChanged(); }
        }

        private DataTable _cameraTypeItem;
        /// <summary>Choices of CameraType (columns Text and Value).</summary>
        public DataTable CameraTypeItem
        {
            get { return _cameraTypeItem; }
            set { _cameraTypeItem = value; OnPropertyChanged(); }
        }

        private DataTable _cipherItem;
        /// <summary>Choices of Cipher (columns Text and Value).</summary>
        public DataTable CipherItem
        {
            get { return _cipherItem; }
            set { _cipherItem = value; OnPropertyChanged(); }
        }

        private DataTable _compressionTechnologyItem;
        /// <summary>Choices of CompressionTechnology (columns Text and Value).</summary>
        public DataTable CompressionTechnologyItem
        {
            get { return _compressionTechnologyItem; }
            set { _compressionTechnologyItem = value; OnPropertyChanged(); }
        }

        private DataTable _darkCorrectionItem;
        /// <summary>Choices of DarkCorrection (columns Text and Value).</summary>
        public DataTable DarkCorrectionItem
        {
            get { return _darkCorrectionItem; }
            set { _darkCorrectionItem = value; OnPropertyChanged(); }
        }

        private DataTable _fourStreamModeItem;
        /// <summary>Choices of FourStreamMode (columns Text and Value).</summary>
        public DataTable FourStreamModeItem
        {
            get { return _fourStreamModeItem; }
            set { _fourStreamModeItem = value; OnPropertyChanged(); }
        }

        private DataTable _getJpegImageUpdateSpeedItem;
        /// <summary>Choices of GetJpegImageUpdateSpeed (columns Text and Value).</summary>
        public DataTable GetJpegImageUpdateSpeedItem
        {
            get { return _getJpegImageUpdateSpeedItem; }
            set { _getJpegImageUpdateSpeedItem = value; OnPropertyChanged(); }
        }

        private DataTable _imageQualityItem;
        /// <summary>Choices of ImageQuality (columns Text and Value).</summary>
        public DataTable ImageQualityItem
        {
            get { return _imageQualityItem; }
            set { _imageQualityItem = value; OnPropertyChanged(); }
        }

        private DataTable _imageRotationItem;
        /// <summary>Choices of ImageRotation (columns Text and Value).</summary>
        public DataTable ImageRotationItem
        {
            get { return _imageRotationItem; }
            set { _imageRotationItem = value; OnPropertyChanged(); }
        }

        private DataTable _installationMethodItem;
        /// <summary>Choices of InstallationMethod (columns Text and Value).</summary>
        public DataTable InstallationMethodItem
        {
            get { return _installationMethodItem; }
            set { _installationMethodItem = value; OnPropertyChanged(); }
        }

        private DataTable _interNetModeItem;
        /// <summary>Choices of InterNetMode (columns Text and Value).</summary>
        public DataTable InterNetModeItem
        {
            get { return _interNetModeItem; }
            set { _interNetModeItem = value; OnPropertyChanged(); }
        }

        private DataTable _jpegResolutionItem;
        /// <summary>Choices of JpegResolution (columns Text and Value).</summary>
        public DataTable JpegResolutionItem
        {
            get { return _jpegResolutionItem; }
            set { _jpegResolutionItem = value; OnPropertyChanged(); }
        }

        private DataTable _linkedCameraItem;
        /// <summary>Choices of LinkedCamera (columns Text and Value).</summary>
        public DataTable LinkedCameraItem
        {
            get { return _linkedCameraItem; }
            set { _linkedCameraItem = value; OnPropertyChanged(); }
        }

        private DataTable _liveItem;
        /// <summary>Choices of Live (columns Text and Value).</summary>
        public DataTable LiveItem
        {
            get { return _liveItem; }
            set { _liveItem = value; OnPropertyChanged(); }
        }

        private DataTable _lumpDispItem;
        /// <summary>Choices of LumpDisp (columns Text and Value).</summary>
        public DataTable LumpDispItem
        {
            get { return _lumpDispItem; }
            set { _lumpDispItem = value; OnPropertyChanged(); }
        }

        private DataTable _mORInitItem;
        /// <summary>Choices of MORInit (columns Text and Value).</summary>
        public DataTable MORInitItem
        {
            get { return _mORInitItem; }
            set { _mORInitItem = value; OnPropertyChanged(); }
        }

        private DataTable _mORItem;
        /// <summary>Choices of MOR (columns Text and Value).</summary>
        public DataTable MORItem
        {
            get { return _mORItem; }
            set { _mORItem = value; OnPropertyChanged(); }
        }

        private DataTable _mORNormalItem;
        /// <summary>Choices of MORNormal (columns Text and Value).</summary>
        public DataTable MORNormalItem
        {
            get { return _mORNormalItem; }
            set { _mORNormalItem = value; OnPropertyChanged(); }
        }

        private DataTable _micSensitivityItem;
        /// <summary>Choices of MicSensitivity (columns Text and Value).</summary>
        public DataTable MicSensitivityItem
        {
            get { return _micSensitivityItem; }
            set { _micSensitivityItem = value; OnPropertyChanged(); }
        }

        private DataTable _mikamiItem;
        /// <summary>Choices of Mikami (columns Text and Value).</summary>
        public DataTable MikamiItem
        {
            get { return _mikamiItem; }
            set { _mikamiItem = value; OnPropertyChanged(); }
        }

        private DataTable _osdNameDispItem;
        /// <summary>Choices of OsdNameDisp (columns Text and Value).</summary>
        public DataTable OsdNameDispItem
        {
            get { return _osdNameDispItem; }
            set { _osdNameDispItem = value; OnPropertyChanged(); }
        }

        private DataTable _osdNameDispPosItem;
        /// <summary>Choices of OsdNameDispPos (columns Text and Value).</summary>
        public DataTable OsdNameDispPosItem
        {
            get { return _osdNameDispPosItem; }
            set { _osdNameDispPosItem = value; OnPropertyChanged(); }
        }

        private DataTable _panTiltFlipItem;
        /// <summary>Choices of PanTiltFlip (columns Text and Value).</summary>
        public DataTable PanTiltFlipItem
        {
            get { return _panTiltFlipItem; }
            set { _panTiltFlipItem = value; OnPropertyChanged(); }
        }

        private DataTable _rateItem;
        /// <summary>Choices of Rate (columns Text and Value).</summary>
        public DataTable RateItem
        {
            get { return _rateItem; }
            set { _rateItem = value; OnPropertyChanged(); }
        }

        private DataTable _refreshIntervalItem;
        /// <summary>Choices of RefreshInterval (columns Text and Value).</summary>
        public DataTable RefreshIntervalItem
        {
            get { return _refreshIntervalItem; }
            set { _refreshIntervalItem = value; OnPropertyChanged(); }
        }

        private DataTable _sSLItem;
        /// <summary>Choices of SSL (columns Text and Value).</summary>
        public DataTable SSLItem
        {
            get { return _sSLItem; }
            set { _sSLItem = value; OnPropertyChanged(); }
        }

        private DataTable _smartCodingItem;
        /// <summary>Choices of SmartCoding (columns Text and Value).</summary>
        public DataTable SmartCodingItem
        {
            get { return _smartCodingItem; }
            set { _smartCodingItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream1ClientMaxBitRateItem;
        /// <summary>Choices of Stream1ClientMaxBitRate (columns Text and Value).</summary>
        public DataTable Stream1ClientMaxBitRateItem
        {
            get { return _stream1ClientMaxBitRateItem; }
            set { _stream1ClientMaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream1ControlPeriodItem;
        /// <summary>Choices of Stream1ControlPeriod (columns Text and Value).</summary>
        public DataTable Stream1ControlPeriodItem
        {
            get { return _stream1ControlPeriodItem; }
            set { _stream1ControlPeriodItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream1MaxBitRateItem;
        /// <summary>Choices of Stream1MaxBitRate (columns Text and Value).</summary>
        public DataTable Stream1MaxBitRateItem
        {
            get { return _stream1MaxBitRateItem; }
            set { _stream1MaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream1ResolutionItem;
        /// <summary>Choices of Stream1Resolution (columns Text and Value).</summary>
        public DataTable Stream1ResolutionItem
        {
            get { return _stream1ResolutionItem; }
            set { _stream1ResolutionItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream2ClientMaxBitRateItem;
        /// <summary>Choices of Stream2ClientMaxBitRate (columns Text and Value).</summary>
        public DataTable Stream2ClientMaxBitRateItem
        {
            get { return _stream2ClientMaxBitRateItem; }
            set { _stream2ClientMaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream2ControlPeriodItem;
        /// <summary>Choices of Stream2ControlPeriod (columns Text and Value).</summary>
        public DataTable Stream2ControlPeriodItem
        {
            get { return _stream2ControlPeriodItem; }
            set { _stream2ControlPeriodItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream2MaxBitRateItem;
        /// <summary>Choices of Stream2MaxBitRate (columns Text and Value).</summary>
        public DataTable Stream2MaxBitRateItem
        {
            get { return _stream2MaxBitRateItem; }
            set { _stream2MaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream2ResolutionItem;
        /// <summary>Choices of Stream2Resolution (columns Text and Value).</summary>
        public DataTable Stream2ResolutionItem
        {
            get { return _stream2ResolutionItem; }
            set { _stream2ResolutionItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream3ClientMaxBitRateItem;
        /// <summary>Choices of Stream3ClientMaxBitRate (columns Text and Value).</summary>
        public DataTable Stream3ClientMaxBitRateItem
        {
            get { return _stream3ClientMaxBitRateItem; }
            set { _stream3ClientMaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream3ControlPeriodItem;
        /// <summary>Choices of Stream3ControlPeriod (columns Text and Value).</summary>
        public DataTable Stream3ControlPeriodItem
        {
            get { return _stream3ControlPeriodItem; }
            set { _stream3ControlPeriodItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream3MaxBitRateItem;
        /// <summary>Choices of Stream3MaxBitRate (columns Text and Value).</summary>
        public DataTable Stream3MaxBitRateItem
        {
            get { return _stream3MaxBitRateItem; }
            set { _stream3MaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream3ResolutionItem;
        /// <summary>Choices of Stream3Resolution (columns Text and Value).</summary>
        public DataTable Stream3ResolutionItem
        {
            get { return _stream3ResolutionItem; }
            set { _stream3ResolutionItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream4ClientMaxBitRateItem;
        /// <summary>Choices of Stream4ClientMaxBitRate (columns Text and Value).</summary>
        public DataTable Stream4ClientMaxBitRateItem
        {
            get { return _stream4ClientMaxBitRateItem; }
            set { _stream4ClientMaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream4ControlPeriodItem;
        /// <summary>Choices of Stream4ControlPeriod (columns Text and Value).</summary>
        public DataTable Stream4ControlPeriodItem
        {
            get { return _stream4ControlPeriodItem; }
            set { _stream4ControlPeriodItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream4MaxBitRateItem;
        /// <summary>Choices of Stream4MaxBitRate (columns Text and Value).</summary>
        public DataTable Stream4MaxBitRateItem
        {
            get { return _stream4MaxBitRateItem; }
            set { _stream4MaxBitRateItem = value; OnPropertyChanged(); }
        }

        private DataTable _stream4ResolutionItem;
        /// <summary>Choices of Stream4Resolution (columns Text and Value).</summary>
        public DataTable Stream4ResolutionItem
        {
            get { return _stream4ResolutionItem; }
            set { _stream4ResolutionItem = value; OnPropertyChanged(); }
        }

        private DataTable _streamTypeItem;
        /// <summary>Choices of StreamType (columns Text and Value).</summary>
        public DataTable StreamTypeItem
        {
            get { return _streamTypeItem; }
            set { _streamTypeItem = value; OnPropertyChanged(); }
        }

        private DataTable _streamingMode1Item;
        /// <summary>Choices of StreamingMode1 (columns Text and Value).</summary>
        public DataTable StreamingMode1Item
        {
            get { return _streamingMode1Item; }
            set { _streamingMode1Item = value; OnPropertyChanged(); }
        }

        private DataTable _streamingMode2Item;
        /// <summary>Choices of StreamingMode2 (columns Text and Value).</summary>
        public DataTable StreamingMode2Item
        {
            get { return _streamingMode2Item; }
            set { _streamingMode2Item = value; OnPropertyChanged(); }
        }

        private DataTable _streamingMode3Item;
        /// <summary>Choices of StreamingMode3 (columns Text and Value).</summary>
        public DataTable StreamingMode3Item
        {
            get { return _streamingMode3Item; }
            set { _streamingMode3Item = value; OnPropertyChanged(); }
        }

        private DataTable _streamingMode4Item;
        /// <summary>Choices of StreamingMode4 (columns Text and Value).</summary>
        public DataTable StreamingMode4Item
        {
            get { return _streamingMode4Item; }
            set { _streamingMode4Item = value; OnPropertyChanged(); }
        }

        private DataTable _superDynamic_WideDynamicItem;
        /// <summary>Choices of SuperDynamic_WideDynamic (columns Text and Value).</summary>
        public DataTable SuperDynamic_WideDynamicItem
        {
            get { return _superDynamic_WideDynamicItem; }
            set { _superDynamic_WideDynamicItem = value; OnPropertyChanged(); }
        }

        private DataTable _switchingBlackAndWhiteItem;
        /// <summary>Choices of SwitchingBlackAndWhite (columns Text and Value).</summary>
        public DataTable SwitchingBlackAndWhiteItem
        {
            get { return _switchingBlackAndWhiteItem; }
            set { _switchingBlackAndWhiteItem = value; OnPropertyChanged(); }
        }

        private DataTable _timeDispItem;
        /// <summary>Choices of TimeDisp (columns Text and Value).</summary>
        public DataTable TimeDispItem
        {
            get { return _timeDispItem; }
            set { _timeDispItem = value; OnPropertyChanged(); }
        }

        private DataTable _vmdAlarmItem;
        /// <summary>Choices of VmdAlarm (columns Text and Value).</summary>
        public DataTable VmdAlarmItem
        {
            get { return _vmdAlarmItem; }
            set { _vmdAlarmItem = value; OnPropertyChanged(); }
        }

        private DataTable _vmdSensitivityItem;
        /// <summary>Choices of VmdSensitivity (columns Text and Value).</summary>
        public DataTable VmdSensitivityItem
        {
            get { return _vmdSensitivityItem; }
            set { _vmdSensitivityItem = value; OnPropertyChanged(); }
        }

        private DataTable _zentelixItem;
        /// <summary>Choices of Zentelix (columns Text and Value).</summary>
        public DataTable ZentelixItem
        {
            get { return _zentelixItem; }
            set { _zentelixItem = value; OnPropertyChanged(); }
        }

        #endregion

        #region other values

        private int _authenticationIsEnabled;
        /// <summary>Whether the authentication can be changed (1) or not (0).</summary>
        public int AuthenticationIsEnabled
        {
            get { return _authenticationIsEnabled; }
            set { _authenticationIsEnabled = value; OnPropertyChanged(); }
        }

        private int _cameraType;
        /// <summary>Camera type (PanTiltType).</summary>
        public int CameraType
        {
            get { return _cameraType; }
            set { _cameraType = value; OnPropertyChanged(); }
        }

        private int _ch;
        /// <summary>Channel of the camera.</summary>
        public int Ch
        {
            get { return _ch; }
            set { _ch = value; OnPropertyChanged(); }
        }

        private int _defaultCompressionTechnology;
        /// <summary>Compression chosen when the camera was read.</summary>
        public int DefaultCompressionTechnology
        {
            get { return _defaultCompressionTechnology; }
            set { _defaultCompressionTechnology = value; OnPropertyChanged(); }
        }

        private int _fourStreamModeDefault;
        /// <summary>Image mode when the camera was read.</summary>
        public int FourStreamModeDefault
        {
            get { return _fourStreamModeDefault; }
            set { _fourStreamModeDefault = value; OnPropertyChanged(); }
        }

        private int _imageRotation;
        /// <summary>Picture rotation.</summary>
        public int ImageRotation
        {
            get { return _imageRotation; }
            set { _imageRotation = value; OnPropertyChanged(); }
        }

        private int _liveIsEnabled = 1;
        /// <summary>Whether the live source can be chosen (1) or not (0).</summary>
        public int LiveIsEnabled
        {
            get { return _liveIsEnabled; }
            set { _liveIsEnabled = value; OnPropertyChanged(); }
        }

        private int _portNumber;
        /// <summary>HTTP port of the camera.</summary>
        public int PortNumber
        {
            get { return _portNumber; }
            set { _portNumber = value; OnPropertyChanged(); }
        }

        private int _stream1ResolutionDefault;
        /// <summary>Stream 1 resolution when the camera was read.</summary>
        public int Stream1ResolutionDefault
        {
            get { return _stream1ResolutionDefault; }
            set { _stream1ResolutionDefault = value; OnPropertyChanged(); }
        }

        private int _stream2ResolutionDefault;
        /// <summary>Stream 2 resolution when the camera was read.</summary>
        public int Stream2ResolutionDefault
        {
            get { return _stream2ResolutionDefault; }
            set { _stream2ResolutionDefault = value; OnPropertyChanged(); }
        }

        private int _stream3ResolutionDefault;
        /// <summary>Stream 3 resolution when the camera was read.</summary>
        public int Stream3ResolutionDefault
        {
            get { return _stream3ResolutionDefault; }
            set { _stream3ResolutionDefault = value; OnPropertyChanged(); }
        }

        private int _stream4ResolutionDefault;
        /// <summary>Stream 4 resolution when the camera was read.</summary>
        public int Stream4ResolutionDefault
        {
            get { return _stream4ResolutionDefault; }
            set { _stream4ResolutionDefault = value; OnPropertyChanged(); }
        }

        private int _streamIsEnabled = 1;
        /// <summary>Whether the streams can be set (1) or not (0).</summary>
        public int StreamIsEnabled
        {
            get { return _streamIsEnabled; }
            set { _streamIsEnabled = value; OnPropertyChanged(); }
        }

        private float _getJpegImageUpdateSpeed;
        /// <summary>JPEG refresh interval.</summary>
        public float GetJpegImageUpdateSpeed
        {
            get { return _getJpegImageUpdateSpeed; }
            set { _getJpegImageUpdateSpeed = value; OnPropertyChanged(); }
        }

        private bool _isMaster;
        /// <summary>Whether these are the settings common to all cameras.</summary>
        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; OnPropertyChanged(); }
        }

        private bool _isSupportedCamera = true;
        /// <summary>Whether the recorder supports the camera.</summary>
        public bool IsSupportedCamera
        {
            get { return _isSupportedCamera; }
            set { _isSupportedCamera = value; OnPropertyChanged(); }
        }

        private bool _isOffline;
        /// <summary>Whether the camera is registered offline.</summary>
        public bool IsOffline
        {
            get { return _isOffline; }
            set { _isOffline = value; OnPropertyChanged(); }
        }

        private bool _isVMDArea;
        /// <summary>Whether the camera has motion detection areas.</summary>
        public bool IsVMDArea
        {
            get { return _isVMDArea; }
            set { _isVMDArea = value; OnPropertyChanged(); }
        }

        private bool _isInputErrorIp;
        /// <summary>Whether the IP address entered is wrong.</summary>
        public bool IsInputErrorIp
        {
            get { return _isInputErrorIp; }
            set { _isInputErrorIp = value; OnPropertyChanged(); }
        }

        private bool _isInputErrorPort;
        /// <summary>Whether the port entered is wrong.</summary>
        public bool IsInputErrorPort
        {
            get { return _isInputErrorPort; }
            set { _isInputErrorPort = value; OnPropertyChanged(); }
        }

        private bool _isInputErrorTitle;
        /// <summary>Whether the camera title entered is wrong.</summary>
        public bool IsInputErrorTitle
        {
            get { return _isInputErrorTitle; }
            set { _isInputErrorTitle = value; OnPropertyChanged(); }
        }

        private bool _multiSensorDisabled;
        /// <summary>Whether the settings of a multi-sensor camera are locked.</summary>
        public bool MultiSensorDisabled
        {
            get { return _multiSensorDisabled; }
            set { _multiSensorDisabled = value; OnPropertyChanged(); }
        }

        private bool _vSeriesDisabled;
        /// <summary>Whether the settings of a V series camera are locked.</summary>
        public bool VSeriesDisabled
        {
            get { return _vSeriesDisabled; }
            set { _vSeriesDisabled = value; OnPropertyChanged(); }
        }

        private string _asmCameraTitle;
        /// <summary>Camera name in the program.</summary>
        public string AsmCameraTitle
        {
            get { return _asmCameraTitle; }
            set { _asmCameraTitle = value; OnPropertyChanged(); }
        }

        private string _cameraTitle;
        /// <summary>Camera name on the camera.</summary>
        public string CameraTitle
        {
            get { return _cameraTitle; }
            set { _cameraTitle = value; OnPropertyChanged(); }
        }

        private string _iPAddress;
        /// <summary>IP address of the camera.</summary>
        public string IPAddress
        {
            get { return _iPAddress; }
            set { _iPAddress = value; OnPropertyChanged(); }
        }

        private string _model;
        /// <summary>Model name shown.</summary>
        public string Model
        {
            get { return _model; }
            set { _model = value; OnPropertyChanged(); }
        }

        private string _osdName;
        /// <summary>Camera name shown on the picture.</summary>
        public string OsdName
        {
            get { return _osdName; }
            set { _osdName = value; OnPropertyChanged(); }
        }

        private string _recorderCameraTitle;
        /// <summary>Camera name on the recorder.</summary>
        public string RecorderCameraTitle
        {
            get { return _recorderCameraTitle; }
            set { _recorderCameraTitle = value; OnPropertyChanged(); }
        }

        private string _searchModelName;
        /// <summary>Model name to look up in the camera setting table.</summary>
        public string SearchModelName
        {
            get { return _searchModelName; }
            set { _searchModelName = value; OnPropertyChanged(); }
        }

        private CameraModel _deviceInfo;
        /// <summary>The camera.</summary>
        public CameraModel DeviceInfo
        {
            get { return _deviceInfo; }
            set { _deviceInfo = value; OnPropertyChanged(); }
        }

        private EquipmentSettingDataModel _parentDeviceInfo;
        /// <summary>The device the camera belongs to (the recorder, or the camera itself as equipment).</summary>
        public EquipmentSettingDataModel ParentDeviceInfo
        {
            get { return _parentDeviceInfo; }
            set { _parentDeviceInfo = value; OnPropertyChanged(); }
        }

        private List<string> _orgAddrs = new List<string>();
        /// <summary>Alarm destinations the camera had when it was read.</summary>
        public List<string> OrgAddrs
        {
            get { return _orgAddrs; }
            set { _orgAddrs = value; OnPropertyChanged(); }
        }

        #endregion

        /// <summary>
        /// A copy for another editor: its own choice tables and lists, no callbacks. The device
        /// and the parent node are shared.
        /// </summary>
        public AdvancedSettingViewModel GetCopy()
        {
            AdvancedSettingViewModel copy = (AdvancedSettingViewModel)MemberwiseClone();
            copy.PropertyChanged = null;
            foreach (PropertyInfo property in typeof(AdvancedSettingViewModel).GetProperties())
            {
                if (property.PropertyType == typeof(Action<AdvancedSettingViewModel>))
                {
                    property.SetValue(copy, null);
                }
                else if (property.PropertyType == typeof(DataTable))
                {
                    DataTable table = (DataTable)property.GetValue(this);
                    property.SetValue(copy, table == null ? null : table.Copy());
                }
            }
            copy.OrgAddrs = OrgAddrs == null ? null : new List<string>(OrgAddrs);
            return copy;
        }

        /// <summary>Writes every setting value to the debug log.</summary>
        public void OutputProperties()
        {
            foreach (PropertyInfo property in typeof(AdvancedSettingViewModel).GetProperties())
            {
                Type type = property.PropertyType;
                if (type == typeof(int) || type == typeof(float) || type == typeof(bool) || type == typeof(string))
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, property.Name + " = " + property.GetValue(this));
                }
            }
        }

        /// <summary>The recording settings the database keeps for an offline camera.</summary>
        public AdvancedSettingDataModel GetAdvancedSetting()
        {
            return new AdvancedSettingDataModel
            {
                Resolution = Stream1Resolution,
                Rate = Rate,
                ImageQuality = ImageQuality,
                AudioRecording = AudioRecording,
                SmartCoding = SmartCoding,
                CompressionTechnology = CompressionTechnology
            };
        }

        /// <summary>
        /// A copy of a camera with these settings applied: name, compression, JPEG resolution,
        /// frame rate, stream, live source, image mode, authentication, type, HTTPS, swivel control
        /// and motion object removal; a camera whose node holds these settings as its own (a camera
        /// registered as equipment) also takes its address and port from here.
        /// <paramref name="equipmentType"/> is the kind (EquipmentModel.EquipmentType) of the
        /// equipment the camera is registered with.
        /// </summary>
        public object CreateCameraInfo(CameraModel camera, int equipmentType)
        {
            CameraModel result = (CameraModel)camera.Clone();
            if (!string.IsNullOrEmpty(AsmCameraTitle))
            {
                result.CameraName = AsmCameraTitle;
            }
            result.CompressType = CompressionTechnology;
            result.ResolutionType = JpegResolution;
            result.FrameRate = Rate;
            result.StreamType = StreamType;
            result.GetTarget = Live;
            result.FourStreamMode = FourStreamMode;
            result.Authentication = (HttpConnection.AuthenticationType)Authentication;
            result.PanTiltType = CameraType;
            result.Ssl = SSL;
            result.Mikami = Mikami;
            result.PCMOREnableFlag = MOR == (int)MODModeType.ON;
            result.PCMORInitialLearn = MORInit;
            result.PCMORNormalLearn = MORNormal;
            AdvancedSettingTreeNodeViewModel node = ParentDeviceInfo as AdvancedSettingTreeNodeViewModel;
            if (node != null && node.AdvancedViewModel == this)
            {
                if (!string.IsNullOrEmpty(IPAddress))
                {
                    result.IPAddress = IPAddress;
                }
                if (PortNumber != 0)
                {
                    result.HttpPortNo = PortNumber;
                }
            }
            return result;
        }

        /// <summary>
        /// A copy of an equipment with these settings applied: image mode, authentication and,
        /// for a camera that is its own equipment, address and port.
        /// </summary>
        public object CreateEquipmentInfo(EquipmentModel equipment)
        {
            EquipmentModel result = (EquipmentModel)equipment.Clone();
            result.CameraList = new SortedList<int, CameraModel>(equipment.CameraList ?? new SortedList<int, CameraModel>());
            result.FourStreamMode = FourStreamMode;
            result.Authentication = (HttpConnection.AuthenticationType)Authentication;
            result.AutoTracking = AutoTracking;
            if (!string.IsNullOrEmpty(IPAddress))
            {
                result.IPAddress = IPAddress;
            }
            if (PortNumber != 0)
            {
                result.HttpPortNo = PortNumber;
            }
            return result;
        }

        /// <summary>Raised when a value or a choice table changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
