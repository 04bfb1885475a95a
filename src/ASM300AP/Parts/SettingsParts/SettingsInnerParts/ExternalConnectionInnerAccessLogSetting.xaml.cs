/*
 * Shows the access-log settings, whose behaviour lives in a view model that receives a dialog
 * service built on the application's main window.
 */
#region using
using System.Windows.Controls;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.FW.WPFUtilities.Services;
#endregion

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// ExternalConnectionInnerAccessLogSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ExternalConnectionInnerAccessLogSetting : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalConnectionInnerAccessLogSetting()
        {
            InitializeComponent();
            // The main window is read when this control is constructed.
            DataContext = new ExternalConnectionInnerAccessLogSettingViewModel(new DialogService(Application.Current.MainWindow));
        }
    }
}
