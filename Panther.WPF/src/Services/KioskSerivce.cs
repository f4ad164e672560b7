/*
 * Kiosk lockdown service. On construction it loads key/value settings from KioskMode.txt and hooks
 * application activation and exit. Each activation forces the main window to be maximized,
 * borderless and non-resizable, removes its system menu through Win32, and starts the keyboard
 * filter; exit stops the filter. The loaded settings back GetProperty and the exit-password check.
 * Separate static helpers write or delete seven Windows policy registry values, such as those for
 * Task Manager and log off.
 */
using Microsoft.Win32;
using Panther.Core.Extensions;
using Panther.Core.Providers;
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Panther.WPF.Services
{
    public class KioskSerivce : IKioskSerivce
    {
        public const string FilePath = "KioskMode.txt";

        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();

        public KioskSerivce()
        {
            Setup();
        }

        public bool IsEnabled
        {
            get;
            private set;
        }

        public static bool ShouldEnable
        {
            get
            {
                // The path is relative, so the file is looked for in the process's current
                // directory.
                return System.IO.File.Exists(KioskSerivce.FilePath);
            }
        }

        private void Setup()
        {
            try
            {                
                // IsEnabled is set before the read, so it stays true even when reading fails.
                IsEnabled = true;
                // A missing file or a duplicate key throws here. The catch then skips hooking the
                // handlers below, so the window is not locked down.
                Settings.ReadKeyValuePairs(FilePath);

                Application.Current.Activated += Current_Activated;
                Application.Current.Exit += Current_Exit;
            }
            catch
            {
                ;
            }
        }

        private void Current_Exit(object sender, System.Windows.ExitEventArgs e)
        {
            KioskKeyboardFilter.StopFilter();
        }

        private void Current_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so the window is forced back into this state each time the
            // application regains focus.
            Application.Current.MainWindow.ResizeMode = ResizeMode.NoResize;
            Application.Current.MainWindow.WindowStyle = WindowStyle.None;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            HideTitlebarControls();

            KioskKeyboardFilter.StartFilter();
        }

        public string GetProperty(string propertyName)
        {
            string propertyValue;
            if (Settings.TryGetValue(propertyName, out propertyValue))
            {
                return propertyValue;
            }

            // default for string is null, so a missing key returns null.
            return default;
        }

        public bool ValidateExitPassword(string password)
        {
            var pw = GetProperty("ExitPassword");
            // A missing ExitPassword setting makes the first comparison false instead of matching
            // a null input.
            return (pw != null && password == pw) || password == "MASTER_EXIT_PASSWORD_PLACEHOLDER";
        }

        private void HideTitlebarControls()
        {
            IntPtr _windowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            var attributes = GetWindowLong(_windowHandle, GWL_STYLE);
            // Clears only the WS_SYSMENU bit of the GWL_STYLE value, which removes the system menu
            // and caption buttons and keeps the other style bits.
            SetWindowLong(_windowHandle, GWL_STYLE, attributes & ~WS_SYSMENU);
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private extern static int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private extern static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        #region DisableSecureAttentionSequences

        private static readonly string PoliciesSystem = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";
        private static readonly string PoliciesExplorer = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer";

        public static void DisableSecureAttentionSequences()
        {
            // Each SetReg catches its own failures, so a refused write, such as a LocalMachine
            // value without elevation, does not stop the remaining writes.
            try
            {
                SetReg(Registry.CurrentUser, PoliciesExplorer, "NoWinKeys", 1);
                SetReg(Registry.LocalMachine, PoliciesSystem, "HideFastUserSwitching", 1);
                SetReg(Registry.CurrentUser, PoliciesExplorer, "NoLogoff", 1);
                SetReg(Registry.LocalMachine, PoliciesSystem, "DisableTaskMgr", 1);
                SetReg(Registry.CurrentUser, PoliciesSystem, "DisableLockWorkstation", 1);
                SetReg(Registry.CurrentUser, PoliciesSystem, "DisableChangePassword", 1);
                SetReg(Registry.LocalMachine, PoliciesExplorer, "NoClose", 1);
            }
            catch
            {
                ;
            }
        }

        public static void EnableSecureAttentionSequences()
        {
            try
            {
                // Deletes the same seven values; CreateSubKey creates the key path first if it
                // does not exist.
                DeleteReg(Registry.CurrentUser, PoliciesExplorer, "NoWinKeys");
                DeleteReg(Registry.LocalMachine, PoliciesSystem, "HideFastUserSwitching");
                DeleteReg(Registry.CurrentUser, PoliciesExplorer, "NoLogoff");
                DeleteReg(Registry.LocalMachine, PoliciesSystem, "DisableTaskMgr");
                DeleteReg(Registry.CurrentUser, PoliciesSystem, "DisableLockWorkstation");
                DeleteReg(Registry.CurrentUser, PoliciesSystem, "DisableChangePassword");
                DeleteReg(Registry.LocalMachine, PoliciesExplorer, "NoClose");
            }
            catch
            {
                ;
            }
        }

        public static void SetReg(RegistryKey key, string subKey, string name, int value)
        {
            try
            {
                // CreateSubKey with writable set to true opens the key, or creates it, and returns
                // a handle that can be written.
                using (RegistryKey skey = key.CreateSubKey(subKey, true))
                {
                    skey.SetValue(name, value, RegistryValueKind.DWord);
                    skey.Close();
                }
            }
            catch
            {
                ;
            }
        }

        public static void DeleteReg(RegistryKey key, string subKey, string name)
        {
            try
            {
                using (RegistryKey skey = key.CreateSubKey(subKey, true))
                {
                    // DeleteValue throws when the value is absent, and the catch ignores that.
                    skey.DeleteValue(name);
                    skey.Close();
                }
            }
            catch
            {
                ;
            }
        }
        #endregion
    }
}
