/*
 * Stand-in for the Media Foundation .NET interop library (namespace MediaFoundation), which no
 * registry here serves: the Windows Media Foundation COM interfaces and functions that part 003's
 * camera code calls, declared in their vtable order. Methods that nothing calls keep their slot
 * with a plain signature.
 */
using System;
using System.Runtime.InteropServices;

namespace MediaFoundation
{
    [ComImport, Guid("2CD2D921-C447-44A7-A13C-4ADABFC247E3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFAttributes
    {
        [PreserveSig] int GetItem(IntPtr guidKey, IntPtr pValue);
        [PreserveSig] int GetItemType(IntPtr guidKey, out int pType);
        [PreserveSig] int CompareItem(IntPtr guidKey, IntPtr value, out bool pbResult);
        [PreserveSig] int Compare(IMFAttributes pTheirs, int matchType, out bool pbResult);
        [PreserveSig] int GetUINT32([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, out int punValue);
        [PreserveSig] int GetUINT64(IntPtr guidKey, out long punValue);
        [PreserveSig] int GetDouble(IntPtr guidKey, out double pfValue);
        [PreserveSig] int GetGUID(IntPtr guidKey, out Guid pguidValue);
        [PreserveSig] int GetStringLength(IntPtr guidKey, out int pcchLength);
        [PreserveSig] int GetString(IntPtr guidKey, IntPtr pwszValue, int cchBufSize, IntPtr pcchLength);
        [PreserveSig] int GetAllocatedString([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszValue, out int pcchLength);
        [PreserveSig] int GetBlobSize(IntPtr guidKey, out int pcbBlobSize);
        [PreserveSig] int GetBlob(IntPtr guidKey, IntPtr pBuf, int cbBufSize, IntPtr pcbBlobSize);
        [PreserveSig] int GetAllocatedBlob(IntPtr guidKey, out IntPtr ip, out int pcbSize);
        [PreserveSig] int GetUnknown(IntPtr guidKey, IntPtr riid, out IntPtr ppv);
        [PreserveSig] int SetItem(IntPtr guidKey, IntPtr value);
        [PreserveSig] int DeleteItem(IntPtr guidKey);
        [PreserveSig] int DeleteAllItems();
        [PreserveSig] int SetUINT32([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, int unValue);
        [PreserveSig] int SetUINT64(IntPtr guidKey, long unValue);
        [PreserveSig] int SetDouble(IntPtr guidKey, double fValue);
        [PreserveSig] int SetGUID([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, [MarshalAs(UnmanagedType.LPStruct)] Guid guidValue);
        [PreserveSig] int SetString(IntPtr guidKey, IntPtr wszValue);
        [PreserveSig] int SetBlob(IntPtr guidKey, IntPtr pBuf, int cbBufSize);
        [PreserveSig] int SetUnknown(IntPtr guidKey, IntPtr pUnknown);
        [PreserveSig] int LockStore();
        [PreserveSig] int UnlockStore();
        [PreserveSig] int GetCount(out int pcItems);
        [PreserveSig] int GetItemByIndex(int unIndex, out Guid pguidKey, IntPtr pValue);
        [PreserveSig] int CopyAllItems(IMFAttributes pDest);
    }

    [ComImport, Guid("7FEE9E9A-4A89-47A6-899C-B6A53A70FB67"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFActivate : IMFAttributes
    {
        [PreserveSig] new int GetItem(IntPtr guidKey, IntPtr pValue);
        [PreserveSig] new int GetItemType(IntPtr guidKey, out int pType);
        [PreserveSig] new int CompareItem(IntPtr guidKey, IntPtr value, out bool pbResult);
        [PreserveSig] new int Compare(IMFAttributes pTheirs, int matchType, out bool pbResult);
        [PreserveSig] new int GetUINT32([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, out int punValue);
        [PreserveSig] new int GetUINT64(IntPtr guidKey, out long punValue);
        [PreserveSig] new int GetDouble(IntPtr guidKey, out double pfValue);
        [PreserveSig] new int GetGUID(IntPtr guidKey, out Guid pguidValue);
        [PreserveSig] new int GetStringLength(IntPtr guidKey, out int pcchLength);
        [PreserveSig] new int GetString(IntPtr guidKey, IntPtr pwszValue, int cchBufSize, IntPtr pcchLength);
        [PreserveSig] new int GetAllocatedString([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszValue, out int pcchLength);
        [PreserveSig] new int GetBlobSize(IntPtr guidKey, out int pcbBlobSize);
        [PreserveSig] new int GetBlob(IntPtr guidKey, IntPtr pBuf, int cbBufSize, IntPtr pcbBlobSize);
        [PreserveSig] new int GetAllocatedBlob(IntPtr guidKey, out IntPtr ip, out int pcbSize);
        [PreserveSig] new int GetUnknown(IntPtr guidKey, IntPtr riid, out IntPtr ppv);
        [PreserveSig] new int SetItem(IntPtr guidKey, IntPtr value);
        [PreserveSig] new int DeleteItem(IntPtr guidKey);
        [PreserveSig] new int DeleteAllItems();
        [PreserveSig] new int SetUINT32([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, int unValue);
        [PreserveSig] new int SetUINT64(IntPtr guidKey, long unValue);
        [PreserveSig] new int SetDouble(IntPtr guidKey, double fValue);
        [PreserveSig] new int SetGUID([MarshalAs(UnmanagedType.LPStruct)] Guid guidKey, [MarshalAs(UnmanagedType.LPStruct)] Guid guidValue);
        [PreserveSig] new int SetString(IntPtr guidKey, IntPtr wszValue);
        [PreserveSig] new int SetBlob(IntPtr guidKey, IntPtr pBuf, int cbBufSize);
        [PreserveSig] new int SetUnknown(IntPtr guidKey, IntPtr pUnknown);
        [PreserveSig] new int LockStore();
        [PreserveSig] new int UnlockStore();
        [PreserveSig] new int GetCount(out int pcItems);
        [PreserveSig] new int GetItemByIndex(int unIndex, out Guid pguidKey, IntPtr pValue);
        [PreserveSig] new int CopyAllItems(IMFAttributes pDest);
        [PreserveSig] int ActivateObject([MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);
        [PreserveSig] int ShutdownObject();
        [PreserveSig] int DetachObject();
    }

    /// <summary>
    /// The Media Foundation functions (mfplat.dll, mf.dll) and attribute keys the camera code uses.
    /// </summary>
    public static class MFExtern
    {
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE = new Guid("C60AC5FE-252A-478F-A0EF-BC8FA5F7CAD3");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID = new Guid("8AC3587A-4AE7-42D8-99E0-0A6013EEF90F");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME = new Guid("60D0E559-52F8-4FA2-BBCE-ACDB34A8EC01");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK = new Guid("58F0AAD8-22BF-4F8A-BB3D-D2C4978C6E2F");

        [DllImport("mfplat.dll", ExactSpelling = true)]
        public static extern int MFCreateAttributes(out IMFAttributes ppMFAttributes, int cInitialSize);

        /// <summary>
        /// With the array taken as a raw pointer, nothing is marshalled here. As the Windows
        /// function requires, the caller turns each of the pcSourceActivate pointers into an
        /// IMFActivate, releases every one, and frees the array itself with CoTaskMemFree.
        /// </summary>
        [DllImport("mf.dll", ExactSpelling = true)]
        public static extern int MFEnumDeviceSources(IMFAttributes pAttributes, out IntPtr pppSourceActivate, out int pcSourceActivate);
    }
}
