using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Shows the camera groups of a sequence one after the other at its interval, until paused or stopped.
    /// </summary>
    public class SequenceTimer : DispatcherTimer
    {
        private readonly IList<CameraGroupModel> _groups;
        private readonly Action<CameraGroupModel> _showGroup;
        private int _index = -1;

        /// <summary>
        /// Creates the timer of a sequence.
        /// </summary>
        /// <param name="groups">The camera groups of the sequence, in order.</param>
        /// <param name="intervalSeconds">Seconds each group is shown.</param>
        /// <param name="showGroup">Shows a group.</param>
        public SequenceTimer(IList<CameraGroupModel> groups, int intervalSeconds, Action<CameraGroupModel> showGroup)
        {
            _groups = groups ?? new List<CameraGroupModel>();
            _showGroup = showGroup;
            Interval = TimeSpan.FromSeconds(Math.Max(1, intervalSeconds));
            Tick += (s, e) =>
            {
                if (!IsPause)
                {
                    ShowNextGroup(true);
                }
            };
        }

        /// <summary>
        /// While true, the groups do not change.
        /// </summary>
        public bool IsPause { get; set; }

        /// <summary>
        /// True when the next group shown is the first one of the sequence.
        /// </summary>
        public bool FirstSequenceStart { get; set; }

        /// <summary>
        /// Shows the next group of the sequence (after the last one comes the first), or the current one again.
        /// </summary>
        /// <param name="advance">True to go to the next group.</param>
        public void ShowNextGroup(bool advance)
        {
            if (_groups.Count == 0)
            {
                return;
            }
            if (FirstSequenceStart || _index < 0)
            {
                _index = 0;
                FirstSequenceStart = false;
            }
            else if (advance)
            {
                _index = (_index + 1) % _groups.Count;
            }
            if (_showGroup != null)
            {
                _showGroup(_groups[_index]);
            }
        }
    }
}
