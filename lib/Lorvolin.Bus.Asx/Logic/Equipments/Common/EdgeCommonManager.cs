using System;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Builds the messages that drive the playback of a camera's SD memory card recording in the live monitor.
    /// </summary>
    public class EdgeCommonManager
    {
        /// <summary>Playback control of an SD memory card recording.</summary>
        public enum CameraSDPalyModeType
        {
            STOP = 0,
            NORMAL_PLAY = 1,
        }

        private static readonly EdgeCommonManager _instance = new EdgeCommonManager();

        /// <summary>The one manager.</summary>
        public static EdgeCommonManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The message that plays (or stops) the SD recording shown in an area.</summary>
        /// <param name="area">Area of the image.</param>
        /// <param name="mode">Play or stop.</param>
        /// <param name="directStep">Play speed step (1 to 5).</param>
        /// <param name="sdSlot">SD slot, or -1 for the slot being played.</param>
        /// <param name="playTime">Time to play from, or null to go on from where it is.</param>
        public SvEdgeRecordingCtlNtyData GetCameraSDPlayControlMessage2(int area, CameraSDPalyModeType mode, int directStep, int sdSlot, DateTime? playTime)
        {
            return new SvEdgeRecordingCtlNtyData
            {
                areaNo = area,
                ctrlType = (int)mode,
                directStep = mode == CameraSDPalyModeType.STOP ? 0 : Math.Max(1, Math.Min(5, directStep)),
            };
        }
    }
}
