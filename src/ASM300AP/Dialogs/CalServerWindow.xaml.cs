using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Enters a concurrent-access licence (CAL) server of the CAL settings, or edits one: its address, port,
    /// name, log-on user and password and whether it is reached through the HTTP proxy. The server is only
    /// kept in the list of the CAL settings here; they save it. OK checks the entries: a wrong one is marked.
    /// </summary>
    public partial class CalServerWindow : MetroWindow
    {
        /// <summary>HTTP port of a new server.</summary>
        private const int DEFAULT_PORT_NO = 80;

        /// <summary>The server edited; a new one when the window adds a server.</summary>
        private readonly CalServerSettingViewModel _source;

        private readonly Brush _baseBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;
        private readonly Brush _errorBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

        /// <summary>Creates the window for a new server.</summary>
        public CalServerWindow()
            : this(null)
        {
        }

        /// <summary>Creates the window for the server given.</summary>
        /// <param name="target">the server to edit; null for a new one</param>
        public CalServerWindow(CalServerSettingViewModel target)
        {
            InitializeComponent();
            _source = target ?? new CalServerSettingViewModel { PortNo = DEFAULT_PORT_NO };

            AddressTxt.Text = _source.IpAddress;
            PortNoTxt.Text = _source.PortNo > 0 ? _source.PortNo.ToString(CultureInfo.InvariantCulture) : string.Empty;
            ServerNameTxt.Text = _source.CalServerName;
            UserNameTxt.Text = _source.UserName;
            PasswordTxt.Password = _source.Password;
            ProxySwBtn.IsChecked = _source.IsProxy;
        }

        /// <summary>The server as entered; set when OK is pressed.</summary>
        public CalServerSettingViewModel TargetServer { get; private set; }

        /// <summary>Takes the entries when they are right; marks the wrong ones otherwise.</summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckInput())
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                    MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }

            CalServerSettingViewModel server = _source.GetCopy();
            server.IpAddress = AddressTxt.Text;
            server.PortNo = int.Parse(PortNoTxt.Text, CultureInfo.InvariantCulture);
            server.CalServerName = ServerNameTxt.Text;
            server.UserName = UserNameTxt.Text;
            server.Password = PasswordTxt.Password;
            server.IsProxy = ProxySwBtn.IsChecked;
            server.ViewPassword = new string(PasswordTxt.PasswordChar, PasswordTxt.Password.Length);
            server.IsChecked = false;
            TargetServer = server;

            DialogResult = true;
            Close();
        }

        /// <summary>Checks each entry and marks the wrong ones.</summary>
        /// <returns>true when all entries are right</returns>
        private bool CheckInput()
        {
            var address = new CheckAddress(AddressTxt.Text, 1, 255);
            string withoutZeros = null;
            if (address.eliminateZero(ref withoutZeros))
            {
                AddressTxt.Text = withoutZeros;
            }

            bool ok = Mark(AddressTxt, address.CheckInputData());
            ok &= Mark(PortNoTxt, new CheckHttpPortNo(PortNoTxt.Text, 1, 5).CheckInputData());
            ok &= Mark(ServerNameTxt, new CheckStringName(ServerNameTxt.Text, 0, 32).CheckInputData());
            ok &= Mark(UserNameTxt, new CheckUserId(UserNameTxt.Text, 1, 32).CheckInputData());
            ok &= Mark(PasswordTxt, new CheckDBPassword(PasswordTxt.Password, 1, 32).CheckInputData());
            return ok;
        }

        /// <summary>Shows whether an entry is right by its background.</summary>
        private bool Mark(Control control, bool isRight)
        {
            control.Background = isRight ? _baseBrush : _errorBrush;
            return isRight;
        }
    }
}
