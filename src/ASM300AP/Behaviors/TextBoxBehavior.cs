/*
 * Attached properties that add behaviors to a TextBox from XAML: select-all on focus, digit-only
 * input, and a value written back when the text becomes empty. Each change callback first detaches
 * its handlers and reattaches them only when the new value is true, so setting the property
 * repeatedly leaves at most one subscription; targets that are not a TextBox are ignored.
 * Digit-only mode combines three hooks: typed text is filtered, Paste is cancelled, and an emptied
 * box is refilled from NumericDefaultOnEmpty, whose current value is read at the moment the box
 * empties.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Behaviors
{
    /// <summary>
    /// テキストボックス向け機能拡張
    /// </summary>
    public class TextBoxBehavior
    {
        #region public static DependencyProperty
        /// <summary>
        /// キーボードフォーカス時に入力文字列を選択状態にする。
        /// </summary>
        public static readonly DependencyProperty SelectAllOnGotFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllOnGotFocus", typeof(bool), typeof(TextBoxBehavior),
                new UIPropertyMetadata(false, SelectAllOnGotFocusChanged));

        /// <summary>
        /// 数値のみ入力を許可する
        /// </summary>
        public static readonly DependencyProperty IsNumericOnlyProperty =
            DependencyProperty.RegisterAttached("IsNumericOnly", typeof(bool), typeof(TextBoxBehavior),
                new UIPropertyMetadata(false, IsNumericOnlyChanged));

        /// <summary>
        /// 数値入力必須項目に対し、未入力状態となった時のデフォルト値を格納する変数
        /// </summary>
        public static readonly DependencyProperty NumericDefaultOnEmptyProperty =
            DependencyProperty.RegisterAttached("NumericDefaultOnEmpty", typeof(int), typeof(TextBoxBehavior),
                new UIPropertyMetadata(0, NumericDefaultOnEmptyChanged));

        #endregion

        #region public static DependencyProperty method
        /// <summary>
        /// キーボードフォーカス時に入力文字列を選択状態にするプロパティの取得
        /// </summary>
        /// <param name="obj">Window</param>
        /// <returns>bool(値)</returns>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static bool GetSelectAllOnGotFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectAllOnGotFocusProperty);
        }

        /// <summary>
        /// キーボードフォーカス時に入力文字列を選択状態にするプロパティの設定
        /// </summary>
        /// <param name="obj">DependencyObject</param>
        /// <param name="value">bool(値)</param>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetSelectAllOnGotFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(SelectAllOnGotFocusProperty, value);
        }
        #endregion

        #region public static SelectAllOnGotFocus method
        /// <summary>
        /// キーボードフォーカス時に入力文字列を選択状態にする。の変更
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="evt">bool(値)</param>
        private static void SelectAllOnGotFocusChanged(DependencyObject sender, DependencyPropertyChangedEventArgs evt)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Unsubscribing first keeps a second true value from adding a duplicate handler and
            // lets a false value remove the existing one.
            textBox.GotFocus -= OnTextBoxGotFocus;
            if ((bool)evt.NewValue)
            {
                textBox.GotFocus += OnTextBoxGotFocus;
            }
        }

        /// <summary>
        /// キーボードフォーカス時に入力文字列の選択状態
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // SelectAll is queued on the dispatcher rather than called directly, so it runs after
            // the current focus handling has finished.
            textBox.Dispatcher.BeginInvoke(new Action(() => { textBox.SelectAll(); }));
        }
        #endregion

        #region public static IsNumericOnly method

        /// <summary>
        /// 数値のみ入力を許可するプロパティの取得
        /// </summary>
        /// <param name="obj">Window</param>
        /// <returns>bool(値)</returns>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static bool GetIsNumericOnly(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericOnlyProperty);
        }

        /// <summary>
        /// 数値のみ入力を許可するプロパティの設定
        /// </summary>
        /// <param name="obj">DependencyObject</param>
        /// <param name="value">bool(値)</param>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetIsNumericOnly(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericOnlyProperty, value);
        }

        /// <summary>
        /// 数値のみ入力を許可するプロパティの変更
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="evt">bool(値)</param>
        private static void IsNumericOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs evt)
        {
            var target = sender as TextBox;

            if (target == null)
            {
                return;
            }

            // IME input is switched off on every change of this property, including a change back
            // to false; nothing here turns it on again.
            InputMethod.SetIsInputMethodEnabled(target, false);

            //数値のみ入力を制限する為のイベント作成
            target.PreviewTextInput -= NumericOnly_TextInput;
            // The same remove-then-add pattern as for focus keeps each of the three hooks
            // subscribed at most once.
            target.TextChanged -= NumericOnly_TextChanged;
            CommandManager.RemovePreviewExecutedHandler(target, NumericOnly_PreviewExecuted);
            if ((bool)evt.NewValue)
            {
                target.PreviewTextInput += NumericOnly_TextInput;
                target.TextChanged += NumericOnly_TextChanged;
                CommandManager.AddPreviewExecutedHandler(target, NumericOnly_PreviewExecuted);
            }
        }

        /// <summary>
        /// 数値のみ入力を許可する
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void NumericOnly_TextInput(object sender, TextCompositionEventArgs e)
        {
            // Input is rejected when the text contains no ASCII digit. The pattern matches
            // anywhere in the text, so a single key '7' is accepted and 'a' is blocked; a new
            // Regex is built on each keystroke.
            e.Handled = !new Regex("[0-9]").IsMatch(e.Text);
        }

        /// <summary>
        /// 数値のみ入力を許可する。の貼り付け禁止
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void NumericOnly_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the Paste command is cancelled; other commands such as Cut, Copy or Undo still
            // run.
            if (e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 数値のみ入力を許可 Model.NumericDefaultOnEmptyの値を初期値として設定
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void NumericOnly_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox target = sender as TextBox;
            if (target == null)
            {
                return;
            }

            // When the user clears the box, the default is written back; e.g. with
            // NumericDefaultOnEmpty 0, deleting '12' leaves '0'. The assignment raises TextChanged
            // again, but the text is then non-empty, so the chain stops there.
            if (string.IsNullOrEmpty(target.Text))
            {
                target.Text = GetNumericDefaultOnEmpty(target).ToString();
            }
        }
        #endregion

        #region public static NumericDefaultOnEmpty method

        /// <summary>
        /// 数値入力必須項目に対し、未入力状態となった時のデフォルト値を格納するプロパティの取得
        /// </summary>
        /// <param name="obj">DependencyObject(値)</param>
        /// <returns>int(値)</returns>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static int GetNumericDefaultOnEmpty(DependencyObject obj)
        {
            return (int)obj.GetValue(NumericDefaultOnEmptyProperty);
        }

        /// <summary>
        /// 数値入力必須項目に対し、未入力状態となった時のデフォルト値を格納するプロパティの設定
        /// </summary>
        /// <param name="obj">DependencyObject(値)</param>
        /// <param name="value">int(値)</param>
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetNumericDefaultOnEmpty(DependencyObject obj, int value)
        {
            obj.SetValue(NumericDefaultOnEmptyProperty, value);
        }

        /// <summary>
        /// 数値入力必須項目に対し、未入力状態となった時のデフォルト値を格納するプロパティの変更
        /// </summary>
        /// <param name="sender">DependencyObject</param>
        /// <param name="evt">int(値)</param>
        private static void NumericDefaultOnEmptyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs evt)
        {
        }
        #endregion
    }
}
