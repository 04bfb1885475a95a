using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// A command an outside system sent to the program over HTTP, with its parameters.
    /// </summary>
    public class HttpCommandEventArgs : EventArgs
    {
        /// <summary>Creates empty command data.</summary>
        public HttpCommandEventArgs()
        {
            this.PosInfo = new List<PosInfo>();
            this.AlarmFrame = new List<AlarmFrameInfo>();
        }

        /// <summary>The command.</summary>
        public HttpCommandType CommandType { get; set; }

        /// <summary>Screen positions and the cameras shown there.</summary>
        public List<PosInfo> PosInfo { get; private set; }

        /// <summary>Screen layout asked for (number of screens of the layout).</summary>
        public int JudgeScreenType { get; set; }

        /// <summary>Number of screens the camera positions fill.</summary>
        public int ScreenCount { get; set; }

        /// <summary>External group number.</summary>
        public int GroupNo { get; set; }

        /// <summary>External sequence number.</summary>
        public int SequenceNo { get; set; }

        /// <summary>Sequence switching interval in seconds; 0 takes the set one.</summary>
        public int SequenceInterval { get; set; }

        /// <summary>Alarm frames to show.</summary>
        public List<AlarmFrameInfo> AlarmFrame { get; private set; }

        /// <summary>Date and time to play from.</summary>
        public DateTime PlayDateTime { get; set; }

        /// <summary>Alarm dialog to show.</summary>
        public AlarmControlDataModel AlmCtlDataModel { get; set; }
    }
}
