// Stand-in for MahApps.Metro's dialogs: a dialog is a content control that DialogManager lays over a MetroWindow.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro.Controls.Dialogs
{
    public abstract class BaseMetroDialog : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(BaseMetroDialog), new PropertyMetadata(string.Empty));

        protected BaseMetroDialog()
        {
            // Fixed system window background and padding here, where MahApps.Metro takes both from
            // theme styles.
            Background = SystemColors.WindowBrush;
            Padding = new Thickness(24, 12, 24, 12);
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }

    public class CustomDialog : BaseMetroDialog
    {
    }
}
