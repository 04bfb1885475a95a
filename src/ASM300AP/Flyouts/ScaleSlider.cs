using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// A slider that tells when the user has finished changing its value: after a drag of the thumb, after a
    /// click on the track, after a key.
    /// </summary>
    public class ScaleSlider : Slider
    {
        public static readonly RoutedEvent ValueChangeCompletedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChangeCompleted), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ScaleSlider));

        private bool _dragging;

        /// <summary>Raised when the user has finished changing the value.</summary>
        public event RoutedEventHandler ValueChangeCompleted
        {
            add { AddHandler(ValueChangeCompletedEvent, value); }
            remove { RemoveHandler(ValueChangeCompletedEvent, value); }
        }

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            _dragging = true;
            base.OnThumbDragStarted(e);
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            _dragging = false;
            RaiseCompleted();
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (!_dragging && (Mouse.LeftButton == MouseButtonState.Pressed || IsKeyboardFocusWithin))
            {
                RaiseCompleted();
            }
        }

        private void RaiseCompleted()
        {
            RaiseEvent(new RoutedEventArgs(ValueChangeCompletedEvent, this));
        }
    }
}
