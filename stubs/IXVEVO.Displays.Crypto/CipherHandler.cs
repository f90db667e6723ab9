/*
 * Stand-in for the cipher of the maker's crypto library (IXVEVO.Displays.Crypto), which is not in
 * this repository: the theft deterrence PIN is kept in the registry encrypted for the current
 * Windows user (DPAPI), as Base64 text. Works on Windows only.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IXVEVO.Displays.Crypto
{
    public class CipherHandler
    {
        public string encryptData(string data)
        {
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(data), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encrypted);
        }

        public string DecryptData(string data)
        {
            byte[] decrypted = ProtectedData.Unprotect(Convert.FromBase64String(data), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(decrypted);
        }
    }
}
