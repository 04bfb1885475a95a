using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Settings of the PC motion object removal (MOR done by this PC on the recorded pictures),
    /// read from the program's settings (Constant.xml).
    /// </summary>
    public class PCMORComponent
    {
        /// <summary>Frame rate base of the learning rates: the mains frequency of the cameras (values of PcMorFrameRate).</summary>
        public enum PcMorFrameRateType
        {
            _60_Hz = 1,
            _50_Hz = 5,
        }

        /// <summary>Setting key of the frame rate base.</summary>
        public const string FRAME_RATE_KEY = "PCMORFrameRate";

        /// <summary>Setting key of whether the learning rates are set from this program.</summary>
        public const string LEARNING_TIME_KEY = "PCMORLearningTimefromSettingSoftware";

        private static readonly PCMORComponent _instance = new PCMORComponent(ConstantManager.Instance);

        internal PCMORComponent(ConstantManager settings)
        {
            PcMorFrameRate = Read(settings, FRAME_RATE_KEY, (int)PcMorFrameRateType._60_Hz);
            PCMORLearningTimefromSettingSoftware = Read(settings, LEARNING_TIME_KEY, 1);
        }

        /// <summary>The settings of the program.</summary>
        public static PCMORComponent Instance
        {
            get { return _instance; }
        }

        /// <summary>Frame rate base of the learning rates (PcMorFrameRateType; another value offers one fixed rate).</summary>
        public int PcMorFrameRate { get; private set; }

        /// <summary>Whether the learning rates are set from this program (0 no, 1 yes).</summary>
        public int PCMORLearningTimefromSettingSoftware { get; private set; }

        private static int Read(ConstantManager settings, string key, int defaultValue)
        {
            int value;
            return settings.CheckKey(key) && int.TryParse(settings.GetAsString(key).Trim(), out value) ? value : defaultValue;
        }
    }
}
