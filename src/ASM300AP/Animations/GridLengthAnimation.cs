using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Animations
{
    /// <summary>
    /// Animates a GridLength (the width of a column or the height of a row) in pixels.
    /// </summary>
    public class GridLengthAnimation : AnimationTimeline
    {
        /// <summary>Start value.</summary>
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));

        /// <summary>End value.</summary>
        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));

        /// <summary>Easing of the progress.</summary>
        public static readonly DependencyProperty EasingFunctionProperty =
            DependencyProperty.Register("EasingFunction", typeof(IEasingFunction), typeof(GridLengthAnimation));

        /// <summary>Start value.</summary>
        public GridLength From
        {
            get { return (GridLength)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        /// <summary>End value.</summary>
        public GridLength To
        {
            get { return (GridLength)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        /// <summary>Easing of the progress.</summary>
        public IEasingFunction EasingFunction
        {
            get { return (IEasingFunction)GetValue(EasingFunctionProperty); }
            set { SetValue(EasingFunctionProperty, value); }
        }

        /// <summary>The animated type.</summary>
        public override Type TargetPropertyType
        {
            get { return typeof(GridLength); }
        }

        /// <summary>Creates an empty animation.</summary>
        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        /// <summary>
        /// The value at the clock's progress; a star length animates towards its end in pixels and lands on the star value.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double progress = animationClock.CurrentProgress ?? 0.0;
            if (EasingFunction != null)
            {
                progress = EasingFunction.Ease(progress);
            }
            if (progress >= 1.0)
            {
                return To;
            }
            double from = From.Value;
            double to = To.Value;
            if (To.IsStar && !From.IsStar)
            {
                return new GridLength(from, GridUnitType.Pixel);
            }
            return new GridLength(from + (to - from) * progress, From.IsStar ? GridUnitType.Star : GridUnitType.Pixel);
        }
    }
}
