/*
 * Stand-in for the registry helper of the maker's utilities library (IXVEVO.Displays.Utilities),
 * which is not in this repository: the calls the UI makes. Values live in the current user's
 * registry under a root path (e.g. SOFTWARE\IXVEVO\DisplayCenter), either directly under it (base
 * keys) or under a sub key such as a monitor's serial number; installed products are looked up
 * in the local machine's registry. Works on Windows only.
 */
using Microsoft.Win32;

namespace IXVEVO.Displays.Utilities
{
    public static class RegistryHandler
    {
        private const string DefaultRoot = "SOFTWARE\\IXVEVO\\DisplayCenter";

        private static string Join(string root, string subKey) => root.TrimEnd('\\') + "\\" + subKey;

        public static bool CheckExistance(string subKey, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(Join(root, subKey));
            return key != null;
        }

        public static bool CheckKeyNameExistance(string subKey, string name, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(Join(root, subKey));
            return key?.GetValue(name) != null;
        }

        public static bool CheckRegExistanceLocMachine(string subKey, string root)
        {
            using RegistryKey key = Registry.LocalMachine.OpenSubKey(Join(root, subKey));
            return key != null;
        }

        public static string Read(string subKey, string name, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(Join(root, subKey));
            return key?.GetValue(name)?.ToString();
        }

        public static string ReadBaseKey(string name, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(root);
            return key?.GetValue(name)?.ToString();
        }

        public static void Write(string subKey, string name, object value, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(Join(root, subKey));
            key.SetValue(name, value?.ToString() ?? string.Empty);
        }

        public static void WriteBaseKey(string name, object value, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(root);
            key.SetValue(name, value?.ToString() ?? string.Empty);
        }

        public static void DeleteKey(string subKey, string name, string root = DefaultRoot)
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(Join(root, subKey), true);
            key?.DeleteValue(name, false);
        }

        public static object GetRegistryValue(string keyName, string name, object defaultValue)
        {
            return Registry.GetValue(keyName, name, defaultValue) ?? defaultValue;
        }

        /// <summary>A hot key is a value of the hot key path, such as "Control+Up".</summary>
        public static void ReadHotKey(out string shortcut, string name, string path)
        {
            shortcut = ReadBaseKey(name, path);
        }

        public static bool WriteHotKey(string shortcut, string name, string path)
        {
            WriteBaseKey(name, shortcut, path);
            return true;
        }

        public static string ReadLocalMachineReg(string path, string name)
        {
            using RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            return key?.GetValue(name)?.ToString();
        }

        public static string ReadLocalMachineRegKeyValue(string path, string subKey, string name)
        {
            using RegistryKey key = Registry.LocalMachine.OpenSubKey(Join(path, subKey));
            return key?.GetValue(name)?.ToString();
        }
    }
}
