using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.LiveIP;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Starts the live-monitor processes of a tab, embeds their windows and keeps the WCF client that talks to them.
    /// </summary>
    public class LiveIpProcessAssistant : IDisposable
    {
        private const int WAIT_WINDOW_MS = 10000;

        private readonly List<Process> _liveIP = new List<Process>();

        /// <summary>
        /// The WCF client of the tab's live-monitor processes.
        /// </summary>
        public ClientWcfCtrl WcfCtl { get; private set; }

        /// <summary>
        /// The live-monitor processes started for the tab.
        /// </summary>
        public Process[] LiveIP
        {
            get { return _liveIP.ToArray(); }
        }

        /// <summary>
        /// Starts the live-monitor process of a tab inside the given window and connects to it.
        /// </summary>
        /// <param name="parentHandle">Window the live-monitor window is placed in.</param>
        /// <param name="maxScreen">Most screens the tab shows.</param>
        /// <param name="tabName">Name of the tab, shown as the process window title.</param>
        /// <param name="tabGrpId">Tab group id (0: operation, 1-4: live).</param>
        /// <param name="owner">The operation content that receives the notifications.</param>
        /// <param name="reboot">True when the process is started again after it stopped.</param>
        public void CreateLiveIP(IntPtr parentHandle, int maxScreen, string tabName, int tabGrpId, OperationContent owner, bool reboot)
        {
            APLog.Print("LiveIP", APLog.LogLevel.Debug, "CreateLiveIP tab=" + tabName + " group=" + tabGrpId + " reboot=" + reboot);

            if (WcfCtl != null)
            {
                WcfCtl.Close();
                WcfCtl = null;
            }
            KillProcesses();
            List<string> urlList = GetUrlList(tabGrpId);

            string fileName = LiveIpEndpoint.FileName;
            if (!Path.IsPathRooted(fileName))
            {
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            }

            for (int i = 0; i < urlList.Count; i++)
            {
                var info = new ProcessStartInfo(fileName, BuildArguments(urlList[i], parentHandle, tabGrpId, maxScreen, tabName))
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(fileName)
                };
                Process prc = Process.Start(info);
                try
                {
                    prc.WaitForInputIdle(WAIT_WINDOW_MS);
                }
                catch (InvalidOperationException)
                {
                    // a process without a message loop has no input idle state
                }
                Stopwatch watch = Stopwatch.StartNew();
                while (prc.MainWindowHandle == IntPtr.Zero && !prc.HasExited && watch.ElapsedMilliseconds < WAIT_WINDOW_MS)
                {
                    System.Threading.Thread.Sleep(100);
                    prc.Refresh();
                }
                if (prc.MainWindowHandle != IntPtr.Zero && parentHandle != IntPtr.Zero)
                {
                    SetParent(prc.MainWindowHandle, parentHandle);
                }
                _liveIP.Add(prc);
            }

            WcfCtl = new ClientWcfCtrl(tabGrpId, urlList, owner);
        }

        /// <summary>
        /// Endpoint addresses of the live-monitor processes of a tab group (one process a tab; the tab group id is its index).
        /// </summary>
        /// <param name="tabGrpId">Tab group id.</param>
        /// <returns>One address for each process.</returns>
        private static List<string> GetUrlList(int tabGrpId)
        {
            return new List<string> { LiveIpEndpoint.GetAddress(tabGrpId) };
        }

        /// <summary>
        /// Command line of a live-monitor process: its endpoint address first, then the window it is placed in.
        /// </summary>
        private static string BuildArguments(string address, IntPtr parentHandle, int tabGrpId, int maxScreen, string tabName)
        {
            return string.Format(CultureInfo.InvariantCulture, "\"{0}\" /parent:{1} /group:{2} /screens:{3} \"/title:{4}\"",
                address, parentHandle.ToInt64(), tabGrpId, maxScreen, tabName);
        }

        /// <summary>
        /// Moves a live-monitor window out of sight (while its tab is not shown).
        /// </summary>
        /// <param name="handle">Window handle of the process.</param>
        public void HideChildProcess(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                RECT rect;
                GetWindowRect(handle, out rect);
                MoveWindow(handle, -(rect.Right - rect.Left) - 10, -(rect.Bottom - rect.Top) - 10, rect.Right - rect.Left, rect.Bottom - rect.Top, true);
            }
        }

        /// <summary>
        /// Places the live-monitor windows over the image area of the tab.
        /// </summary>
        /// <param name="window">Window of the tab.</param>
        /// <param name="imageArea">Element the images are shown in.</param>
        public void ShowChildProcess(Window window, FrameworkElement imageArea)
        {
            int width;
            int height;
            GetProcessDisplayArea(window, imageArea, out width, out height);
            Point origin = GetProcessDisplayOrigin(window, imageArea);
            // the tab may have moved to another window since the processes started
            IntPtr parent = window != null ? new System.Windows.Interop.WindowInteropHelper(window).Handle : IntPtr.Zero;
            foreach (Process prc in _liveIP)
            {
                if (prc.MainWindowHandle != IntPtr.Zero)
                {
                    if (parent != IntPtr.Zero)
                    {
                        SetParent(prc.MainWindowHandle, parent);
                    }
                    MoveWindow(prc.MainWindowHandle, (int)origin.X, (int)origin.Y, width, height, true);
                }
            }
        }

        /// <summary>
        /// Size in device pixels of the element the live images are shown in.
        /// </summary>
        /// <param name="window">Window holding the element.</param>
        /// <param name="imageArea">The element.</param>
        /// <param name="width">Width in device pixels.</param>
        /// <param name="height">Height in device pixels.</param>
        public static void GetProcessDisplayArea(Window window, FrameworkElement imageArea, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (imageArea == null)
            {
                return;
            }
            Matrix toDevice = Matrix.Identity;
            Size size = new Size(imageArea.ActualWidth, imageArea.ActualHeight);
            if (window != null)
            {
                PresentationSource source = PresentationSource.FromVisual(window);
                if (source != null && source.CompositionTarget != null)
                {
                    toDevice = source.CompositionTarget.TransformToDevice;
                }
                if (imageArea.IsVisible)
                {
                    // the size as drawn in the window, with the window's display scale
                    size = imageArea.TransformToAncestor(window).TransformBounds(new Rect(size)).Size;
                }
            }
            width = (int)Math.Round(size.Width * toDevice.M11);
            height = (int)Math.Round(size.Height * toDevice.M22);
        }

        private static Point GetProcessDisplayOrigin(Window window, FrameworkElement imageArea)
        {
            if (window == null || imageArea == null || !imageArea.IsVisible)
            {
                return new Point(0, 0);
            }
            Point inWindow = imageArea.TransformToAncestor(window).Transform(new Point(0, 0));
            PresentationSource source = PresentationSource.FromVisual(window);
            if (source != null && source.CompositionTarget != null)
            {
                inWindow = source.CompositionTarget.TransformToDevice.Transform(inWindow);
            }
            return inWindow;
        }

        /// <summary>
        /// Ends the live-monitor processes and closes the client.
        /// </summary>
        public void Dispose()
        {
            if (WcfCtl != null)
            {
                WcfCtl.Close();
                WcfCtl = null;
            }
            KillProcesses();
            GC.SuppressFinalize(this);
        }

        private void KillProcesses()
        {
            foreach (Process prc in _liveIP)
            {
                try
                {
                    if (!prc.HasExited)
                    {
                        prc.Kill();
                    }
                }
                catch (InvalidOperationException)
                {
                    // already ended
                }
                prc.Dispose();
            }
            _liveIP.Clear();
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
    }
}
