using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The program's message box: a message with the buttons of a MessageBoxButton, scaled as its owner,
    /// or a message that stays until the program closes it (ForcedClose), with or without a cancel button.
    /// </summary>
    public partial class ASMMessageBox : Window
    {
        /// <summary>Called when the user presses the cancel button of a waiting message.</summary>
        public delegate void DelegateASMMessageBoxCancelButtonClick();

        private readonly DelegateASMMessageBoxCancelButtonClick _cancelAction;
        private bool _forcedClose;
        private readonly bool _waiting;

        /// <summary>A message with buttons; Result is the button pressed, or defaultResult when the window is closed otherwise.</summary>
        public ASMMessageBox(string message, string title, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
            : this(message, title, button, image, defaultResult, null)
        {
        }

        /// <summary>A message with buttons over the owner, scaled as the owner.</summary>
        public ASMMessageBox(string message, string title, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, Window owner)
        {
            InitializeComponent();
            Result = defaultResult;
            Init(message, title, image, owner);
            switch (button)
            {
                case MessageBoxButton.OK:
                    AddButton("OK", MessageBoxResult.OK, defaultResult, true, true);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton("OK", MessageBoxResult.OK, defaultResult, true, false);
                    AddButton("Cancel", MessageBoxResult.Cancel, defaultResult, false, true);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton("Yes", MessageBoxResult.Yes, defaultResult, true, false);
                    AddButton("No", MessageBoxResult.No, defaultResult, false, true);
                    break;
                case MessageBoxButton.YesNoCancel:
                    AddButton("Yes", MessageBoxResult.Yes, defaultResult, true, false);
                    AddButton("No", MessageBoxResult.No, defaultResult, false, false);
                    AddButton("Cancel", MessageBoxResult.Cancel, defaultResult, false, true);
                    break;
            }
        }

        /// <summary>A message without buttons, shown until the program calls ForcedClose.</summary>
        public ASMMessageBox(string message, string title, Window owner)
        {
            InitializeComponent();
            _waiting = true;
            Result = MessageBoxResult.None;
            Init(message, title, MessageBoxImage.None, owner);
        }

        /// <summary>
        /// A message shown until the program calls ForcedClose, with a cancel button that calls cancelAction
        /// (the program then closes the message when its work has stopped).
        /// </summary>
        public ASMMessageBox(string message, string title, DelegateASMMessageBoxCancelButtonClick cancelAction, Window owner)
        {
            InitializeComponent();
            _waiting = true;
            _cancelAction = cancelAction;
            Result = MessageBoxResult.None;
            Init(message, title, MessageBoxImage.None, owner);
            var cancel = new Button { Content = "Cancel", MinWidth = 80, Margin = new Thickness(4, 0, 0, 0), IsCancel = true };
            cancel.Click += (sender, e) =>
            {
                cancel.IsEnabled = false;
                Result = MessageBoxResult.Cancel;
                _cancelAction?.Invoke();
            };
            ButtonPanel.Children.Add(cancel);
        }

        /// <summary>The button the user pressed.</summary>
        public MessageBoxResult Result { get; private set; }

        /// <summary>Closes the message, also a waiting one.</summary>
        public void ForcedClose()
        {
            Dispatcher.Invoke(() =>
            {
                _forcedClose = true;
                if (IsLoaded || IsVisible)
                {
                    Close();
                }
            });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (_waiting && !_forcedClose)
            {
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
        }

        private void Init(string message, string title, MessageBoxImage image, Window owner)
        {
            MessageText.Text = message;
            Title = title ?? string.Empty;
            SetIcon(image);
            if (owner != null && owner.IsLoaded)
            {
                Owner = owner;
                DataContext = owner.DataContext;
                var model = owner.DataContext as AsmWindowViewModel;
                if (model != null)
                {
                    Width *= model.ScaleX;
                    Height *= model.ScaleY;
                }
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        private void AddButton(string text, MessageBoxResult result, MessageBoxResult defaultResult, bool isDefault, bool isCancel)
        {
            var button = new Button
            {
                Content = text,
                MinWidth = 80,
                Margin = new Thickness(4, 0, 0, 0),
                IsDefault = result == defaultResult || (isDefault && defaultResult == MessageBoxResult.None),
                IsCancel = isCancel,
            };
            button.Click += (sender, e) =>
            {
                Result = result;
                Close();
            };
            ButtonPanel.Children.Add(button);
            if (button.IsDefault)
            {
                Loaded += (sender, e) => button.Focus();
            }
        }

        private void SetIcon(MessageBoxImage image)
        {
            ShowIcon(MessageIcon, image);
        }

        /// <summary>Shows the system icon of a message kind in the image, or hides the image for none.</summary>
        internal static void ShowIcon(System.Windows.Controls.Image target, MessageBoxImage image)
        {
            Icon icon;
            switch (image)
            {
                case MessageBoxImage.Error:
                    icon = SystemIcons.Error;
                    break;
                case MessageBoxImage.Warning:
                    icon = SystemIcons.Warning;
                    break;
                case MessageBoxImage.Question:
                    icon = SystemIcons.Question;
                    break;
                case MessageBoxImage.Information:
                    icon = SystemIcons.Information;
                    break;
                default:
                    target.Visibility = Visibility.Collapsed;
                    return;
            }
            target.Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
