/*
 * Wraps user32 calls to read a window's screen rectangle, to test whether that rectangle touches
 * any monitor, and to change the rectangle a window returns to when restored. Each method takes a
 * window handle, keeps the native structs private, and returns or takes a System.Drawing
 * Rectangle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Where a window stands on the screens, through the window manager.</summary>
    public static class WindowInfo
    {
        /// <summary>
        /// With this flag MonitorFromRect returns a null handle when the rectangle meets no
        /// monitor, rather than falling back to the nearest one.
        /// </summary>
        private const uint MONITOR_DEFAULTTONULL = 0;

        /// <summary>
        /// Sequential layout keeps the four ints in the order user32 reads them, so the fields must
        /// not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT ptMinPosition;
            public POINT ptMaxPosition;
            public RECT rcNormalPosition;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromRect(ref RECT rect, uint flags);

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement);

        /// <summary>True when the window stands at least partly on one of the screens.</summary>
        public static bool CheckWindowInDisplay(IntPtr handle)
        {
            RECT rect;
            if (!GetWindowRect(handle, out rect))
            {
                // A failed call, such as on an invalid handle, counts as not on any screen.
                return false;
            }
            return MonitorFromRect(ref rect, MONITOR_DEFAULTTONULL) != IntPtr.Zero;
        }

        public static Rectangle GetWindowRectangle(IntPtr handle)
        {
            RECT rect;
            GetWindowRect(handle, out rect);
            // FromLTRB takes edges, so a RECT of 10, 20, 110, 220 gives X 10, Y 20, width 100 and
            // height 200.
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>Sets where the window stands when it is neither maximized nor minimized.</summary>
        public static void SetNormalWindowRectangle(IntPtr handle, Rectangle area)
        {
            // GetWindowPlacement fails unless length holds the struct's size.
            var placement = new WINDOWPLACEMENT { length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
            if (GetWindowPlacement(handle, ref placement))
            {
                // Only the normal rectangle changes, and the read-back showCmd stays the same, so
                // a maximized window stays maximized and uses this area only once restored.
                placement.rcNormalPosition = new RECT { Left = area.Left, Top = area.Top, Right = area.Right, Bottom = area.Bottom };
                SetWindowPlacement(handle, ref placement);
            }
        }
    }
}
