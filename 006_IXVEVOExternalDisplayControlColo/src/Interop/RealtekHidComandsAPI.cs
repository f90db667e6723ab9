/*
 * Declares cdecl Platform Invoke bindings into RhHidAPI.dll for reaching a monitor's DDC/CI I2C
 * bus through a HID bridge. A caller lists HID devices and opens one by its device instance to get
 * a raw IntPtr handle. It then sets the I2C slave address and bus speed on that handle and reads
 * and writes buffers before closing it. The handle is a plain IntPtr, not a SafeHandle, so the
 * caller owns it and has to pass it to RH_CloseDev itself; nothing releases it on an exception or
 * at finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interop
{
    /// <summary>
    /// The read and write calls take IntPtr buffers, so the caller allocates unmanaged memory,
    /// copies bytes in or out, and frees it again. wlen is a byte count that must not exceed that
    /// allocation. The bool result of RH_ListAllHidDev is marshalled by default as a four-byte
    /// Win32 BOOL.
    /// </summary>
    public class RealtekHidComandsAPI
    {
        /// <summary>
        /// This is a separate library from the hub SDK, so both DLLs have to be loadable by name.
        /// The default arguments on RH_HidI2CConfig are compile-time values that C# writes into
        /// each call site; the native side does not supply them.
        /// </summary>
        private const string DllPath = "RhHidAPI.dll";

        #region RhHidAPI.DLL Methods

        /// <summary>
        /// Initialize DDC/CI protocal on HID.
        /// </summary>
        /// <param name="pDev">Device handle from RH_OpenHid().</param>
        /// <param name="bySlaveAddr">The slave address of DDC/CI on monitor.</param>
        /// <param name="byMemLen">(Reserved) Designate multiple byte(s) of SlaveAddr to read/write on monitor EDID(or E-DDC)</param>
        /// <param name="bySpeed">Bus speed of DDC/CI on monitor in 50kHz(Min. 1, Max. 5), default speed = 1.</param>
        /// <returns>Writing status.During status = 0.during write</returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 RH_HidI2CConfig(IntPtr pDev, byte bySlaveAddr, byte byMemLen = 1, byte bySpeed = 1);

        /// <summary>
        /// Lists all HID(Human Interface Device) devices installed on the system.This function will access all HID devices and retrieve its vendor ID, product ID,
        /// manufracturer string, product string and series string.
        /// </summary>
        /// <param name="devicePtr">Array of all HID devices.</param>
        /// <param name="dwCount">The number of available HIDs.</param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool RH_ListAllHidDev([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ref Device_Info[] devicePtr, ref int dwCount);

        /// <summary>
        /// Open a HID(Human Interface Device). After the HID information is retrieved, this function will open the HID device for further accesses.
        /// </summary>
        /// <param name="dwDevInst">Unique device instance retrieved from HID device list.</param>
        /// <returns>Handle of the opened HID device</returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr RH_OpenHid(uint dwDevInst);

        /// <summary>
        /// Close an opened HID(Human Interface Device).
        /// </summary>
        /// <param name="pDev">Device handle from RH_OpenHid().</param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr RH_CloseDev(IntPtr pDev);

        /// <summary>
        /// Write buffer of data on I2C of DDC/CI.
        /// </summary>
        /// <param name="pDev">Device handle from RH_OpenHid().</param>
        /// <param name="dwAddr">The address where the data during write.</param>
        /// <param name="pBuf">The pointer of memory buffer  containing the data to be written</param>
        /// <param name="wlen">The number of bytes to write to the file.</param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 RH_HidI2CWrite(IntPtr pDev, UInt32 dwAddr, IntPtr pBuf, UInt32 wlen);

        /// <summary>
        /// Read buffer of data on I2C of DDC/CI.
        /// </summary>
        /// <param name="pDev">Device handle from RH_OpenHid().</param>
        /// <param name="dwAddr">The address from which the data during read.</param>
        /// <param name="pBuf">Buffer pointer where output buffer to store</param>
        /// <param name="wlen">The number of bytes to be read from the file.</param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 RH_HidI2CRead(IntPtr pDev, UInt32 dwAddr, IntPtr pBuf, UInt32 wlen);
        #endregion RhHidAPI.DLL Methods
    }
}
