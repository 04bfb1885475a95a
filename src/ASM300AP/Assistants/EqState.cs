using System;
using System.Media;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The sound the program plays for alarms of the equipment, one at a time.
    /// </summary>
    public sealed class EqState
    {
        private static readonly EqState _instance = new EqState();
        private readonly object _lock = new object();
        private SoundPlayer _player;

        private EqState()
        {
        }

        public static EqState Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether an alarm sound is playing.</summary>
        public bool IsPlaying
        {
            get
            {
                lock (_lock)
                {
                    return _player != null;
                }
            }
        }

        /// <summary>Plays the sound file over and over until SoundCancel.</summary>
        public void SoundPlay(string waveFile)
        {
            lock (_lock)
            {
                StopPlayer();
                try
                {
                    _player = new SoundPlayer(waveFile);
                    _player.PlayLooping();
                }
                catch (Exception ex)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Alarm sound not played: " + ex.Message);
                    _player = null;
                }
            }
        }

        /// <summary>Stops the alarm sound.</summary>
        public void SoundCancel()
        {
            lock (_lock)
            {
                StopPlayer();
            }
        }

        private void StopPlayer()
        {
            if (_player != null)
            {
                _player.Stop();
                _player.Dispose();
                _player = null;
            }
        }
    }
}
