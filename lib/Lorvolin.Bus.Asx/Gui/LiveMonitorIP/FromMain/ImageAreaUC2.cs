using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.LogicMain;

namespace Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain
{
    /// <summary>
    /// Image area hosted in a window of the program itself (the reporting window plays one recorded
    /// camera in it). It keeps the cameras of its areas, the display settings it is given and the
    /// playback clock: the play time runs from the time playback started at, forward or backward,
    /// at the speed of the playback operation, and stands still while paused. It decodes no video:
    /// it draws the outline of the area in the outline colour.
    /// </summary>
    public class ImageAreaUC2 : UserControl
    {
        /// <summary>Speed of fast playback, forward or backward.</summary>
        public const double FAST_SPEED = 4.0;

        /// <summary>Time one frame step moves the play time by.</summary>
        public static readonly TimeSpan FRAME_TIME = TimeSpan.FromMilliseconds(1000.0 / 30.0);

        private readonly Dictionary<int, ImageInfo> _areas = new Dictionary<int, ImageInfo>();
        private readonly Dictionary<int, ElectronicZoomType> _zooms = new Dictionary<int, ElectronicZoomType>();
        private readonly Stopwatch _clock = new Stopwatch();
        private DateTime _baseGmt;
        private int _timeZone;
        private bool _summertime;
        private double _speed;
        private bool _paused;
        private bool _started;
        private uint _colorOutLine = 0xFF5F5F5Fu;

        /// <summary>
        /// Layout of the image area.
        /// </summary>
        public enum AreaModeType
        {
            /// <summary>One area showing one camera.</summary>
            OnlyOneImageMode
        }

        /// <summary>
        /// Playback state of the image area.
        /// </summary>
        public enum PlayStateType
        {
            /// <summary>Nothing is being played.</summary>
            None,

            /// <summary>Playing, forward or backward.</summary>
            Play,

            /// <summary>Paused.</summary>
            Pause
        }

        /// <summary>
        /// Electronic zoom factor of an area.
        /// </summary>
        public enum ElectronicZoomType
        {
            /// <summary>No zoom.</summary>
            E1,

            /// <summary>Twice.</summary>
            E2,

            /// <summary>Four times.</summary>
            E4
        }

        /// <summary>
        /// What is shown with the image of an area besides the camera.
        /// </summary>
        public struct AdditionImageInfo
        {
            /// <summary>Alarm message shown with the image.</summary>
            public string alarmMessage;
        }

        /// <summary>
        /// The camera an area shows.
        /// </summary>
        public struct ImageInfo
        {
            /// <summary>Equipment identifier (0: none).</summary>
            public int equipmentID;

            /// <summary>Equipment name.</summary>
            public string equipmentName;

            /// <summary>Equipment type (DBEquipmentType).</summary>
            public int equipmentType;

            /// <summary>Camera identifier (0: none).</summary>
            public int cameraID;

            /// <summary>Camera channel.</summary>
            public int cameraCH;

            /// <summary>Camera name.</summary>
            public string cameraName;

            /// <summary>Image type ("NW").</summary>
            public string type;

            /// <summary>Icon type of the equipment.</summary>
            public string iconType;

            /// <summary>Image source of the camera.</summary>
            public int getTarget;

            /// <summary>What is shown with the image.</summary>
            public AdditionImageInfo additionImageInfo;
        }

        public ImageAreaUC2()
        {
            BackColor = Color.Black;
            DoubleBuffered = true;
        }

        #region Settings

        /// <summary>Layout of the image area.</summary>
        public AreaModeType AreaMode { get; set; }

        /// <summary>Image display method (registry setting).</summary>
        public int ImageDisplayMethod { get; set; }

        /// <summary>Whether fast playback is smooth (registry setting).</summary>
        public bool SmoothFastPlayModeReg { get; set; }

        /// <summary>Fisheye distortion correction mode (registry setting).</summary>
        public int FishEyeDecodeMode { get; set; }

        /// <summary>The program the control runs in.</summary>
        public AsLogicMain.AppType Monitor { get; set; }

        /// <summary>Whether the areas run a sequence.</summary>
        public bool Sequence { get; set; }

        /// <summary>Volume.</summary>
        public int Volume { get; set; }

        /// <summary>Mute (1: muted).</summary>
        public int Mute { get; set; }

        /// <summary>Date format of the time shown.</summary>
        public AsDateFormat DateFormat { get; set; }

        /// <summary>Time notation of the time shown (0: 24-hour, 1: 12-hour).</summary>
        public int TimeNotation { get; set; }

        /// <summary>Whether AVMD frames are shown (0: hidden).</summary>
        public int AvmdFrameValid { get; set; }

        /// <summary>AVMD area mode.</summary>
        public int AvmdAreaMode { get; set; }

        /// <summary>AVMD frame colour before detection.</summary>
        public int AvmdFrameColorBefore { get; set; }

        /// <summary>AVMD frame colour after detection.</summary>
        public int AvmdFrameColorAfter { get; set; }

        /// <summary>AVMD frame size.</summary>
        public int AvmdFrameSize { get; set; }

        /// <summary>Category of the AVMD frame configuration identifiers.</summary>
        public int AvmdFrameConfigIdCategory { get; set; }

        /// <summary>Whether AVMD trace lines are shown (0: hidden).</summary>
        public int TraceLineValid { get; set; }

        /// <summary>AVMD trace line colour.</summary>
        public int AvmdTraceLineColor { get; set; }

        /// <summary>AVMD trace line size.</summary>
        public int AvmdTraceLineSize { get; set; }

        /// <summary>Seconds an AVMD trace line stays.</summary>
        public int TraceLineTime { get; set; }

        /// <summary>Colour (ARGB) of the outline of the area.</summary>
        public uint ColorOutLine
        {
            get { return _colorOutLine; }
            set { _colorOutLine = value; }
        }

        #endregion

        #region Areas

        /// <summary>The selected area.</summary>
        public int SelectPositon { get; set; }

        /// <summary>The camera of the selected area.</summary>
        public ImageInfo SelectAreaInfo
        {
            get
            {
                ImageInfo info;
                _areas.TryGetValue(SelectPositon, out info);
                return info;
            }
        }

        /// <summary>The cameras the areas show.</summary>
        public List<ImageInfo> DisplayedImageInfoInfo
        {
            get { return _areas.OrderBy(a => a.Key).Select(a => a.Value).Where(i => i.cameraID != 0).ToList(); }
        }

        /// <summary>
        /// Empties the areas and stops playback.
        /// </summary>
        public void Clear()
        {
            _areas.Clear();
            _zooms.Clear();
            StopClock();
            Invalidate();
        }

        /// <summary>
        /// Sets the electronic zoom of an area.
        /// </summary>
        public void OperatesCameraElectronicZoom(int position, ElectronicZoomType zoom)
        {
            _zooms[position] = zoom;
            Invalidate();
        }

        /// <summary>
        /// The decoded image of an area, for printing; null while no decoded image is there (this
        /// control decodes none).
        /// </summary>
        public VideoImage GetVideoDecodeImage(int position)
        {
            return null;
        }

        #endregion

        #region Playback

        /// <summary>Playback state.</summary>
        public PlayStateType PlayState
        {
            get
            {
                if (!_started)
                {
                    return PlayStateType.None;
                }
                return _paused ? PlayStateType.Pause : PlayStateType.Play;
            }
        }

        /// <summary>The current play time.</summary>
        public AsDateTime Playtime
        {
            get { return new AsDateTime(CurrentGmt(), _timeZone, _summertime); }
        }

        /// <summary>
        /// Shows one camera in an area and plays its recording forward from <paramref name="playTime"/>.
        /// </summary>
        public void StartPlaySingularImage(ImageInfo imageInfo, AsDateTime playTime, SdSearchStatus sdSearchStatus, int position)
        {
            _areas[position] = imageInfo;
            _baseGmt = playTime.Gmt;
            _timeZone = playTime.TimeZone;
            _summertime = playTime.Summertime;
            _started = true;
            _paused = false;
            _speed = 1.0;
            _clock.Restart();
            Invalidate();
        }

        /// <summary>Plays forward at normal speed.</summary>
        public void StartPlay()
        {
            Run(1.0);
        }

        /// <summary>Plays forward fast.</summary>
        public void FastPlay()
        {
            Run(FAST_SPEED);
        }

        /// <summary>Plays backward at normal speed.</summary>
        public void BackPlay()
        {
            Run(-1.0);
        }

        /// <summary>Plays backward fast.</summary>
        public void BackFastPlay()
        {
            Run(-FAST_SPEED);
        }

        /// <summary>Moves one frame forward and pauses.</summary>
        public void FramePlay()
        {
            Step(FRAME_TIME);
        }

        /// <summary>Moves one frame backward and pauses.</summary>
        public void BackFramePlay()
        {
            Step(-FRAME_TIME);
        }

        /// <summary>
        /// Pauses playback, or resumes it in the same direction and speed when paused.
        /// </summary>
        public void Pause()
        {
            if (!_started)
            {
                return;
            }
            _baseGmt = CurrentGmt();
            _clock.Restart();
            _paused = !_paused;
        }

        /// <summary>
        /// Stops playback of all areas.
        /// </summary>
        public void StopAllArea()
        {
            StopClock();
            Invalidate();
        }

        #endregion

        /// <summary>
        /// Draws the outline of the area in the outline colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(Color.FromArgb(unchecked((int)_colorOutLine)), 2f))
            {
                e.Graphics.DrawRectangle(pen, 1, 1, Math.Max(0, ClientSize.Width - 2), Math.Max(0, ClientSize.Height - 2));
            }
        }

        private DateTime CurrentGmt()
        {
            if (!_started || _paused)
            {
                return _baseGmt;
            }
            return _baseGmt.AddTicks((long)(_clock.Elapsed.Ticks * _speed));
        }

        private void Run(double speed)
        {
            if (!_started)
            {
                return;
            }
            _baseGmt = CurrentGmt();
            _clock.Restart();
            _speed = speed;
            _paused = false;
        }

        private void Step(TimeSpan frame)
        {
            if (!_started)
            {
                return;
            }
            _baseGmt = CurrentGmt().Add(frame);
            _clock.Restart();
            _paused = true;
        }

        private void StopClock()
        {
            _started = false;
            _paused = false;
            _speed = 0.0;
            _clock.Reset();
        }
    }
}
