using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// A progress bar window over a window while a long job of the settings or the database runs. The owner
    /// takes no input meanwhile. It may be driven from any thread.
    /// </summary>
    public class ProgressSetting
    {
        /// <summary>Called when the user presses the cancel button.</summary>
        public delegate void DelegateCanceled();

        private Window _window;
        private Window _owner;
        private ProgressBar _bar;
        private Dispatcher _dispatcher;
        private bool _closing;

        /// <summary>Whether the progress window is shown.</summary>
        public bool IsShown
        {
            get { return _window != null; }
        }

        /// <summary>Shows the progress (0 to 100) of the job told by text; with cancel, a cancel button calls it.</summary>
        public void ShowProgressBar(Window owner, string text, DelegateCanceled cancel = null)
        {
            Show(owner, string.Empty, text, false, cancel);
        }

        /// <summary>Shows a moving bar for a job of unknown length (or its progress when indeterminate is false).</summary>
        public void ShowDialogProgressBar(Window owner, string title, string text, bool indeterminate)
        {
            Show(owner, title, text, indeterminate, null);
        }

        /// <summary>Shows the progress in percent.</summary>
        public void ProgressChange(int percent)
        {
            Invoke(() =>
            {
                if (_bar != null)
                {
                    _bar.IsIndeterminate = false;
                    _bar.Value = Math.Max(0, Math.Min(100, percent));
                }
            });
        }

        /// <summary>Closes the progress window and gives the owner its input back.</summary>
        public void CloseProgressBar()
        {
            Invoke(() =>
            {
                if (_window != null)
                {
                    _closing = true;
                    _window.Close();
                    _closing = false;
                    _window = null;
                    _bar = null;
                }
                if (_owner != null)
                {
                    _owner.IsHitTestVisible = true;
                    _owner = null;
                }
            });
        }

        private void Show(Window owner, string title, string text, bool indeterminate, DelegateCanceled cancel)
        {
            CloseProgressBar();
            _dispatcher = owner != null ? owner.Dispatcher : Dispatcher.CurrentDispatcher;
            Invoke(() =>
            {
                _bar = new ProgressBar { Height = 18, Minimum = 0, Maximum = 100, IsIndeterminate = indeterminate };
                var panel = new StackPanel { Margin = new Thickness(16) };
                panel.Children.Add(new TextBlock { Text = text ?? string.Empty, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
                panel.Children.Add(_bar);
                if (cancel != null)
                {
                    var button = new Button { Content = "Cancel", MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
                    button.Click += (sender, e) =>
                    {
                        button.IsEnabled = false;
                        cancel();
                    };
                    panel.Children.Add(button);
                }
                _window = new Window
                {
                    Title = title ?? string.Empty,
                    Content = panel,
                    Width = 420,
                    SizeToContent = SizeToContent.Height,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStyle = WindowStyle.ToolWindow,
                    ShowInTaskbar = false,
                    WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                };
                _window.Closing += (sender, e) => e.Cancel = !_closing;
                if (owner != null && owner.IsLoaded)
                {
                    _window.Owner = owner;
                    _owner = owner;
                    owner.IsHitTestVisible = false;
                }
                _window.Show();
            });
        }

        private void Invoke(Action action)
        {
            Dispatcher dispatcher = _dispatcher ?? Dispatcher.CurrentDispatcher;
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
