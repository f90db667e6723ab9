using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.Displays.Utilities;
using Microsoft.Win32;
using System;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// The settings card's values kept in the registry: start with Windows (1 on, 0 off), and the
    /// system tray notification and minimize choices.
    /// </summary>
    public class AutoSettingsHelper
    {
        private int autoStart;

        public AutoSettingsHelper()
        {
            RefreshAutoStartStatus();
        }

        public int AutoStart
        {
            get => autoStart;
            set
            {
                autoStart = value;
                using RegistryKey run = Registry.CurrentUser.CreateSubKey(CommonConstants.AutoStartPath);
                if (value == 1)
                    run.SetValue(CommonConstants.StartupKey, $"\"{Environment.ProcessPath}\"");
                else
                    run.DeleteValue(CommonConstants.StartupKey, false);
            }
        }

        public int SelectedSystemTray
        {
            get => ReadInt(CommonConstants.SystemTrayKey);
            set => RegistryHandler.WriteBaseKey(CommonConstants.SystemTrayKey, value, CommonConstants.AppRegPath);
        }

        public int SystemTrayMinimize
        {
            get => ReadInt(CommonConstants.SystemTrayMinimizeKey);
            set => RegistryHandler.WriteBaseKey(CommonConstants.SystemTrayMinimizeKey, value, CommonConstants.AppRegPath);
        }

        /// <summary>
        /// On when the Run entry stands and Explorer's start-up list does not mark it disabled
        /// (an odd first byte).
        /// </summary>
        public void RefreshAutoStartStatus()
        {
            using RegistryKey run = Registry.CurrentUser.OpenSubKey(CommonConstants.AutoStartPath);
            using RegistryKey approved = Registry.CurrentUser.OpenSubKey(CommonConstants.StartupRegPath);
            bool disabled = approved?.GetValue(CommonConstants.StartupKey) is byte[] state && state.Length > 0 && state[0] % 2 == 1;
            autoStart = run?.GetValue(CommonConstants.StartupKey) != null && !disabled ? 1 : 0;
        }

        private static int ReadInt(string name)
        {
            int.TryParse(RegistryHandler.ReadBaseKey(name, CommonConstants.AppRegPath), out int value);
            return value;
        }
    }
}
