/*
 * Repositions a WPF window to the screen origin when its current position does not fall on any
 * connected monitor, and reads a visual's device DPI scale. AdjustWindowLocation needs the window
 * to already have an HwndSource. For a window in the normal state it asks WindowInfo whether the
 * handle lies on a display. For any other state it tests the supplied lastPos against every screen
 * instead.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static class AdjustWindowLocationAssistant
    {
        /// <summary>
        /// オーナーウィンドウでどのモニターにどの位置に表示されていたかによって、小ウィンドウのデフォルト表示位置を調整する。
        /// </summary>
        /// <param name="window">位置を調整する対象のウィンドウ</param>
        /// <param name="lastPos">最大化されている場合に判定に使用する座標点</param>
        public static void AdjustWindowLocation(Window window, Point lastPos)
        {
            /*
             * （背景）
             * デフォルトで小ウィンドウを表示する位置はユーザPCの正しく構成されているモニタ群から選択することを想定している。
             * もし、親ウィンドウが退避していたモニタ環境やモニター位置情報が容易に外部から指定できないPCを使用している場合に、
             * デフォルトで小ウィンドウを表示すると、退避していたモニタ環境の大きさより更に広いモニタ環境の場合には
             * 小ウィンドウが表示さるにもかかわらず本来存在しない座標に小ウィンドウが表示されてしまうため、
             * それに備えて指定座標がモニタ環境に存在するかを判定する。
             * 存在した場合にはそのままその位置に小ウィンドウを表示し、存在しない場合にはモニタ原点(=左上)に小ウィンドウを表示する。
             */

            // このウィンドウが表示されているウィンドウ構成を取得する
            HwndSource thisWindowHwndSource = PresentationSource.FromVisual(window) as HwndSource;
            // The window is not yet connected to a presentation source, for example before it has
            // a handle, so there is nothing to measure and the position is left as it is.
            if (thisWindowHwndSource == null)
            {
                return;
            }

            // このウィンドウがどのモニターに表示されていたかを判定する。表示されていなかったら小ウィンドウをデフォルト(0,0)に設定し直す
            bool bExistLocation = false;
            if (window.WindowState == WindowState.Normal)
            {
                bExistLocation = WindowInfo.CheckWindowInDisplay(thisWindowHwndSource.Handle);
            }
            else
            {
                foreach (var screen in Screen.AllScreens)
                {
                    // A point counts as on a screen when it lies between the screen's top-left
                    // corner and that corner plus the working-area size, edges included; e.g.
                    // bounds at (1920,0) with a 1920x1040 working area accept X 1920..3840 and Y
                    // 0..1040.
                    if (screen.Bounds.X <= lastPos.X && screen.Bounds.Y <= lastPos.Y
                        && screen.Bounds.X + screen.WorkingArea.Width >= lastPos.X && screen.Bounds.Y + screen.WorkingArea.Height >= lastPos.Y)
                    {
                        bExistLocation = true;
                        break;
                    }
                }
            }
            if (!bExistLocation)
            {
                //ユーザPCのウィンドウが現在有効なウィンドウの座標からどれくらいずれているか確認する
                System.Drawing.Rectangle rect = WindowInfo.GetWindowRectangle(thisWindowHwndSource.Handle);
                // The gap between the native window rectangle and the WPF Top/Left is kept only
                // when it is under 20 in absolute value; e.g. rect.Top 108 and Top 100 give 8, so
                // Top becomes -8, while a gap of 25 is dropped and Top becomes 0.
                int moveTop = rect.Top - (int)window.Top;
                int moveLeft = rect.Left - (int)window.Left;

                if (Math.Abs(moveTop) >= 20)
                {
                    moveTop = 0;
                }
                if (Math.Abs(moveLeft) >= 20)
                {
                    moveLeft = 0;
                }

                //微ずれで済まされない場合はモニター原点に設定しなおす
                window.Top = 0 - moveTop;
                window.Left = 0 - moveLeft;
            }
        }
        /// <summary>
        /// Returns the horizontal and vertical device scale factors from the composition target's
        /// TransformToDevice, such as 1.5 on a 150% display, or (1,1) when the visual has no source
        /// or composition target.
        /// </summary>
        public static Point GetDpiScale(this Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);
            if (source != null
                && source.CompositionTarget != null)
            {
                return new Point(
                    source.CompositionTarget.TransformToDevice.M11,
                    source.CompositionTarget.TransformToDevice.M22);
            }
            return new Point(1.0, 1.0);
        }
    }
}
