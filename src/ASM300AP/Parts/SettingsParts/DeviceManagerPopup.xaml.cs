/*
 * A WPF popup window whose titles, explanations and setting buttons are set once in the
 * constructor from the product lineup and a registration-only setting. When the window loads,
 * Window_Loaded switches its rendering to software and clears the system-menu bit from its native
 * window style. It then installs WndProc as a message hook on the window's HwndSource. From then
 * on, Alt+Space and Alt+F4 pressed in this popup are not handled by the popup itself. They are
 * reposted to the application's main window as a system-menu request or a close request.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// DeviceManagerPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class DeviceManagerPopup : Window
    {

        #region メンバー

        /// <summary>
        /// デフォルト幅
        /// </summary>
        public const double DEFAULT_WIDTH = 900d;

        /// <summary>
        /// デフォルト高さ
        /// </summary>
        public const double DEFAULT_HEIGHT = 500d;

        /// <summary>
        /// 接続機器確認の切り替え
        /// </summary>
        public enum EX_DEVICE_SETTING
        {
            /// <summary>
            /// 接続機器確認OFF
            /// </summary>
            OFF = 0,

            /// <summary>
            /// 接続機器確認ON
            /// </summary>
            ON = 1
        }

        /// <summary>
        /// 接続機器キー
        /// </summary>
        public const string EX_DEVICE = "ExDevice";

        /// <summary>
        /// ラインナップ判定値
        /// </summary>
        private const int LINEUP_ASM290 = 290;

        /// <summary>
        /// Win32 API 宣言
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// With GWL_STYLE, GetWindowLong and SetWindowLong read and replace the 32-bit style
            /// bits of the native window behind this popup.
            /// </summary>
            [DllImport("user32", EntryPoint = "GetWindowLong")]
            internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

            /// <summary>
            /// SetWindowLong returns the previous value, which Window_Loaded does not use.
            /// </summary>
            [DllImport("user32", EntryPoint = "SetWindowLong")]
            internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwLong);


            #region 【OM1352】システム上で不要な操作となるSPACE+Fキーを無効化する
            /// <summary>
            /// PostMessage関数宣言
            /// </summary>
            [DllImport("user32.dll")]
            public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

            #endregion 【OM1352】システム上で不要な操作となるSPACE+Fキーを無効化する

        }

        /// <summary>
        /// ウィンドウスタイル取得・設定用インデックス
        /// </summary>
        private const int GWL_STYLE = (-16);

        // 【OM1352】システム上で不要な操作となるSPACE+Fキーを無効化する
        /// <summary>
        /// メッセージ定義：
        /// Alt キーを押しながらキーを押したとき
        /// </summary>
        private const Int32 WM_SYSKEYDOWN = 0x0104;  // = 260
        private const Int32 WM_CLOSE = 0x0010;       // ウィンドウを閉じるメッセージ
        private const Int32 WM_SYSTEMMENU = 0x0313;  // システムメニューの表示メッセージ
        /// <summary>
        /// WndProc compares these key codes with the wParam of WM_SYSKEYDOWN, which holds the
        /// virtual-key code of the key pressed together with Alt.
        /// </summary>
        private const Int32 VK_SPACE = 0x20;         // Space 仮想キーコード
        private const Int32 VK_F4 = 0x73;            // F4 仮想キーコード
        /// <summary>
        /// Clearing this style bit removes the title-bar menu box together with its caption
        /// buttons, so the system menu cannot be opened from the popup's title bar.
        /// </summary>
        private const Int32 WS_SYSMENU = 0x00080000; // ウィンドウのタイトルバーにメニューボックスを伴う仕様
        #endregion メンバー

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceManagerPopup()
        {
            // InitializeComponent must run first, because every step below writes to named XAML
            // elements that it creates.
            InitializeComponent();

            // Only a lineup equal to LINEUP_ASM290 takes this branch. It hides the
            // connected-device button and both of its grids and fills the texts from the 0012–0018
            // resource set. Every other lineup keeps those controls visible and uses the 0004–0010
            // set.
            if ((int)ConstantManager.Lineup == LINEUP_ASM290)
            {
                ConnecteddeviceBtn.Visibility = Visibility.Collapsed;
                ConnecteddeviceTitleGrid.Visibility = Visibility.Collapsed;
                ConnecteddeviceGrid.Visibility = Visibility.Collapsed;
                Title_001.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0012;
                Title_002.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0016;
                Title_003.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0017;
                Explain_001.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0013;
                Explain_002.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0014;
                Explain_003.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0015;
                Explain_004.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0018;
            }
            else
            {
                Title_001.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0004;
                Title_002.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0008;
                Title_003.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0009;
                Explain_001.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0005;
                Explain_002.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0006;
                Explain_003.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0007;
                Explain_004.Text = Properties.SettingResource.DEVICE_MANAGER_POPUP_0010;
            }

            // 機器登録のみ許可の場合は簡単設定・通常設定を無効化する
            if (ConstantManager.Instance.GetAsInt("IsOnlyDeviceRegistration") == 1)
            {
                // Only a setting value of exactly 1 grays and disables both buttons. Any other
                // value leaves them enabled with the colors they already have.
                EasySettingBtn.Foreground = new SolidColorBrush(Colors.Gray);
                NormalSettingBtn.Foreground = new SolidColorBrush(Colors.Gray);
                EasySettingBtn.IsEnabled = false;
                NormalSettingBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // The handler works on the sender rather than on this, and it does nothing when the
            // sender is not a Window.
            Window window = sender as Window;
            if (window != null)
            {
                // By the time the window has loaded it has an HwndSource, which gives both the
                // composition target and the point where the message hook is attached.
                HwndSource hWndSource = PresentationSource.FromVisual(window) as HwndSource;
                HwndTarget hTarget = hWndSource.CompositionTarget;
                // RenderMode is assigned only when it differs, so this window always ends up
                // rendering in software only.
                if (hTarget.RenderMode != RenderMode.SoftwareOnly)
                {
                    /* ハードウェアレンダリングの場合はソフトウェアレンダリングに切り替え。 */
                    hTarget.RenderMode = RenderMode.SoftwareOnly;
                }
                // The native handle is needed because the style bits belong to the Win32 window,
                // not to the WPF object.
                IntPtr hWnd = new WindowInteropHelper(window).Handle;
                int exStyle = NativeMethods.GetWindowLong(hWnd, GWL_STYLE);
                // Only the WS_SYSMENU bit is cleared, and every other style bit read back from the
                // window is written unchanged.
                exStyle &= ~(WS_SYSMENU);
                NativeMethods.SetWindowLong(hWnd, GWL_STYLE, exStyle);
                //【OM1352】システム上で不要な操作となるSPACE+Fキーを無効化する
                hWndSource.AddHook(WndProc);
            }
        }
        /// <summary>
        /// 【OM1352】システム上で不要な操作となるSPACE+Fキーを無効化する
        /// メッセージ処理メソッド
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Alt キーを押しながらキーを押したとき
            if (msg == WM_SYSKEYDOWN)
            {

                // LP stays zero unless Alt+Space sets it. It becomes the lParam of WM_SYSTEMMENU,
                // which carries screen coordinates packed with x in the low 16 bits and y in the
                // high 16 bits.
                IntPtr LP = IntPtr.Zero;

                // Only Space and F4 are acted on. Any other Alt combination leaves handled false,
                // so default processing continues.
                switch (wParam.ToInt32())
                {
                    case VK_SPACE:
                        {
                            // The menu request is posted to the main window, so its position is
                            // computed from the main window's state and location, not from this
                            // popup's.
                            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
                            {
                                //最大化された場合、座標を2,17に設定する。
                                LP = (IntPtr)(2 | 17 << 16);
                            }
                            else
                            {
                                //最大化画面場合ではない場合、メニューを表示する座標を指定する。
                                var posX = (int)Application.Current.MainWindow.Left + 8;
                                // Shift binds tighter than OR, so the packing is posX | (posY <<
                                // 16). For example, Left 100 and Top 50 give posX 108 and posY 75,
                                // so LP = 108 + 75 × 65536 = 4915308. The maximized case packs 2
                                // and 17 the same way into 1114114.
                                var posY = (int)Application.Current.MainWindow.Top + 25;
                                LP = (IntPtr)(posX | posY << 16);//座表を指定する。
                            }
                            //システムメニューを表示するメッセージを送信する。
                            NativeMethods.PostMessage(new WindowInteropHelper(Application.Current.MainWindow).Handle, WM_SYSTEMMENU, IntPtr.Zero, LP);
                        }

                        //送信メッセージ処理完了の場合。
                        handled = true;
                        // Because handled is set, the popup does not also run its own Alt+Space
                        // handling. PostMessage only queues the request for the main window and
                        // does not wait for it.
                        break;
                    // Alt+F4 in the popup posts WM_CLOSE to the main window rather than closing
                    // the popup, so closing goes through the main window's own close handling.
                    case VK_F4:
                        {
                            //終了する/閉じるメッセージを送信する。
                            NativeMethods.PostMessage(new WindowInteropHelper(Application.Current.MainWindow).Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);

                            //送信メッセージ処理完了の場合。
                            handled = true;
                        }
                        break;
                }
            }
            // アプリケーションと無関係なメッセージの場合
            return IntPtr.Zero;
        }

    }
}
