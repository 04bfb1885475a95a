using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The action "external device" of an alarm linkage: the lighting and buzzer patterns of the signal tower
    /// (lblActionTargetIP shows its address, its Tag holds its ID) and, for face-matching alarms, the buzzer
    /// pattern of each matching-score band with the band's threshold.
    /// The values of the combo boxes are whole numbers (patterns, seconds); the thresholds are doubles.
    /// </summary>
    public partial class ExDeviceDisplayPart : UserControl
    {
        /// <summary>Longest lighting and buzzer time offered, in seconds.</summary>
        private const int MAX_TIME = 60;

        /// <summary>Highest threshold offered; the thresholds go in steps of 0.1.</summary>
        private const int MAX_THRESHOLD_TENTHS = 30;

        private readonly double[] _thresholds = { 0.5, 1.0, 1.5, 2.0 };
        private readonly ExDeviceLinkageModel.BuzzerPattern[] _bandBuzzers = new ExDeviceLinkageModel.BuzzerPattern[4];
        private readonly ComboBox[] _thresholdBoxes;
        private readonly ComboBox[] _bandBuzzerBoxes;

        /// <summary>Creates the part: a one-lamp tower, all patterns off, 10 seconds.</summary>
        public ExDeviceDisplayPart()
        {
            InitializeComponent();
            _thresholdBoxes = new[] { cboThreshold1, cboThreshold2, cboThreshold3, cboThreshold4 };
            _bandBuzzerBoxes = new[] { cboBuzzer1, cboBuzzer2, cboBuzzer3, cboBuzzer4 };

            SetLightingPattern(1);
            cboLightingTime.ItemsSource = Seconds();
            cboBuzzer.ItemsSource = BuzzerPatterns();
            cboBuzzerTime.ItemsSource = Seconds();

            var thresholds = new List<Choice>();
            for (int tenths = 1; tenths <= MAX_THRESHOLD_TENTHS; tenths++)
            {
                double value = tenths / 10.0;
                thresholds.Add(new Choice(value.ToString("0.0", CultureInfo.CurrentCulture), value));
            }
            for (int band = 0; band < 4; band++)
            {
                _thresholdBoxes[band].ItemsSource = thresholds;
                _thresholdBoxes[band].SelectedValue = _thresholds[band];
                _bandBuzzerBoxes[band].ItemsSource = BuzzerPatterns();
                _bandBuzzerBoxes[band].SelectedValue = (int)_bandBuzzers[band];
            }

            cboLighting.SelectedValue = (int)ExDeviceLinkageModel.LightingPattern.Off;
            cboLightingTime.SelectedValue = 10;
            cboBuzzer.SelectedValue = (int)ExDeviceLinkageModel.BuzzerPattern.Off;
            cboBuzzerTime.SelectedValue = 10;
        }

        /// <summary>Threshold of the high matching-score band.</summary>
        public double Threshold1
        {
            get { return _thresholds[0]; }
            set { SetThreshold(0, value); }
        }

        /// <summary>Threshold of the middle matching-score band.</summary>
        public double Threshold2
        {
            get { return _thresholds[1]; }
            set { SetThreshold(1, value); }
        }

        /// <summary>Threshold of the low matching-score band.</summary>
        public double Threshold3
        {
            get { return _thresholds[2]; }
            set { SetThreshold(2, value); }
        }

        /// <summary>Threshold of the low-low matching-score band.</summary>
        public double Threshold4
        {
            get { return _thresholds[3]; }
            set { SetThreshold(3, value); }
        }

        /// <summary>Buzzer pattern of the high matching-score band.</summary>
        public ExDeviceLinkageModel.BuzzerPattern B_Time1
        {
            get { return _bandBuzzers[0]; }
            set { SetBandBuzzer(0, value); }
        }

        /// <summary>Buzzer pattern of the middle matching-score band.</summary>
        public ExDeviceLinkageModel.BuzzerPattern B_Time2
        {
            get { return _bandBuzzers[1]; }
            set { SetBandBuzzer(1, value); }
        }

        /// <summary>Buzzer pattern of the low matching-score band.</summary>
        public ExDeviceLinkageModel.BuzzerPattern B_Time3
        {
            get { return _bandBuzzers[2]; }
            set { SetBandBuzzer(2, value); }
        }

        /// <summary>Buzzer pattern of the low-low matching-score band.</summary>
        public ExDeviceLinkageModel.BuzzerPattern B_Time4
        {
            get { return _bandBuzzers[3]; }
            set { SetBandBuzzer(3, value); }
        }

        /// <summary>
        /// Offers the lighting patterns of a tower with the number of lamps given (off and one pattern a lamp);
        /// a chosen pattern the tower doesn't have becomes off.
        /// </summary>
        /// <param name="level">number of lamps</param>
        public void SetLightingPattern(int level)
        {
            object selected = cboLighting.SelectedValue;
            var patterns = new List<Choice> { new Choice("Off", (int)ExDeviceLinkageModel.LightingPattern.Off) };
            for (int pattern = 1; pattern <= level; pattern++)
            {
                patterns.Add(new Choice("Pattern " + pattern.ToString(CultureInfo.CurrentCulture), pattern));
            }
            cboLighting.ItemsSource = patterns;
            cboLighting.SelectedValue = (selected is int && (int)selected <= level) ? selected : (int)ExDeviceLinkageModel.LightingPattern.Off;
        }

        /// <summary>Shows the matching-score bands (face-matching alarms) or hides them.</summary>
        /// <param name="isFaceMatching">whether the alarm is a face-matching alarm</param>
        public void ChangeThresholdDisp(bool isFaceMatching)
        {
            grpThreshold.Visibility = isFaceMatching ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>The buzzer time counts only while a buzzer pattern is chosen.</summary>
        public void cboBuzzer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object pattern = cboBuzzer.SelectedValue;
            cboBuzzerTime.IsEnabled = pattern is int && (int)pattern != (int)ExDeviceLinkageModel.BuzzerPattern.Off;
        }

        private void Threshold_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int band = System.Array.IndexOf(_thresholdBoxes, sender);
            if (band >= 0 && _thresholdBoxes[band].SelectedValue is double)
            {
                _thresholds[band] = (double)_thresholdBoxes[band].SelectedValue;
            }
        }

        private void BuzzerPattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int band = System.Array.IndexOf(_bandBuzzerBoxes, sender);
            if (band >= 0 && _bandBuzzerBoxes[band].SelectedValue is int)
            {
                _bandBuzzers[band] = (ExDeviceLinkageModel.BuzzerPattern)(int)_bandBuzzerBoxes[band].SelectedValue;
            }
        }

        private void SetThreshold(int band, double value)
        {
            _thresholds[band] = value;
            if (_thresholdBoxes != null)
            {
                _thresholdBoxes[band].SelectedValue = System.Math.Round(value, 1);
            }
        }

        private void SetBandBuzzer(int band, ExDeviceLinkageModel.BuzzerPattern value)
        {
            _bandBuzzers[band] = value;
            if (_bandBuzzerBoxes != null)
            {
                _bandBuzzerBoxes[band].SelectedValue = (int)value;
            }
        }

        private static List<Choice> Seconds()
        {
            var seconds = new List<Choice>();
            for (int second = 1; second <= MAX_TIME; second++)
            {
                seconds.Add(new Choice(second.ToString(CultureInfo.CurrentCulture), second));
            }
            return seconds;
        }

        private static List<Choice> BuzzerPatterns()
        {
            var patterns = new List<Choice> { new Choice("Off", (int)ExDeviceLinkageModel.BuzzerPattern.Off) };
            for (int pattern = (int)ExDeviceLinkageModel.BuzzerPattern.Pattern1; pattern <= (int)ExDeviceLinkageModel.BuzzerPattern.Pattern5; pattern++)
            {
                patterns.Add(new Choice("Pattern " + pattern.ToString(CultureInfo.CurrentCulture), pattern));
            }
            return patterns;
        }

        /// <summary>One choice of a combo box: the text shown and the value.</summary>
        private sealed class Choice
        {
            public Choice(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; private set; }

            public object Value { get; private set; }
        }
    }
}
