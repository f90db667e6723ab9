/*
 * The desktop partition's values in the current user's registry: a value of a key below a base
 * path, the layout saved for a monitor, and the SHIFT-key setting with its change notification.
 */
using System;

namespace IXVEVO.DesktopPartition.Interfaces
{
    public interface IRegistryWatcher
    {
        event Action<bool> ShiftKeyEnabled;

        string ReadBaseKey(string keyName, string regPath);

        bool WriteBaseKey(string keyName, object value, string regPath);

        void OnShiftKeyStatusChanged(bool status);

        byte[] GetPartition(string serialNumber, out bool custom);

        bool CheckKeyNameExistence(string subKey, string keyName, string regPath);

        bool DeleteKey(string subKey, string keyName, string regPath);

        bool Write(string subKey, string keyName, object value, string regPath);
    }
}
