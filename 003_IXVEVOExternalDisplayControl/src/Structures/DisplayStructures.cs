/*
 * The Win32 display structures and values the device layer passes to user32 and shcore: the
 * display configuration query (QueryDisplayConfig), the display modes (DEVMODE, DISPLAY_DEVICE)
 * and the monitor DPI kind, laid out as Windows defines them.
 */
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.Structures
{
    /// <summary>
    /// The topology QueryDisplayConfig reports for the current database; Zero when none was read.
    /// </summary>
    public enum DisplayConfigTopologyId : uint
    {
        Zero = 0,
        Internal = 0x1,
        Clone = 0x2,
        Extend = 0x4,
        External = 0x8
    }

    [Flags]
    public enum QueryDeviceConfigFlags : uint
    {
        QdcDatabaseCurrent = 0x4
    }

    public enum MonitorDPIType
    {
        MdtEffectiveDpi = 0
    }

    /// <summary>
    /// One property of a display's current mode.
    /// </summary>
    public enum DisplayProperties
    {
        Orientation,
        Resolution,
        Frequency
    }

    /// <summary>
    /// DEVMODE fields that a mode change sets.
    /// </summary>
    [Flags]
    public enum DM : int
    {
        DisplayOrientation = 0x80,
        PelsWidth = 0x80000,
        PelsHeight = 0x100000,
        DisplayFrequency = 0x400000
    }

    /// <summary>
    /// DISPLAYCONFIG_PATH_INFO (72 bytes): source and target of one display path.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    public struct DisplayConfigPathInfo
    {
        public long SourceAdapterId;
        public uint SourceId;
        public uint SourceModeInfoIdx;
        public uint SourceStatusFlags;
    }

    /// <summary>
    /// DISPLAYCONFIG_MODE_INFO (64 bytes): the kind and id of a source or target mode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public struct DisplayConfigModeInfo
    {
        public uint InfoType;
        public uint Id;
        public long AdapterId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DevMode
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public DM dmFields;
        public int dmPositionX;
        public int dmPositionY;
        public int dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DisplayDevice
    {
        public int cb;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceString;
        public int StateFlags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceKey;
    }
}
