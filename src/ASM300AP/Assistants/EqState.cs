namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The alarm sound of the equipment. The program plays sounds only in the alarm-link window, which stops
    /// its own; nothing else starts one, so there is nothing to stop here.
    /// </summary>
    public sealed class EqState
    {
        private static readonly EqState _instance = new EqState();

        private EqState()
        {
        }

        public static EqState Instance
        {
            get { return _instance; }
        }

        /// <summary>Stops the alarm sound.</summary>
        public void SoundCancel()
        {
        }
    }
}
