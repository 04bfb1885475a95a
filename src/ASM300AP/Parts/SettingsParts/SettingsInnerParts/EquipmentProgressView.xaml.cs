/*
 * Shows a progress window with a bar value, a message and an optional cancel button that sets
 * IsCanceled and runs a caller-supplied callback. Bar and text updates go through the dispatcher,
 * so worker threads can report progress. The constructor records the XAML design size and scales
 * it by the main view model's ScaleX, and SvDisplaySizeNtyEvent rescales it later from a
 * percentage. The Closing handler blocks the title-bar close, so the window goes away only through
 * the class's own Close, which removes that handler, closes and then focuses Owner.
 */
using MahApps.Metro.Controls;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// EquipmentProgressView.xaml の相互作用ロジック
    /// </summary>
    public partial class EquipmentProgressView : MetroWindow
    {
        /// <summary>
        /// Unscaled design size read from the XAML in the constructor; every rescale starts from
        /// these values.
        /// </summary>
        private int WINDOW_HEIGHT;
        private int WINDOW_WIDTH;
        /// <summary>
        /// キャンセルされたかどうか
        /// </summary>
        public bool IsCanceled { get; private set; }
        /// <summary>
        /// キャンセル時に処理をするデリゲート
        /// </summary>
        private DelegateCanceled _canceled;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EquipmentProgressView(Visibility cancelButtonVisible = Visibility.Collapsed, DelegateCanceled canceled = null)
        {
            // Must run first, because CancelButton and the other controls are created by it.
            InitializeComponent();
            // キャンセルボタンの表示状態を決定
            CancelButton.Visibility = cancelButtonVisible;
            // キャンセルされたかをfalseに初期化
            IsCanceled = false;
            // May be null; the click handler invokes it with a null check.
            _canceled = canceled;

            // Captured before the first AdjustWindowScale call, so later scaling is based on the
            // design size and does not build on an already scaled size.
            WINDOW_HEIGHT = (int)Height;
            WINDOW_WIDTH = (int)Width;

            // The main window is cast directly to MasterWindow; only the DataContext type is
            // checked, and without a matching view model the window keeps its design size.
            AsmWindowViewModel mainViewModel = ((MasterWindow)Application.Current.MainWindow).DataContext as AsmWindowViewModel;
            if (mainViewModel != null)
            {
                this.DataContext = mainViewModel;
                AdjustWindowScale(mainViewModel.ScaleX);
            }
        }
        /// <summary>
        /// 画面表示倍率の設定変更通知を受けて各要素の表示サイズを変更します。
        /// </summary>
        /// <param name="size">画面表示倍率(整数)</param>
        public void SvDisplaySizeNtyEvent(int size)
        {
            // Invoke runs the resize on the UI thread and blocks the notifying thread until it
            // finishes.
            Dispatcher.Invoke(new Action<int>((arg1) =>
            {
                // The setting is a percentage, e.g. 125 becomes 1.25.
                double scale = (double)size / 100;
                AdjustWindowScale(scale);
            }), size);
        }

        /// <summary>
        /// 画面表示倍率にあわせて、ウィンドウ全体のサイズを調整します。
        /// </summary>
        /// <param name="scale">システム設定で設定された表示倍率</param>
        public void AdjustWindowScale(double scale)
        {
            // Minimum and actual size are set equal, so the user cannot shrink below the scaled
            // size; e.g. a 400x200 design at 1.25 gives 500 wide and 250+30=280 high, with the 30
            // added only to the height.
            this.MinWidth = WINDOW_WIDTH * scale;
            this.MinHeight = (WINDOW_HEIGHT * scale) + 30;
            this.Width = WINDOW_WIDTH * scale;
            this.Height = (WINDOW_HEIGHT * scale) + 30;
        }

        #region メンバメソッド

        /// <summary>
        /// 進捗バーを変更する
        /// </summary>
        /// <param name="value">現在の進行具合</param>
        public void ProgressChange(int value)
        {
            // Synchronous dispatch to the UI thread, so progress can be reported from a worker
            // thread.
            progress.Dispatcher.Invoke((Action)(() =>
            {
                progress.Value = value;
            }));
        }

        /// <summary>
        /// テキストボックスを変更する
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        public void ProgressStringChange(string message)
        {
            progress.Dispatcher.Invoke((Action)(() =>
            {
                this.DisplayTextBlock.Text = message;
            }));
        }

        #endregion

        #region メンバイベント
        /// <summary>
        /// EquipmentProgressViewの×ボタンでウィンドウが閉じられないように設定
        /// </summary>
        /// <param name="sender">EquipmentProgressView</param>
        /// <param name="e">引数イベント</param>
        private void ProgressClosing(object sender, CancelEventArgs e)
        {
            //プログレスバーが閉じられたらcancelを返す
            e.Cancel = true;
        }

        /// <summary>
        /// プログレスバーからウィンドウを閉じる
        /// </summary>
        public new void Close()
        {
            //Closingを解除してからプログレスバーを閉じる
            this.Closing -= ProgressClosing;
            // The handler is removed above first; otherwise ProgressClosing would cancel this
            // close too.
            base.Close();

            //閉じた後フォーカスがXML内のOwnerウィンドウと同じところにあたる場合
            //そのWindowにフォーカスを移す。
            this.Owner.Focus();
        }

        #region XAMLイベント
        /// <summary>
        /// Removing before adding keeps exactly one subscription however often visibility toggles,
        /// and re-arms the close block after each show.
        /// </summary>
        private void MetroWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Closingを解除してから改めて登録する
            this.Closing -= ProgressClosing;
            this.Closing += ProgressClosing;
        }

        /// <summary>
        /// キャンセルボタンを押した際に、キャンセルされた事を通知
        /// </summary>
        /// <param name="sender">CancelButton</param>
        /// <param name="e">引数イベント</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // キャンセルボタンの利用欠落を防止
            CancelButton.IsEnabled = false;
            // キャンセルボタンが押されたと設定
            IsCanceled = true;
            // キャンセル時デリゲートを呼び出し
            _canceled?.Invoke();
        }

        #endregion
        #endregion

        /// <summary>
        /// Parameterless callback raised from the cancel button click, on the UI thread.
        /// </summary>
        public delegate void DelegateCanceled();
    }
}
