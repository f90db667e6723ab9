/*
 * Wraps the SDK's Media Foundation device object so code outside the bridge can list capture
 * devices and read or set their profile and index. Every member forwards to the one wrapped proxy,
 * which the wrapper owns and disposes.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    using System;

    public class MFDevice : IDisposable
    {
        internal readonly ExternalDisplayControl.MediaFoundation.MFDevice mFDeviceProxy;
        public MediaFoundation.IMFActivate Activator { get => mFDeviceProxy.Activator; }
        public int MediaProfileIndex
        {
            get { return mFDeviceProxy.MediaProfileIndex; }
            set { mFDeviceProxy.MediaProfileIndex = value; }
        }
        public int Index
        {
            get { return mFDeviceProxy.Index; }
            set { mFDeviceProxy.Index = value; }
        }
        /// <summary>
        /// Name and DevicePath return null when the proxy is null, whereas Activator,
        /// MediaProfileIndex and Index dereference it directly and would throw.
        /// </summary>
        public string Name { get => mFDeviceProxy?.Name; }
        public string DevicePath { get => mFDeviceProxy?.DevicePath; }

        internal MFDevice(ExternalDisplayControl.MediaFoundation.MFDevice mfdevice)
        {
            this.mFDeviceProxy = mfdevice;
        }

        /// <summary>
        /// Returns null, not an empty array, when the SDK returns null; otherwise it returns one
        /// wrapper per SDK device, in the same order.
        /// </summary>
        public static MFDevice[] GetDevicesOfCat(System.Guid FilterCategory)
        {
            ExternalDisplayControl.MediaFoundation.MFDevice[] result = ExternalDisplayControl.MediaFoundation.MFDevice.GetDevicesOfCat(FilterCategory);
            MFDevice[] resApi = null;
            if (result != null)
            {
                resApi = new MFDevice[result.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    resApi[i] = new MFDevice(result[i]);
                }
            }
            return resApi;
        }

        public void Dispose()
        {
            this.mFDeviceProxy.Dispose();
        }
    }
}
