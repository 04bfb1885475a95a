using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Microsoft.Win32;

namespace Lorvolin.Bus.Asx.FW.Exceptions
{
    /// <summary>
    /// What the program does with failures it cannot go on from: records them, restarts itself
    /// (keeping the logged-on user across the restart) or starts the restart helper of the services.
    /// </summary>
    public sealed class ExceptionManager
    {
        /// <summary>Settings key of the restart helper's file name (beside the program).</summary>
        public const string RST_EXE_KEY = "RstExeName";

        private const string DEFAULT_RST_EXE = "AsmRst.exe";

        /// <summary>Registry key (under HKEY_CURRENT_USER) where the log-on is kept across a restart.</summary>
        internal const string LOGON_REGISTRY_KEY = @"Software\Lorvolin\ASM300AP\LogOn";

        private const string CATEGORY = "ExceptionManager";

        private static readonly Lazy<ExceptionManager> _instance = new Lazy<ExceptionManager>(() => new ExceptionManager());

        private ExceptionManager()
        {
        }

        public static ExceptionManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>Records the exception in the log and throws it on, with its own stack trace.</summary>
        public void ThrowException(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            APLog.Print(CATEGORY, APLog.LogLevel.ERROR, ex.ToString());
            ExceptionDispatchInfo.Capture(ex).Throw();
        }

        /// <summary>Starts the program anew and ends this one.</summary>
        public static void RebootMe()
        {
            string exe = Process.GetCurrentProcess().MainModule.FileName;
            APLog.Print(CATEGORY, APLog.LogLevel.INFO, "RebootMe: " + exe);
            Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false, WorkingDirectory = ConstantManager.GetAssemblyPath() });
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => System.Windows.Application.Current.Shutdown()));
            }
            else
            {
                Environment.Exit(0);
            }
        }

        /// <summary>Starts the restart helper that restarts the services of this PC.</summary>
        public static void KickRstExe()
        {
            string name = ConstantManager.Instance.CheckKey(RST_EXE_KEY) ? ConstantManager.Instance.GetAsString(RST_EXE_KEY) : DEFAULT_RST_EXE;
            string path = Path.Combine(ConstantManager.GetAssemblyPath(), name);
            APLog.Print(CATEGORY, APLog.LogLevel.INFO, "KickRstExe: " + path);
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = false, WorkingDirectory = ConstantManager.GetAssemblyPath() });
        }

        /// <summary>Keeps the logged-on user (name and stored password) for the next start of the program.</summary>
        public static void WriteLogOnInfoToRegistry(string userId)
        {
            LogOnUserInfo user = PermissionController.Instance.LogOnUserInfo;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LOGON_REGISTRY_KEY))
            {
                key.SetValue("UserId", userId ?? string.Empty);
                key.SetValue("Password", user != null && user.UserId == userId ? user.Password ?? string.Empty : string.Empty);
            }
        }

        /// <summary>The log-on kept by WriteLogOnInfoToRegistry, removed as it is read; null when none is kept.</summary>
        internal static LogOnUserInfo TakeLogOnInfoFromRegistry()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LOGON_REGISTRY_KEY))
                {
                    if (key == null)
                    {
                        return null;
                    }
                    string userId = key.GetValue("UserId") as string;
                    string password = key.GetValue("Password") as string;
                    if (string.IsNullOrEmpty(userId))
                    {
                        return null;
                    }
                    return new LogOnUserInfo { UserId = userId, Password = password ?? string.Empty };
                }
            }
            catch (Exception ex)
            {
                APLog.Print(CATEGORY, APLog.LogLevel.WARN, "Kept log-on not readable: " + ex.Message);
                return null;
            }
            finally
            {
                try
                {
                    Registry.CurrentUser.DeleteSubKeyTree(LOGON_REGISTRY_KEY, false);
                }
                catch (Exception)
                {
                    // nothing kept, or the key cannot be removed: the next start finds the same log-on
                }
            }
        }
    }
}
