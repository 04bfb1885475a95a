using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.WPFUtilities.Services;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The external connection page: whether other systems may connect to the program over HTTP, with SSL,
    /// port, user authentication and close permission (ExternalConnectionInnerExternalConnectionSettingViewModel).
    /// The password boxes hand their passwords to the view model.
    /// </summary>
    public partial class ExternalConnectionInnerExternalConnectionSetting : UserControl
    {
        private readonly ExternalConnectionInnerExternalConnectionSettingViewModel _viewModel;

        /// <summary>Creates the page with the setting of the database.</summary>
        public ExternalConnectionInnerExternalConnectionSetting()
        {
            InitializeComponent();
            _viewModel = new ExternalConnectionInnerExternalConnectionSettingViewModel(new DialogService(Application.Current.MainWindow));
            PasswordBox.Password = _viewModel.Password;
            CheckPasswordBox.Password = _viewModel.CheckPassword;
            DataContext = _viewModel;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }
            if (sender == PasswordBox)
            {
                _viewModel.Password = PasswordBox.Password;
            }
            else
            {
                _viewModel.CheckPassword = CheckPasswordBox.Password;
            }
        }
    }
}
