/*
 * Declares cdecl Platform Invoke bindings into GL_SDK.dll for a USB hub SDK: starting and stopping
 * the SDK, toggling selective suspend, counting and listing hubs, and moving data over a hub's
 * control endpoint. Nothing here holds state, and each call goes straight to the native library,
 * so callers keep the order the summaries describe, such as detecting before listing. The static
 * import of RealtekHidComandsAPI brings that class's static members and nested types into
 * unqualified scope in this file.
 */
using System;
using System.Runtime.InteropServices;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.RealtekHidComandsAPI;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interop
{
    /// <summary>
    /// Only static extern methods, so the class is used without instances. GetUsbHubList takes an
    /// IntPtr, so the marshaller neither allocates nor copies that list and the caller supplies the
    /// memory. The byte[] given to SendControlPipe is blittable and pinned for the call, so bytes
    /// the native side writes land in that same array.
    /// </summary>
    public class GLHubCommandsAPI
    {
        /// <summary>
        /// A bare file name, so Windows resolves it through the normal DLL search order on the
        /// first call. A missing DLL shows up then as DllNotFoundException, not when the class
        /// loads.
        /// </summary>
        private const string DllPath = "GL_SDK.dll";

        #region GL_SDK.DLL Methods

        /// <summary>
        /// The raw int is returned as is and nothing here interprets it.
        /// </summary>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SDKVersion();

        /// <summary>
        /// No EntryPoint is set, so the method name is the exported symbol looked up and its
        /// spelling has to stay exactly as it is. Renaming it gives EntryPointNotFoundException at
        /// the first call.
        /// </summary>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult InitialzeSDK();

        /// <summary>
        /// The result is marshalled straight into GLHubAPICommandResult, so that enum's values and
        /// underlying size have to match what the native function returns.
        /// </summary>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult UninitialzeSDK();

        /// <summary>
        /// Enable or disable the power mamagement selective-suspend feature.If enabled, an idle USB will not resume.
        /// Parameters
        /// [in]enable
        /// True, if enable
        /// </summary>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult UsbSelectiveSuspend(bool enable);

        /// <summary>
        /// Detect the USB hubs and retrieve the number of detected hubs.
        /// </summary>
        /// <param name="nDetectedCount"></param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult DetectUsbHub(out int nDetectedCount);

        /// <summary>
        /// Retrieve the device list
        /// </summary>
        /// <param name="pDevList"></param>
        /// <param name="nDetectedCount"></param>
        /// <returns></returns>
        [DllImport(DllPath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult GetUsbHubList(IntPtr pDevList, int nDetectedCount);

        /// <summary>
        /// Calls to obtain the number of firmware knonw USB HUB devices supported
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="nFwCount"></param>
        /// <returns></returns>
        [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult QueryUsbHubFwCount(ref UsbDeviceInfo dev, out uint nFwCount);

        /// <summary>
        /// Transfers data between the system memory and a endpoint 0. And only send command to endpoint 0.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="setupPacket"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        [DllImport(DllPath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult SendControlPipe(ref UsbDeviceInfo deviceInfo, UsbSetupPacket setupPacket, byte[] pData);

        /// <summary>
        /// Invoke this function when the control is done.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        [DllImport(DllPath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern GLHubAPICommandResult CloseControlPipe(UsbDeviceInfo deviceInfo);
        #endregion GL_SDK.DLL Methods
    }
}
