/*
 * Reads and writes the desktop partition's values under HKEY_CURRENT_USER: values directly below a
 * base path (ReadBaseKey, WriteBaseKey), and values of a sub key below it, such as a monitor's
 * serial number with its PARTITIONVALUE layout bytes and CUSTOMPARTITION flag. A change of the
 * SHIFT-key setting is passed on through ShiftKeyEnabled.
 */
using IXVEVO.DesktopPartition.Interfaces;
using Microsoft.Win32;
using System;

namespace IXVEVO.DesktopPartition.Helper
{
    public class RegistryWatcher : IRegistryWatcher
    {
        private const string PartitionPath = "SOFTWARE\\IXVEVO\\ExternalDisplayControl";

        public event Action<bool> ShiftKeyEnabled;

        /// <summary>
        /// The value's text; null when the key or value is missing.
        /// </summary>
        public string ReadBaseKey(string keyName, string regPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath))
            {
                return key?.GetValue(keyName)?.ToString();
            }
        }

        public bool WriteBaseKey(string keyName, object value, string regPath)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath, true))
            {
                key.SetValue(keyName, value);
                return true;
            }
        }

        public void OnShiftKeyStatusChanged(bool status)
        {
            ShiftKeyEnabled?.Invoke(status);
        }

        /// <summary>
        /// The layout bytes saved for the monitor, null when none is; custom tells whether they are
        /// a custom layout's.
        /// </summary>
        public byte[] GetPartition(string serialNumber, out bool custom)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PartitionPath + "\\" + serialNumber))
            {
                custom = Convert.ToInt32(key?.GetValue("CUSTOMPARTITION") ?? 0) == 1;
                return key?.GetValue("PARTITIONVALUE") as byte[];
            }
        }

        public bool CheckKeyNameExistence(string subKey, string keyName, string regPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath + "\\" + subKey))
            {
                return key?.GetValue(keyName) != null;
            }
        }

        /// <summary>
        /// Deletes the value keyName of the sub key; false when it is not there.
        /// </summary>
        public bool DeleteKey(string subKey, string keyName, string regPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath + "\\" + subKey, true))
            {
                if (key?.GetValue(keyName) == null)
                {
                    return false;
                }
                key.DeleteValue(keyName);
                return true;
            }
        }

        public bool Write(string subKey, string keyName, object value, string regPath)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath + "\\" + subKey, true))
            {
                key.SetValue(keyName, value);
                return true;
            }
        }
    }
}
