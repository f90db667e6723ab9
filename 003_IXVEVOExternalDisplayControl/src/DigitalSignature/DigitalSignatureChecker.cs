/*
 * Checks the Authenticode signature of a file with the Windows trust provider (WinVerifyTrust,
 * WINTRUST_ACTION_GENERIC_VERIFY_V2): true only when the signature is present and trusted.
 */
using IXVEVO.ExternalControl.Log;
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.DigitalSignature
{
    public class DigitalSignatureChecker
    {
        /// <summary>
        /// Action identifier passed to both WinVerifyTrust calls below, so the close call releases
        /// the state that the verify call created under the same action.
        /// </summary>
        private static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        /// <summary>
        /// The WINTRUST_DATA settings used here are no user interface, no revocation check, a file
        /// (not a catalog or blob) as the subject, and verify followed by close as the state
        /// actions.
        /// </summary>
        private const uint UiNone = 2;
        private const uint RevokeNone = 0;
        private const uint ChoiceFile = 1;
        private const uint StateActionVerify = 1;
        private const uint StateActionClose = 2;

        private readonly ILogger _logger;

        public DigitalSignatureChecker(ILogger logger)
        {
            _logger = logger;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustData pWVTData);

        public bool CheckSignature(string filePath)
        {
            // cbStruct carries the marshalled size, which the trust provider reads to know the
            // structure's layout; the path is marshalled as a Unicode string.
            WinTrustFileInfo fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf<WinTrustFileInfo>(), pcwszFilePath = filePath };
            // WinTrustData.pFile is a raw pointer, so the file info is copied into unmanaged
            // memory, which the finally block releases.
            IntPtr file = Marshal.AllocHGlobal(Marshal.SizeOf<WinTrustFileInfo>());
            try
            {
                Marshal.StructureToPtr(fileInfo, file, false);
                WinTrustData data = new WinTrustData
                {
                    cbStruct = (uint)Marshal.SizeOf<WinTrustData>(),
                    dwUIChoice = UiNone,
                    fdwRevocationChecks = RevokeNone,
                    dwUnionChoice = ChoiceFile,
                    pFile = file,
                    dwStateAction = StateActionVerify
                };
                // Zero means the file carries a signature the provider trusts; any other code,
                // such as for an unsigned or altered file, gives false.
                int result = WinVerifyTrust(IntPtr.Zero, GenericVerifyV2, ref data);
                // The verify action leaves state data in hWVTStateData; a second call with the
                // close action releases it, and that call's result is ignored.
                data.dwStateAction = StateActionClose;
                WinVerifyTrust(IntPtr.Zero, GenericVerifyV2, ref data);
                return result == 0;
            }
            catch (Exception ex)
            {
                // No trust provider (another system) means the signature cannot be trusted.
                _logger?.LogException(ex);
                return false;
            }
            finally
            {
                // DestroyStructure frees the unmanaged copy of the path string that StructureToPtr
                // made; FreeHGlobal then frees the block itself.
                Marshal.DestroyStructure<WinTrustFileInfo>(file);
                Marshal.FreeHGlobal(file);
            }
        }
    }
}
